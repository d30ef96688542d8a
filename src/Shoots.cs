using TMPro;
using UnityEngine;

public class Shoots : MonoBehaviour
{
    public int score;
    public TextMeshProUGUI TXTscore;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the label always matches score after each shot.
        TXTscore.text = score.ToString();
    }
}
