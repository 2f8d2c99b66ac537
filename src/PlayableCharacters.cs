/*
 * Holds the inspector-set list of selectable characters and groups it either by faction or by
 * class. Each call builds a new dictionary, so callers can change what they get back without
 * touching the asset's list.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayableCharactersAsset", menuName = "Gameplay/Playable Characters Asset", order = 0)]
/// <summary>
/// Scriptable object that holds all selectable characters
/// </summary>
public class PlayableCharacters : ScriptableObject
{
    /// <summary>
    /// List of all characters in the game.
    /// </summary>
    [SerializeField]
    private List<Character> characters;

    #region Properties

    public List<Character> Characters => characters;
    #endregion

    /// <summary>
    /// Filters <see cref="Characters"/> by faction. </summary>
    public Dictionary<Faction, List<Character>> GetCharactersByFaction()
    {
        // Keys are the Faction assets themselves, and each group keeps the characters in list
        // order; an empty list gives an empty dictionary.
        var charactersByFaction = new Dictionary<Faction, List<Character>>();
        foreach (var character in characters)
        {
            // Empty list slots are skipped before character.Faction is read.
            if (character == null)
                continue;

            if (!charactersByFaction.ContainsKey(character.Faction))
                charactersByFaction.Add(character.Faction, new List<Character>());

            charactersByFaction[character.Faction].Add(character);
        }
        return charactersByFaction;
    }

    /// <summary>
    /// Filters <see cref="Characters"/> by class. </summary>
    public Dictionary<Class, List<Character>> GetCharactersByClass()
    {
        // Same grouping as GetCharactersByFaction, but keyed by the Class asset.
        var charactersByClass = new Dictionary<Class, List<Character>>();
        foreach (var character in characters)
        {
            if (character == null)
                continue;

            if (!charactersByClass.ContainsKey(character.CharacterClass))
                charactersByClass.Add(character.CharacterClass, new List<Character>());

            charactersByClass[character.CharacterClass].Add(character);
        }
        return charactersByClass;
    }

}
