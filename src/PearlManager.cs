using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide pearl counter that other scripts reach through Instance.
/// </summary>
public class PearlManager : MonoBehaviour
{
    public static PearlManager Instance { get; private set; } // Singleton instance

    [Header("Pearl Settings")]
    public int pearlsCollected = 0;
    public Text pearlCountText; // UI Text to display pearl count

    [Header("Fish Spawn Settings")]
    public FishManager fishManager; // Reference to FishManager
    public int[] pearlThresholds; // Pearl counts required to spawn fish
    private int nextFishIndex = 0; // Track which fish to spawn next

    void Awake()
    {
        // Ensure only one instance exists
        if (Instance == null)
        {
            Instance = this;

        }
        else
        {
            // A duplicate destroys its whole GameObject, including any other components on it.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        UpdatePearlCountUI();
    }

    public void IncrementPearlCount()
    {
        pearlsCollected++;
        UpdatePearlCountUI();
        CheckSpawnFish(); // Check if a new fish should spawn
    }

    private void UpdatePearlCountUI()
    {
        if (pearlCountText != null)
        {
            pearlCountText.text = $"Pearls: {pearlsCollected}";
        }
    }

    private void CheckSpawnFish()
    {
        // Advances at most one threshold per pearl. pearlThresholds must be in ascending order for
        // each to be reached in turn.
        if (nextFishIndex < pearlThresholds.Length && pearlsCollected >= pearlThresholds[nextFishIndex])
        {
            // Call FishManager to spawn the required fish
            fishManager.CheckAndSpawnPearlFish();
            nextFishIndex++; // Move to the next fish threshold
        }
    }
}
