using UnityEngine;

public class ReanudeMusic : MonoBehaviour
{
    public Music music;

    // Start is called before the first frame update
    public void Start()
    {
        // Calls the shared static source, so it works even if this reference points to a destroyed
        // duplicate object.
        music.PlayMusic();
    }
}
