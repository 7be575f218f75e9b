/*
 * Runs the main menu: it wires the play and quit buttons, starts looping background music once per
 * run, and makes hoverable buttons grow and play a sound on pointer enter. Awake builds both audio
 * sources before Start registers the buttons. Each button's original scale is recorded once, and
 * both hover callbacks read that record, so repeated hovers never compound the scaling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class MainMenuManager : MonoBehaviour
{
    [Header("UI Components")]
    public Button PlayButton;
    public Button QuitButton;


    [Header("Sound Settings")]
    public AudioClip hoverSound;
    public AudioClip soundtrack;
    /// <summary>
    /// Static, so it outlives this component when its scene unloads; Awake's null check creates the
    /// music object only when none exists yet or the old one has been destroyed.
    /// </summary>
    private static AudioSource soundtrackSource; // Persistent audio source for background music
    private AudioSource hoverAudioSource; // Separate source for button hover sounds

    public List<Button> hoverableButtons = new List<Button>();

    [Header("UI Scale Settings")]
    [SerializeField] private float hoverScaleAmount = 1.1f;

    private Dictionary<Button, Vector3> buttonOriginalScales = new Dictionary<Button, Vector3>();

    void Awake()
    {
        // Ensure soundtrack persists across scenes
        if (soundtrackSource == null)
        {
            GameObject soundtrackObject = new GameObject("PersistentSoundtrack");
            soundtrackSource = soundtrackObject.AddComponent<AudioSource>();
            soundtrackSource.clip = soundtrack;
            soundtrackSource.loop = true;
            soundtrackSource.playOnAwake = true;
            soundtrackSource.volume = 0.5f;
            // DontDestroyOnLoad keeps the music playing after PlayGame loads another scene.
            DontDestroyOnLoad(soundtrackObject);
            soundtrackSource.Play();
        }

        // Setup AudioSource for hover sounds
        hoverAudioSource = gameObject.AddComponent<AudioSource>();
        hoverAudioSource.volume = 1f; // Ensure it's set to full volume
    }




    void Start()
    {
        // Play and Quit are added only if missing, so listing them in the Inspector as well does
        // not register their hover entries twice.
        if (!hoverableButtons.Contains(PlayButton)) hoverableButtons.Add(PlayButton);
        if (!hoverableButtons.Contains(QuitButton)) hoverableButtons.Add(QuitButton);

        foreach (Button button in hoverableButtons)
        {
            AddHoverEffect(button);
        }

        PlayButton.onClick.AddListener(PlayGame);
        QuitButton.onClick.AddListener(QuitGame);
    }

    private void AddHoverEffect(Button button)
    {
        // Empty list slots left in the Inspector are skipped.
        if (button == null) return;

        // Only the first scale seen is stored, so a base scale of 1 becomes 1.1 on every enter
        // rather than growing with each hover.
        if (!buttonOriginalScales.ContainsKey(button))
            buttonOriginalScales[button] = button.transform.localScale;

        EventTrigger trigger = button.gameObject.GetComponent<EventTrigger>();
        // An EventTrigger already on the button is reused, and the new entries are appended to its
        // triggers.
        if (trigger == null) trigger = button.gameObject.AddComponent<EventTrigger>();

        // Hover Enter Event
        EventTrigger.Entry entryEnter = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
        entryEnter.callback.AddListener((data) =>
        {
            button.transform.localScale = buttonOriginalScales[button] * hoverScaleAmount;
            PlayHoverSound();
        });
        trigger.triggers.Add(entryEnter);

        // Hover Exit Event
        EventTrigger.Entry entryExit = new EventTrigger.Entry { eventID = EventTriggerType.PointerExit };
        entryExit.callback.AddListener((data) =>
        {
            button.transform.localScale = buttonOriginalScales[button];
        });
        trigger.triggers.Add(entryExit);
    }


    private void PlayHoverSound()
    {
        if (hoverSound != null && hoverAudioSource != null)
        {
            hoverAudioSource.PlayOneShot(hoverSound);
        }
    }

    private void PlayGame()
    {
        Debug.Log("Single Player Mode Selected");
        // LoadScene by name needs that scene to be listed in the build settings.
        SceneManager.LoadScene("SampleScene");
    }

    private void QuitGame()
    {
        Debug.Log("Game Quit");
        Application.Quit();
    }
};
