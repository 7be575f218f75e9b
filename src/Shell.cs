using UnityEngine;

/// <summary>
/// A shell on the sea floor. The player touching it collects a pearl; otherwise it disappears after
/// its lifetime. Either way it calls the callback once, so ShellManager frees the slot.
/// </summary>
public class Shell : MonoBehaviour
{
    private System.Action onShellDestroyed; // Set by ShellManager

    public void InitializeShell(float lifetime, System.Action onDestroyed)
    {
        onShellDestroyed = onDestroyed;
        Destroy(gameObject, lifetime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            PearlManager.Instance.IncrementPearlCount();
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        onShellDestroyed?.Invoke();
    }
}
