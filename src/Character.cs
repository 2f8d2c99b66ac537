/*
 * Editor-made asset that pairs a character prefab and avatar sprite with its Class and Faction,
 * set in the inspector and read-only in code.
 */
using UnityEngine;


/// <summary>
/// Adds a Gameplay/Character entry to the asset creation menu.
/// </summary>
[CreateAssetMenu(fileName = "Character", menuName = "Gameplay/Character", order = 0)]
/// <summary>
/// Holds a combination of an character model and the set attributes.
/// </summary>
public class Character : ScriptableObject
{
    #region Inspector Variables
    [SerializeField]
    private Class characterClass;
    [SerializeField]
    private Faction faction;
    [SerializeField]
    private GameObject characterPrefab;
    [SerializeField]
    private Sprite characterAvatar;
    #endregion

    #region Properties
    public Class CharacterClass { get => characterClass; }
    public Faction Faction { get => faction; }
    public GameObject CharacterPrefab { get => characterPrefab; }
    public Sprite CharacterAvatar { get => characterAvatar;}
    #endregion
}
