/*
 * Serializable holder for one character sprite, listed in CharacterDataBase's array.
 */
using UnityEngine;

[System.Serializable]
public class Character
{
    public Sprite characterSprite;
}
