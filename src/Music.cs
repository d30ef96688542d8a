/*
 * Keeps one music player across scenes: the first instance survives loads and stores its
 * AudioSource statically, while later copies destroy themselves.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    static AudioSource audioSource;

    void Awake()
    {
        if (audioSource != null)
        {
            Destroy(gameObject);
        }else{
            DontDestroyOnLoad(gameObject);
            audioSource = GetComponent<AudioSource>();
        }
        
    }

    public void PlayMusic()
    {
        if (audioSource.isPlaying) return;
        audioSource.Play();
    }

    public void StopMusic()
    {
        audioSource.Stop();
    }
}
