using UnityEngine;

/// <summary>
/// Moves the fish along its own right axis and destroys it once it is more than destroyBuffer
/// beyond any camera edge.
/// </summary>
public class FishMover : MonoBehaviour
{
    [Header("Movement Settings")]
    public float horizontalSpeed = 2f;
    private float destroyBuffer = 2f; // Destroy fish when fully offscreen
    public System.Action<GameObject> onFishDestroyed; // Event to notify FishManager

    private bool isBubbled = false; // Track if fish is bubbled

    private void Update()
    {
        if (!isBubbled)
        {
            // Translate works in local space, so the swim direction follows the fish's rotation.
            transform.Translate(Vector3.right * horizontalSpeed * Time.deltaTime);
        }

        // Calculate screen bounds properly
        Vector3 camPos = Camera.main.transform.position;
        float camWidth = Camera.main.orthographicSize * Camera.main.aspect;
        float camHeight = Camera.main.orthographicSize;

        // Destroy if fish moves fully offscreen
        if (transform.position.x > camPos.x + camWidth + destroyBuffer ||
            transform.position.x < camPos.x - camWidth - destroyBuffer ||
            transform.position.y > camPos.y + camHeight + destroyBuffer ||
            transform.position.y < camPos.y - camHeight - destroyBuffer)
        {
            Destroy(gameObject);
        }
    }

    private void NotifyAndDestroy()
    {
        onFishDestroyed?.Invoke(gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// BubbleFish calls this after making the body kinematic. Setting Dynamic here overrides that,
    /// and zero gravity keeps the fish from sinking.
    /// </summary>
    public void SetBubbled()
    {
        isBubbled = true;
        horizontalSpeed = 0f; // Stop movement while floating

        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
            rb.gravityScale = 0f; // Ensure no gravity affects it
        }
    }
}
