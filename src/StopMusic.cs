/*
 * Stops the shared background music when this object starts.
 */
using UnityEngine;

public class StopMusic : MonoBehaviour
{
    public Music music;
    public void Start()
    {
        music.StopMusic();
    }
}
