/*
 * Reloads the current scene by name while an object tagged Player stays in contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaterRestart : MonoBehaviour
{
    void OnCollisionStay2D(Collision2D other)
    {
        if (other.collider.CompareTag("Player"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
