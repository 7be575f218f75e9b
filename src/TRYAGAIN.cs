using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handler that plays a click and loads sceneName. The scene must be in the build settings.
/// </summary>
public class TRYAGAIN : MonoBehaviour
{
    [Header("Settings")]
    public string sceneName = "StartScene"; // Set this to your desired scene name
    public AudioSource audioSource; // Source for sound effects
    public AudioClip clickSound; // Sound to play on button click

    // Method called by the button's onClick event
    public void OnButtonClick()
    {
        // Play the click sound
        if (audioSource != null && clickSound != null)
        {
            // Played from an object that outlives the scene load, which would cut the click off.
            AudioSource clickSource = new GameObject("TempAudio").AddComponent<AudioSource>();
            clickSource.volume = audioSource.volume;
            DontDestroyOnLoad(clickSource.gameObject);
            clickSource.PlayOneShot(clickSound);
            Destroy(clickSource.gameObject, clickSound.length);
        }

        // Load the scene
        SceneManager.LoadScene(sceneName);
    }
}
