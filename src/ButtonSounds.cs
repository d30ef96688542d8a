using UnityEngine;

public class ButtonSounds : MonoBehaviour
{
    public AudioSource audiosource;
    public AudioClip soundButton;


    void Awake()
    {
        // Persists across scene loads so a click sound is not cut off when a button also changes
        // the scene.
        DontDestroyOnLoad(gameObject);
        audiosource = GetComponent<AudioSource>();
    }

    public void SoundButton()
    {
        audiosource.clip = soundButton;

        // Toggling the source off and on restarts it, which plays the clip when Play On Awake is
        // set.
        audiosource.enabled = false;
        audiosource.enabled = true;
    }
}
