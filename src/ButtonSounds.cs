using UnityEngine;

public class ButtonSounds : MonoBehaviour
{
    public AudioSource audiosource;
    public AudioClip soundButton;
    static ButtonSounds first;


    void Awake()
    {
        // The first copy persists across scene loads so a click sound is not cut off when a button
        // also changes the scene; later copies play through its source and go with their scene.
        if (first == null) { first = this; DontDestroyOnLoad(gameObject); }
        audiosource = first.GetComponent<AudioSource>();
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
