using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns fish just outside the left or right edge of the main camera every spawnInterval seconds,
/// keeping at most maxFishCount alive.
/// </summary>
public class FishManager : MonoBehaviour
{
    [Header("Fish Spawning Settings")]
    public FishSpawnData[] fishPool; // Set in Inspector
    public Transform spawnArea; // Parent transform for organization
    public int maxFishCount = 8;
    public float spawnInterval = 2f;
    public float offscreenBuffer = 1f; // Extra distance to ensure fish spawn outside the screen

    private List<GameObject> currentFish = new List<GameObject>();
    private float spawnTimer = 0f;

    private void Update()
    {
        spawnTimer += Time.deltaTime;

        if (spawnTimer >= spawnInterval)
        {
            TrySpawnFish();
            // The timer is reset rather than reduced, so time past spawnInterval is dropped.
            spawnTimer = 0f;
        }
    }

    private void TrySpawnFish()
    {
        currentFish.RemoveAll(fish => fish == null); // Forget fish that were destroyed

        if (currentFish.Count >= maxFishCount) return; // Limit total fish count

        if (Random.value > 0.5f)  // 50% chance to check for pearl fish first
        {
            CheckAndSpawnPearlFish();
        }
        else
        {
            SpawnNonPearlFish();
        }
    }

    /// <summary>
    /// Spawns every pearl fish whose pearlsNeeded is reached, so one call can add several fish. The
    /// count limit is checked only before the call. A PearlManager must exist in the scene.
    /// </summary>
    public void CheckAndSpawnPearlFish()
    {
        bool spawned = false;

        foreach (var fishData in fishPool)
        {
            if (fishData.requiresPearls && PearlManager.Instance.pearlsCollected >= fishData.pearlsNeeded)
            {
                SpawnFish(fishData);
                spawned = true;
            }
        }

        if (!spawned)
        {
            Debug.Log("No fish met the criteria for spawning.");
        }
    }

    public void SpawnNonPearlFish()
    {
        List<FishSpawnData> nonPearlFish = new List<FishSpawnData>();

        foreach (var fishData in fishPool)
        {
            if (!fishData.requiresPearls)
            {
                nonPearlFish.Add(fishData);
            }
        }

        // With no non-pearl entries nothing spawns, and GetWeightedRandomFish never sees an empty
        // list.
        if (nonPearlFish.Count == 0) return;

        FishSpawnData fishToSpawn = GetWeightedRandomFish(nonPearlFish);
        SpawnFish(fishToSpawn);
    }

    /// <summary>
    /// Picks by spawnChance weight. For example, weights 1 and 3 make a total of 4. A roll of 2.5
    /// passes 1 and lands on the second fish, which gets 3 of 4 chances.
    /// </summary>
    private FishSpawnData GetWeightedRandomFish(List<FishSpawnData> fishList)
    {
        float totalWeight = 0f;
        foreach (var fish in fishList)
        {
            totalWeight += fish.spawnChance;
        }

        float randomValue = Random.Range(0f, totalWeight);
        float currentSum = 0f;

        foreach (var fish in fishList)
        {
            currentSum += fish.spawnChance;
            if (randomValue <= currentSum)
            {
                return fish;
            }
        }

        // Reached only if the roll ends up above the final sum. The first entry is used then.
        return fishList[0]; // Default fallback
    }

    private void SpawnFish(FishSpawnData fishData)
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        // Half-width of the orthographic view is orthographicSize, which is half the height, times
        // aspect.
        float cameraWidth = Camera.main.orthographicSize * Camera.main.aspect;
        float cameraHeight = Camera.main.orthographicSize;

        Vector3 spawnPosition = GetRandomOffscreenPosition(cameraPosition, cameraWidth, cameraHeight);

        // A fish on the right edge is turned about y, as the player is, so it swims left into view.
        Quaternion rotation = spawnPosition.x > cameraPosition.x ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
        GameObject newFish = Instantiate(fishData.fishPrefab, spawnPosition, rotation);
        newFish.transform.parent = spawnArea;
        currentFish.Add(newFish);

        // Play fish soundtrack if available
        if (fishData.fishSoundtrack != null)
        {
            // PlayClipAtPoint uses its own temporary source, so the clip does not depend on the
            // fish object.
            AudioSource.PlayClipAtPoint(fishData.fishSoundtrack, spawnPosition);
        }
    }

    private Vector3 GetRandomOffscreenPosition(Vector3 camPosition, float camWidth, float camHeight)
    {
        // x follows the camera but y is in world units. With orthographicSize 5, fish spawn
        // between y -5 and -0.5.
        float spawnY = -0.5f; // Fixed height level for fish spawning
        float xPos = 0f;
        float yPos = 0f;

        int side = Random.Range(0, 2); // 0 = left, 1 = right

        switch (side)
        {
            case 0: // Left
                xPos = camPosition.x - camWidth - offscreenBuffer;
                yPos = Random.Range(-camHeight, spawnY); // Limit to half the screen
                break;

            case 1: // Right
                xPos = camPosition.x + camWidth + offscreenBuffer;
                yPos = Random.Range(-camHeight, spawnY);
                break;
        }

        return new Vector3(xPos, yPos, 0f);
    }

    /// <summary>
    /// Editable in the Inspector. requiresPearls defaults to true, so a new entry is a pearl fish
    /// unless unchecked.
    /// </summary>
    [System.Serializable]
    public class FishSpawnData
    {
        public GameObject fishPrefab;  // Fish prefab
        public int pearlsNeeded;       // Only needed for pearl-requiring fish
        public AudioClip fishSoundtrack; // Fish-specific soundtrack
        public bool requiresPearls = true; // Determines if pearls are needed
        public float spawnChance = 1f; // Weight for spawn probability
    }
}
