using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game HUD, showing the hit points of each player.
/// </summary>
public class CanvasManager : MonoBehaviour
{
    /// <summary>
    /// Hit point displays, indexed by playerID.
    /// </summary>
    [SerializeField]
    private Text[] healthpointTexts;

    /// <summary>
    /// Shows the hit points of a player.
    /// </summary>
    /// <param name="playerID">The player's rewired id.</param>
    /// <param name="healthpoints">Hit points left.</param>
    public void UpdateHealthpoints(int playerID, int healthpoints)
    {
        healthpointTexts[playerID].text = healthpoints.ToString();
    }
}
