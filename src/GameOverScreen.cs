using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Script for displaying the results at the end of the game.
/// </summary>
public class GameOverScreen : MonoBehaviour
{
    [SerializeField]
    private List<Faction> factions;
    /// <summary>
    /// array of backgrunds.
    /// </summary>
    [SerializeField]
    private Sprite[] factionBackgrounds;
    /// <summary>
    /// Sprite of the win word for left (red) team.
    /// </summary>
    [SerializeField]
    private Sprite leftTeamWinSprite;
    /// <summary>
    /// Sprite of the win word for right (blue) team.
    /// </summary>
    [SerializeField]
    private Sprite rightTeamWinSprite;

    [Header("UI")]
    /// <summary>
    /// The left Sprite img.
    /// </summary>
    [SerializeField]
    private Image leftFactionBackground;
    /// <summary>
    /// The right Sprite img.
    /// </summary>
    [SerializeField]
    private Image rightFactionBackground;
    /// <summary>
    /// center sprite.
    /// </summary>
    [SerializeField]
    private Image winScreenImage;
    /// <summary>
    /// Restart button for restarting the game.
    /// </summary>
    [SerializeField]
    private Button restartButton;

    /// <summary>
    /// Parent object of all the UI components.
    /// </summary>
    [SerializeField]
    private GameObject gameOverPanel;
    /// <summary>
    /// Reference to the Game's instance of the GameManager.
    /// </summary>
    private GameManager gameManager;

    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        // Subscribe to the game over event.
        gameManager.GameOver += OnGameOver;
    }

    /// <summary>
    /// Updates Sprites and components that need to be updated after the game is over.
    /// </summary>
    /// <param name="winnerteam">Winner team</param>
    /// <param name="loserteam">Loser team</param>
    private void OnGameOver(Team winnerteam, Team loserteam)
    {
        // The left side always shows team one's faction and the right side team two's, whoever
        // won.
        leftFactionBackground.sprite = GetFactionBackground(gameManager.TeamOneFaction);
        rightFactionBackground.sprite = GetFactionBackground(gameManager.TeamTwoFaction);

        // Any winner other than Team.One shows the right-side sprite.
        if (winnerteam == Team.One)
            winScreenImage.sprite = leftTeamWinSprite;
        else
            winScreenImage.sprite = rightTeamWinSprite;

        //ShowPanel
        gameOverPanel.SetActive(true);
        // Fades the CanvasGroup alpha to 1 over one second. The panel needs a CanvasGroup, and its
        // starting alpha is where the fade begins.
        gameOverPanel.GetComponent<CanvasGroup>().DOFade(1f, 1f);
        // Selecting the button gives controller navigation a starting point on the panel.
        restartButton.Select();
    }

    /// <summary>
    /// Picks the sprite associated with a fraction.
    /// </summary>
    private Sprite GetFactionBackground(Faction faction)
    {
        // factions and factionBackgrounds are parallel lists: a faction's index in one picks the
        // sprite in the other, so both must list factions in the same order.
        int factionIndex = factions.IndexOf(faction);

        return factionBackgrounds[factionIndex];
    }
}
