/*
 * Drives the character selection screen: each SelectOption button fetches the matching character
 * from the database, shows its sprite on the preview renderer and saves its index to PlayerPrefs.
 * DragNShoot reads the same key at level start to pick the player's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour
{
    public CharacterDataBase characterDB;
    public SpriteRenderer artworkSprite;
    private int selectedOption = 0;
    // Start is called before the first frame update
    void Start()
    {
        Load();
    }

    /// <summary>
    /// Options 1 to 6 map to database indexes 0 to 5; an index at or past the database length
    /// throws.
    /// </summary>
    public void SelectOption1()
    {
        selectedOption = 0;
        Character character = characterDB.GetCharacter(selectedOption);
        artworkSprite.sprite = character.characterSprite;
        Save();
    }
    public void SelectOption2()
    {
        selectedOption = 1;
        Character character = characterDB.GetCharacter(selectedOption);
        artworkSprite.sprite = character.characterSprite;
        Save();
    }
    public void SelectOption3()
    {
        selectedOption = 2;
        Character character = characterDB.GetCharacter(selectedOption);
        artworkSprite.sprite = character.characterSprite;
        Save();
    }
    public void SelectOption4()
    {
        selectedOption = 3;
        Character character = characterDB.GetCharacter(selectedOption);
        artworkSprite.sprite = character.characterSprite;
        Save();
    }
    public void SelectOption5()
    {
        selectedOption = 4;
        Character character = characterDB.GetCharacter(selectedOption);
        artworkSprite.sprite = character.characterSprite;
        Save();
    }
    public void SelectOption6()
    {
        selectedOption = 5;
        Character character = characterDB.GetCharacter(selectedOption);
        artworkSprite.sprite = character.characterSprite;
        Save();
    }

    private void Load()
    {
        // GetInt returns 0 when the key was never saved, so the first character is the default.
        selectedOption = PlayerPrefs.GetInt("selectedOption");
    }

    private void Save()
    {
        // Written on every selection so the choice carries into levels and later sessions.
        PlayerPrefs.SetInt("selectedOption", selectedOption);
    }
}
