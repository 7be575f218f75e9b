// A stand-in for the Unity engine: scene loading by name, from the scenes that the host registers.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

/// <summary>
/// Loads the scenes that the host registered in buildSettings, a map from a scene's name to the
/// action that sets it up.
/// </summary>
public static class SceneManager
{
    public static readonly Dictionary<string, System.Action> buildSettings = new();
    private static string activeScene = "";
    private static string pendingScene;

    public static Scene GetActiveScene() => new Scene { name = activeScene };

    /// <summary>
    /// Loads at the end of the frame: every object not marked DontDestroyOnLoad is destroyed,
    /// then the scene is set up and its scripts get Awake and Start, ready for the next frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        if (buildSettings.ContainsKey(sceneName)) pendingScene = sceneName;
        else Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
    }

    internal static void LoadPending()
    {
        if (pendingScene == null) return;
        activeScene = pendingScene;
        pendingScene = null;
        foreach (GameObject gameObject in Engine.objects.ToArray())
        {
            if (gameObject.transform.parent == null && !gameObject.persistent) Engine.DestroyNow(gameObject);
        }
        Engine.settingUp = true;
        buildSettings[activeScene]();
        Engine.settingUp = false;
        System.Console.WriteLine("[scene] " + activeScene);
        Engine.AwakeAll();
        Engine.StartAll();
    }
}
