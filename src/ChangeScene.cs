/*
 * Handles menu and in-level buttons: loading scenes by name, switching between the two
 * level-select panels, pausing, resuming and quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{


    public GameObject PanelPause;
    public GameObject BTN_Pause;

    public GameObject Panel1to6;
    public GameObject Panel7to12;

    public DragNShoot dragnshoot;
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void MostrarPanel1to6()
    {
        Panel1to6.SetActive(true);
        Panel7to12.SetActive(false);
    }

    public void MostrarPanel7to12()
    {
        Panel7to12.SetActive(true);
        Panel1to6.SetActive(false);
    }
    public void MostrarPanelPause()
    {
        // Pausing hides the pause button, disables DragNShoot and its first friction joint, and
        // sets timeScale to zero to freeze physics; the guard makes a repeated click do nothing.
        if (!PanelPause.activeSelf)
        {
            PanelPause.SetActive(true);
            BTN_Pause.SetActive(false);

            dragnshoot.enabled = false;
            dragnshoot.frictionJoint2D.enabled = false;
            Time.timeScale = 0;
        }

    }

    public void ReanudePanelPause()
    {
        // Resume mirrors the pause, guarded by the hidden pause button, and restores timeScale to
        // 1.
        if (!BTN_Pause.activeSelf)
        {
            PanelPause.SetActive(false);
            BTN_Pause.SetActive(true);
            dragnshoot.enabled = true;
            dragnshoot.frictionJoint2D.enabled = true;
            Time.timeScale = 1;
        }

    }

    public void Exit()
    {
        Application.Quit();
    }

}
