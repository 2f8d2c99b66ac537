using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the select screen: hands each side's characters to its players and loads the game when all are ready.
/// </summary>
public class FactionSelector : MonoBehaviour
{
    #region Inspector Variables
    /// <summary>
    /// Faction of the left side, Team One.
    /// </summary>
    [SerializeField]
    private Faction leftFaction;

    /// <summary>
    /// Faction of the right side, Team Two.
    /// </summary>
    [SerializeField]
    private Faction rightFaction;

    /// <summary>
    /// The selectors of all players; the first half is the left side.
    /// </summary>
    [SerializeField]
    private List<CharacterSelector> characterSelectors;

    /// <summary>
    /// Loads the game scene.
    /// </summary>
    [SerializeField]
    private sceneLoader sceneLoader;
    #endregion

    /// <summary>
    /// Players that confirmed their choice.
    /// </summary>
    private readonly HashSet<GameObject> readyPlayers = new HashSet<GameObject>();

    /// <summary>
    /// Sizes the session to the players, sets their teams and shows each player the first character of their side.
    /// </summary>
    private void Start()
    {
        var sessionConfiguration = SessionConfiguration.Instance;
        sessionConfiguration.characters = new Character[characterSelectors.Count];
        sessionConfiguration.teamAffiliation = new Team[characterSelectors.Count];

        foreach (var selector in characterSelectors)
        {
            var leftSide = selector.playerID < characterSelectors.Count / 2;
            sessionConfiguration.teamAffiliation[selector.playerID] = leftSide ? Team.One : Team.Two;
            selector.characterList = selector.playableCharacters.GetCharactersByFaction()[leftSide ? leftFaction : rightFaction];
            selector.GetCharacter();
        }
    }

    /// <summary>
    /// Called by a selector when its player confirmed; loads the game once every player has.
    /// </summary>
    /// <param name="player">The selector's object.</param>
    public void Ready(GameObject player)
    {
        readyPlayers.Add(player);
        if (readyPlayers.Count == characterSelectors.Count)
            sceneLoader.LoadNextScene();
    }
}
