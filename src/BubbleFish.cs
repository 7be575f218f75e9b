using UnityEngine;

/// <summary>
/// Traps a fish in a bubble for bubbleDuration seconds, then pops it so it falls, and removes it
/// three seconds after the pop.
/// </summary>
public class BubbleFish : MonoBehaviour
{
    [Header("Bubble Fish Settings")]
    public GameObject bubbleVisual;   // The bubble sprite around the fish
    public float bubbleDuration = 5f; // How long the fish stays in the bubble
    public float fallingSpeed = 2f;   // Speed at which the fish falls after popping out
    [Header("Audio Settings")]
    public AudioClip bubbleCaughtSound; // Sound when caught in a bubble
    public AudioClip bubblePoppedSound; // Sound when bubble pops

    private bool isBubbled = false;
    private float bubbleTimer = 0f;
    private Rigidbody2D rb;
    private AudioSource audioSource;
    private Animator animator;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Each fish gets its own AudioSource, so its catch and pop sounds play from this object.
        audioSource = gameObject.AddComponent<AudioSource>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (isBubbled)
        {
            bubbleTimer -= Time.deltaTime;
            if (bubbleTimer <= 0f)
            {
                PopBubble();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Check if hit by player's bubble
        if (other.CompareTag("PlayerBubble") && !isBubbled && !CompareTag("BubbledFish"))
        {
            EnterBubble();

            // Disable FishMover to stop movement in the bubble
            FishMover mover = GetComponent<FishMover>();
            if (mover != null)
            {
                mover.SetBubbled();
            }

            // Change tag to avoid re-entry
            gameObject.tag = "BubbledFish"; // Ensure it's no longer tagged as a regular fish

            // Destroy the bubble
            Destroy(other.gameObject);
        }

        // Check if player touches the fish
        if (other.CompareTag("Player") && isBubbled)
        {
            PopBubble();
        }
    }

    private void EnterBubble()
    {
        isBubbled = true;
        bubbleTimer = bubbleDuration;
        bubbleVisual.SetActive(true);

        // Stop movement and force still flotation
        if (rb != null)
        {
            // Velocity is cleared first because a kinematic body still moves with the velocity it
            // has.
            rb.velocity = Vector2.zero;
            rb.isKinematic = true; // Locks in place
        }

        if (bubbleCaughtSound != null)
        {
            audioSource.PlayOneShot(bubbleCaughtSound);
        }

        // Play "Struggle" animation if available
        if (animator != null)
        {
            animator.SetTrigger("Struggle");
        }
    }

    private void PopBubble()
    {
        isBubbled = false;
        bubbleVisual.SetActive(false);

        if (rb != null)
        {
            rb.isKinematic = false; // Enables falling movement
            // Falling starts at a fixed downward speed rather than from rest.
            rb.velocity = Vector2.down * fallingSpeed;
        }

        if (bubblePoppedSound != null)
        {
            audioSource.PlayOneShot(bubblePoppedSound);
        }

        // Play "Die" animation
        if (animator != null)
        {
            animator.SetTrigger("Die");
        }

        // Destroy fish if it falls off-screen
        Destroy(gameObject, 3f);
    }
}
