/*
 * Ends a level when an object tagged Player enters this trigger: spawns the goal particles, shows
 * the animated next-level panel, hides the menu, restart and water objects, stops shooting and
 * plays the goal sound. It then records progress by saving the next build index under nivel, which
 * the level-select buttons read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PNL_NextLVL : MonoBehaviour
{
    public GameObject panel;
    public GameObject BTN_Menu;
    public GameObject BTN_Restart;
    public Animator anim;
    public DragNShoot dragnshoot;
    public TrajectoryLine tl;
    public ParticleSystem Goal;
    public WaterRestart waterRestart;
    public int nextScene;

    public AudioSource audioSource;

    private void Start()
    {
        // Progress is counted in build indexes: the next level is the following build index.
        nextScene = SceneManager.GetActiveScene().buildIndex + 1;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Instantiate(Goal, transform.position, Quaternion.identity);
            panel.gameObject.SetActive(true);
            anim.SetTrigger("AnimationPanelNextLVL");
            BTN_Menu.gameObject.SetActive(false);
            BTN_Restart.gameObject.SetActive(false);
            waterRestart.gameObject.SetActive(false);
            dragnshoot.enabled = false;
            tl.EndLine();
            audioSource.Play();
            //Não carrega mais o ultimo nivel porque nao existe mais
            if (SceneManager.GetActiveScene().buildIndex == 14)
            {
                // At build index 14 nothing is saved, so no higher level is recorded from it.
                Debug.Log("gg");
                return;
            }

            // Only raises the stored value, so replaying an earlier level keeps later unlocks.
            if (nextScene > PlayerPrefs.GetInt("nivel"))
            {
                PlayerPrefs.SetInt("nivel", nextScene);
            }
        }
    }

    public void reset()
    {
        // Clears every saved key, including level progress and the selected character.
        PlayerPrefs.DeleteAll();
    }
}
