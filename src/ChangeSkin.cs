/*
 * Sets a sprite renderer's sprite at start from an inspector-chosen Player value, mapping each
 * value to the same-numbered slot of playerRenderer.
 */
using UnityEngine;


public class ChangeSkin : MonoBehaviour
{
    /// <summary>
    /// Each enum value is used as a sprite index, so playerRenderer needs more entries than the
    /// chosen value or Start throws an index error.
    /// </summary>
    public enum Player
    {
        Default = 0,
        Second = 1,
        Third = 2,
        Fourth = 3,
        Fifth = 4,
        Sixth = 5
    }
    public Player playerSelected;

    public SpriteRenderer spriteRenderer;
    public Sprite[] playerRenderer;
    // Start is called before the first frame update
    void Start()
    {
        switch (playerSelected)
        {
            case Player.Default:
                spriteRenderer.sprite = playerRenderer[0];
                break;
            case Player.Second:
                spriteRenderer.sprite = playerRenderer[1];
                break;
            case Player.Third:
                spriteRenderer.sprite = playerRenderer[2];
                break;
            case Player.Fourth:
                spriteRenderer.sprite = playerRenderer[3];
                break;
            case Player.Fifth:
                spriteRenderer.sprite = playerRenderer[4];
                break;
            case Player.Sixth:
                spriteRenderer.sprite = playerRenderer[5];
                break;

        }
    }


}
