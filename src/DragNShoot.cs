/*
 * Launches the player body with a drag-and-release mouse gesture, drawing the aim line through
 * TrajectoryLine while the button is held. Dragging and shooting work only while a friction joint
 * is enabled, and collisions with floor-tagged colliders switch the joints on and off. Each
 * release applies a clamped impulse, increments the Shoots counter and plays a sound. Start also
 * applies the character sprite saved by the selection screen.
 */
using UnityEngine;

public class DragNShoot : MonoBehaviour
{
    public CharacterDataBase characterDB;
    public SpriteRenderer artworkSprite;
    private int selectedOption = 0;

    public Rigidbody2D rb;
    public float power = 10f;
    public Vector2 minPower;
    public Vector2 maxPower;
    TrajectoryLine tl;
    Shoots shoots;
    public bool Shoot = true;
    public FrictionJoint2D frictionJoint2D;
    public FrictionJoint2D frictionJoint2D2;
    public GameObject panelNextLVL;
    Camera cam;
    Vector2 force;

    Vector3 startPoint;
    Vector3 endPoint;

    public AudioSource Audio;

    // Start is called before the first frame update
    void Start()
    {
        Load();
        UpdateCharacter(selectedOption);
        // timeScale persists across scene loads, so a level opened from the pause menu would
        // otherwise stay frozen.
        Time.timeScale = 1;
        shoots = GetComponent<Shoots>();
        shoots.score = 0;
        panelNextLVL.gameObject.SetActive(false);
        cam = Camera.main;
        tl = GetComponent<TrajectoryLine>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPoint = cam.ScreenToWorldPoint(Input.mousePosition);
            // Fixing z gives the start and current points the same depth for the drawn line.
            startPoint.z = 15;
        }

        if (Input.GetMouseButton(0) && (frictionJoint2D.enabled == true || frictionJoint2D2.enabled == true))
        {
            Vector3 currenPoint = cam.ScreenToWorldPoint(Input.mousePosition);
            currenPoint.z = 15;
            tl.RenderLine(startPoint, currenPoint);
        }
        else
        {
            tl.EndLine();
        }


        if (Input.GetMouseButtonUp(0) && (frictionJoint2D.enabled == true || frictionJoint2D2.enabled == true))
        {
            endPoint = cam.ScreenToWorldPoint(Input.mousePosition);
            endPoint.z = 15;

            // Force points from release back to press: press (0,0), release (-3,1) gives (3,-1),
            // each axis clamped to minPower and maxPower, then scaled by power 10 to an impulse of
            // (30,-10).
            force = new Vector2(Mathf.Clamp(startPoint.x - endPoint.x, minPower.x, maxPower.x), Mathf.Clamp(startPoint.y - endPoint.y, minPower.y, maxPower.y));
            rb.AddForce(force * power,ForceMode2D.Impulse);
            tl.EndLine();
            shoots.score++;
            Audio.Play();
        }

    }

    /// <summary>
    /// An enabled joint marks the body as resting on that floor type and is what allows the next
    /// shot.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {

        if (other.collider.CompareTag("floor2"))
        {
            frictionJoint2D2.enabled = true;

        }
        if (other.collider.CompareTag("floor"))
        {
            frictionJoint2D.enabled = true;
        }
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.collider.CompareTag("floor2"))
        {
            frictionJoint2D2.enabled = false;
        }
        if (other.collider.CompareTag("floor"))
        {
            frictionJoint2D.enabled = false;
        }
    }

    private void UpdateCharacter(int selectedOption)
    {
        Character character = characterDB.GetCharacter(selectedOption);   
        artworkSprite.sprite = character.characterSprite;
    }

    private void Load()
    {
        selectedOption = PlayerPrefs.GetInt("selectedOption");
    }
}
