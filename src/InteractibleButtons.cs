/*
 * Locks level buttons beyond the highest unlocked level saved under nivel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractibleButtons : MonoBehaviour
{
    public Button[] nivelBTN;
    // Start is called before the first frame update
    void Start()
    {
        int maxLevelUnlocked = PlayerPrefs.GetInt("nivel", 2);
        for (int i = 1; i < nivelBTN.Length; i++)
        {
            // Button i needs nivel of at least i+3; with nivel 5, buttons 1 and 2 stay usable.
            if (i + 3 > maxLevelUnlocked)
            {
                nivelBTN[i].interactable = false;
            }
        }
    }
}
