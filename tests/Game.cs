using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes as the start does: loads them, steps frames and runs its commands.
/// </summary>
internal static class Game
{
    static Game()
    {
        Scenes.Register();
    }

    public static void Load(string scene)
    {
        Input.heldKeys.Clear();
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static void Run(string command) => Program.Execute(command);

    public static string Scene => SceneManager.GetActiveScene().name;

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Loads SampleScene with no spawning of fish and shells, so only the test's own objects are about.
    /// </summary>
    public static void Quiet()
    {
        Load("SampleScene");
        Find<FishManager>("FishManager").spawnInterval = float.MaxValue;
        Find<ShellManager>("ShellManager").maxShellCount = 0;
    }

    public static GameObject[] Fish() => Object.FindObjectsOfType<BubbleFish>().Select(fish => fish.gameObject).ToArray();

    /// <summary>
    /// A still fish of the named prefab, made as FishManager makes them.
    /// </summary>
    public static GameObject Spawn(string prefabName, float x, float y)
    {
        GameObject prefab = Find<FishManager>("FishManager").fishPool.First(data => data.fishPrefab.name == prefabName).fishPrefab;
        GameObject fish = Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
        fish.GetComponent<FishMover>().horizontalSpeed = 0f;
        return fish;
    }

    /// <summary>
    /// A still fish at (3, 0) that the player, at the origin facing right, has shot into a bubble.
    /// </summary>
    public static GameObject Trapped()
    {
        GameObject fish = Spawn("Fish", 3f, 0f);
        Run("run 1 Space");
        Run("run 30");
        return fish;
    }
}
