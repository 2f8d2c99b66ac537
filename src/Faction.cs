/*
 * Editor-made asset holding a faction's name and color; code compares and looks up factions by the
 * asset itself.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Faction", menuName = "Gameplay/Faction", order = 0)]
/// <summary>
/// Storage for a possbile faction.
/// </summary>
public class Faction : ScriptableObject
{
    #region Variable fields
    [SerializeField]
    private string factionName;
    [SerializeField]
    private Color color;
    #endregion

    #region Properties
    public string FactionName => factionName;
    public Color Color => color;
    #endregion
}
