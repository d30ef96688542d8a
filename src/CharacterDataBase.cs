/*
 * ScriptableObject asset listing the selectable characters; lookups index the array directly, so
 * an out-of-range index throws.
 */
using UnityEngine;

//Create asset menu
[CreateAssetMenu]
public class CharacterDataBase : ScriptableObject
{
    public Character[] character;

    public int CharacterCount
    {
        get
        {
            return character.Length;
        }
    }

    public Character GetCharacter(int index)
    {
        return character[index];
    }
}
