using UnityEngine;

/// <summary>
/// Bubbled fish touching the nose are destroyed outright, without popping.
/// </summary>
public class SwordfishNose : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the nose has collided with a bubbled fish
        if (other.CompareTag("BubbledFish"))
        {
            Destroy(other.gameObject); // Destroy the bubbled fish
            Debug.Log("Destroyed " + other.tag + " by swordfish nose!");
        }
    }
}
