/*
 * Tracks the player's lives. Each collision with an Enemy-tagged object outside the invincibility
 * window costs a life, flashes the sprite red and plays a sound. When lives reach zero it loads a
 * good or bad ending scene depending on PearlManager's pearl count; otherwise a coroutine grants
 * invincibilityDuration seconds of immunity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayerHealthManager : MonoBehaviour
{
    [Header("Player Settings")]
    public int maxLives = 5;
    public int currentLives;
    public float invincibilityDuration = 2f;
    public int pearlThreshold = 20;

    [Header("Audio Settings")]
    public AudioClip loseAllLivesSound;
    public AudioClip loseLifeSound;

    [Header("UI Elements")]
    public Text livesUIText;
    public SpriteRenderer playerSprite;

    private bool isInvincible = false;

    void Start()
    {
        currentLives = maxLives;
        UpdateLivesUI();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy") && !isInvincible)
        {
            TakeDamage();
        }
    }

    private void TakeDamage()
    {
        currentLives--;
        UpdateLivesUI();

        if (loseLifeSound != null)
        {
            PlaySound(loseLifeSound);
        }

        StartCoroutine(FlashRed());

        // At zero no cooldown starts, because the scene change follows at once; with maxLives 5,
        // the fifth hit reaches 0 and loads an ending.
        if (currentLives <= 0)
        {
            HandleGameOver();
        }
        else
        {
            StartCoroutine(InvincibilityCooldown());
        }
    }

    private void HandleGameOver()
    {
        if (loseAllLivesSound != null)
        {
            PlaySound(loseAllLivesSound);
        }

        // PearlManager.Instance must exist in this scene; with the default threshold of 20, a
        // count of 20 or more leads to the good ending.
        if (PearlManager.Instance.pearlsCollected >= pearlThreshold)
        {
            SceneManager.LoadScene("GoodEndingScene");
        }
        else
        {
            SceneManager.LoadScene("BadEndingScene");
        }
    }

    private void PlaySound(AudioClip clip)
    {
        // The clip plays from a separate object that outlives a scene load, such as the one that
        // follows the last life, and is destroyed after clip.length seconds, once it has finished.
        GameObject audioObject = new GameObject("TempAudio");
        DontDestroyOnLoad(audioObject);
        AudioSource audioSource = audioObject.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Destroy(audioObject, clip.length);
    }

    private IEnumerator FlashRed()
    {
        Color originalColor = playerSprite.color;
        playerSprite.color = Color.red;
        yield return new WaitForSeconds(0.2f);
        playerSprite.color = originalColor;
    }

    private IEnumerator InvincibilityCooldown()
    {
        // The flag is set before the first yield, so immunity starts in the same frame as the hit.
        isInvincible = true;
        yield return new WaitForSeconds(invincibilityDuration);
        isInvincible = false;
    }

    private void UpdateLivesUI()
    {
        livesUIText.text = "Lives: " + currentLives;
    }
}
