/*
 * Plays the assigned sound when a collision's relative speed exceeds the speed threshold.
 */
using UnityEngine;

public class AudioScipt : MonoBehaviour
{
    public AudioSource Audio;
    public int speed = 5;
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude > speed)
        {
            Audio.Play();
        }
    }
}
