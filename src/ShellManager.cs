using UnityEngine;

/// <summary>
/// Manages the spawning of shells at random countdowns.
/// </summary>
public class ShellManager : MonoBehaviour
{
    [Header("Shell Manager Settings")]
    public GameObject shellPrefab; // Shell prefab (must contain Shell.cs)
    public Transform spawnArea; // Parent transform for organization
    public float spawnChance = 5f; // Percentage chance to spawn a shell
    public float spawnInterval = 5f; // Seconds between potential spawns
    public int maxShellCount = 5; // Prevent excessive spawning
    public float shellLifetime = 20f; // Time before a shell disappears

    [Header("Spawn Position Settings")]
    public float spawnXMin = -8f; // Minimum X spawn
    public float spawnXMax = 8f; // Maximum X spawn
    public float spawnYPosition = -4.5f; // Spawn at the floor level

    private int currentShellCount = 0;

    private void Start()
    {
        // The first attempt runs at once, then every spawnInterval seconds. A later change to
        // spawnInterval has no effect here.
        InvokeRepeating(nameof(AttemptSpawnShell), 0f, spawnInterval);
    }

    private void AttemptSpawnShell()
    {
        if (currentShellCount >= maxShellCount) return; // Limit shell spawning

        // spawnChance is a percentage, so 5 gives about one spawn in twenty attempts.
        if (Random.Range(0f, 100f) <= spawnChance)
        {
            SpawnShell();
        }
    }

    private void SpawnShell()
    {
        float xPosition = Random.Range(spawnXMin, spawnXMax);
        Vector3 spawnPosition = new Vector3(xPosition, spawnYPosition, 0);

        GameObject newShell = Instantiate(shellPrefab, spawnPosition, Quaternion.identity, spawnArea);
        currentShellCount++;

        Shell shellScript = newShell.GetComponent<Shell>();
        if (shellScript != null)
        {
            // The count drops only through this callback, so a prefab without Shell keeps its slot
            // taken.
            shellScript.InitializeShell(shellLifetime, () => currentShellCount--);
        }
    }
}
