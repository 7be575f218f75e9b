using UnityEngine;

/// <summary>
/// Fires a bubble along the object's facing when Space is pressed, at most once per bubbleCooldown
/// seconds.
/// </summary>
public class PlayerAbility : MonoBehaviour
{
    public GameObject bubblePrefab; // Assign in Inspector
    public Transform bubbleSpawnPoint; // Where the bubble starts
    public float bubbleSpeed = 5f; // Adjust in Inspector
    public float bubbleCooldown = 1f; // Time between bubble shots
    public AudioClip bubbleSound; // Assign the sound for bubble generation

    /// <summary>
    /// Starting at -1 means that with the default 1 second cooldown the first shot is allowed from
    /// time 0.
    /// </summary>
    private float lastBubbleTime = -1f;
    private AudioSource audioSource;
    private Animator animator;

    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = bubbleSound;
        audioSource.volume = 0.5f;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && Time.time >= lastBubbleTime + bubbleCooldown)
        {
            ShootBubble();
        }
    }

    private void ShootBubble()
    {
        if (animator != null)
        {
            animator.SetTrigger("PlayerBubble"); // Play bubble animation
        }

        // The bubble takes the shooter's rotation, so its sprite faces the shot direction.
        GameObject bubble = Instantiate(bubblePrefab, bubbleSpawnPoint.position, transform.rotation);
        Rigidbody2D rb = bubble.GetComponent<Rigidbody2D>();

        if (rb != null)
        {
            // Local x flips with a 180 degree y rotation, so shots go left or right.
            Vector2 direction = transform.right; // Always shoots horizontally
            rb.velocity = direction * bubbleSpeed;
        }

        // Play bubble sound
        if (audioSource != null && bubbleSound != null)
        {
            audioSource.PlayOneShot(bubbleSound);
        }

        lastBubbleTime = Time.time;

        // Play idle animation after a short delay
        StartCoroutine(ReturnToIdle());
    }

    private System.Collections.IEnumerator ReturnToIdle()
    {
        yield return new WaitForSeconds(0.5f); // Short delay

        if (animator != null)
        {
            animator.SetTrigger("PlayerIdle");
        }
    }
}
