/*
 * Writes a given pearl count into a label as "Pearls: n".
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Text pearlCountText;

    public void UpdatePearlCountUI(int pearlsCollected)
    {
        pearlCountText.text = "Pearls: " + pearlsCollected.ToString();
    }
}
