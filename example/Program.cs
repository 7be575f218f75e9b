using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: registers the scenes, seeds Random with the first argument, loads
/// StartScene and then runs the commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length > 0) Random.InitState(int.Parse(args[0]));
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("StartScene");
        Engine.Step();
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// run N [KEY ...], click NAME, enter NAME, exit NAME, resize W H or look.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        if (command == null) return;
        if (command == "run" && words.Length > 1 && int.TryParse(words[1], out int frames))
        {
            Input.heldKeys.Clear();
            foreach (string key in words.Skip(2))
            {
                if (System.Enum.TryParse(key, out KeyCode keyCode) && System.Enum.IsDefined(keyCode)) Input.heldKeys.Add(keyCode);
                else System.Console.WriteLine("Unknown key: " + key);
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
            }
        }
        else if ((command == "click" || command == "enter" || command == "exit") && words.Length == 2)
        {
            GameObject found = GameObject.Find(words[1]);
            Button button = found == null ? null : found.GetComponent<Button>();
            EventTrigger trigger = button == null ? null : button.GetComponent<EventTrigger>();
            if (button == null) System.Console.WriteLine("No active button: " + words[1]);
            else if (command == "click") button.onClick.Invoke();
            else if (command == "enter") trigger?.OnPointerEnter(new BaseEventData());
            else trigger?.OnPointerExit(new BaseEventData());
        }
        else if (command == "resize" && words.Length == 3 && int.TryParse(words[1], out int width) && int.TryParse(words[2], out int height))
        {
            Screen.SetResolution(width, height, false);
        }
        else if (command == "look")
        {
            Look();
        }
        else
        {
            System.Console.WriteLine("Unknown command: " + line);
        }
    }

    /// <summary>
    /// What the screen shows: the scene, the time, the window and the camera's rect, then each
    /// active object with its tag and position, and each active text.
    /// </summary>
    private static void Look()
    {
        Rect rect = Camera.main.rect;
        System.Console.WriteLine($"{SceneManager.GetActiveScene().name} at {Time.time:0.00} s, window {Screen.width}x{Screen.height}, camera rect ({rect.x:0.###}, {rect.y:0.###}, {rect.width:0.###}, {rect.height:0.###})");
        foreach (Transform transform in Object.FindObjectsOfType<Transform>())
        {
            System.Console.WriteLine($"  {transform.gameObject.name} [{transform.tag}] at ({transform.position.x:0.00}, {transform.position.y:0.00})");
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            System.Console.WriteLine($"  {text.gameObject.name}: {text.text}");
        }
    }
}
