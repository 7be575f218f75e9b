using UnityEngine;

/// <summary>
/// Reads input in Update and applies it as velocity in FixedUpdate. Facing is set by rotating 180
/// degrees about y.
/// </summary>
public class Movement : MonoBehaviour
{
    public float moveSpeed = 5f; // Adjust in Inspector
    public AudioClip movementSound; // Assign the movement sound in the Inspector
    public AudioClip bubbleCollisionSound; // Assign the bubble collision sound

    private AudioSource movementAudioSource;
    private AudioSource effectsAudioSource;
    private Rigidbody2D rb;
    private Vector2 movement;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // Setup AudioSource for movement sound with lower volume
        movementAudioSource = gameObject.AddComponent<AudioSource>();
        movementAudioSource.clip = movementSound;
        movementAudioSource.loop = true;
        movementAudioSource.volume = 0.5f; // Adjust for subtle background effect

        // Setup AudioSource for special effects like bubble collisions
        effectsAudioSource = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        // Get player input
        movement.x = Input.GetAxisRaw("Horizontal"); // Left/Right or A/D
        movement.y = Input.GetAxisRaw("Vertical");   // Up/Down or W/S

        // Flip the sprite to face the movement direction
        if (movement.x > 0)
        {
            // Rotating instead of flipping the sprite also reverses transform.right, so anything
            // using it follows the facing.
            transform.rotation = Quaternion.Euler(0, 0, 0); // Facing right
        }
        else if (movement.x < 0)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0); // Facing left
        }

        // Play or pause movement sound
        if (movement != Vector2.zero && !movementAudioSource.isPlaying)
        {
            movementAudioSource.Play();
        }
        else if (movement == Vector2.zero && movementAudioSource.isPlaying)
        {
            movementAudioSource.Stop();
        }
    }

    void FixedUpdate()
    {
        // Apply movement
        rb.velocity = movement.normalized * moveSpeed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Check for bubbled fish collision
        if (collision.gameObject.CompareTag("BubbledFish"))
        {
            // Play bubble collision sound
            if (bubbleCollisionSound != null)
            {
                effectsAudioSource.PlayOneShot(bubbleCollisionSound);
            }

            Debug.Log("Collided with bubbled fish!");
        }
    }
}
