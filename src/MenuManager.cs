using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows intro slides one per Continue click and hides the menu after the last one.
/// </summary>
public class MenuManager : MonoBehaviour
{
    [Header("Menu Settings")]
    public GameObject menu;              // Reference to the Menu GameObject
    public GameObject[] images;          // Array of images to display
    public Button continueButton;        // Button for advancing to the next image
    public AudioSource audioSource;      // Source for sound effects
    public AudioClip clickSound;         // Sound to play on button click

    private int currentImageIndex = 0;   // Tracks the currently active image index

    void Start()
    {
        ShowMenu();
        // Called at start so only the first slide is visible, however the scene left them.
        UpdateImage();

        // Assign button functionality
        if (continueButton != null)
        {
            continueButton.onClick.AddListener(NextImage);
        }
        else
        {
            Debug.LogWarning("Continue Button is not assigned!");
        }
    }

    private void ShowMenu()
    {
        menu.SetActive(true); // Ensure the menu is visible at the start
    }

    private void UpdateImage()
    {
        for (int i = 0; i < images.Length; i++)
        {
            // Exactly one slide is active at a time.
            images[i].SetActive(i == currentImageIndex); // Only show the current image
        }
    }

    public void NextImage()
    {
        // Play click sound
        if (audioSource != null && clickSound != null)
        {
            audioSource.PlayOneShot(clickSound);
        }

        // Move to the next image
        currentImageIndex++;

        if (currentImageIndex >= images.Length)
        {
            // If all images are shown, hide the menu
            menu.SetActive(false);
        }
        else
        {
            // Show the next image
            UpdateImage();
        }
    }
}
