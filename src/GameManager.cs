using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Central component that holds the game state and lets different components talk to each other in relation to the game state.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Delegate for when the game state changes.
    /// </summary>
    /// <param name="newGameState"></param>
    public delegate void GameStateChangedHandler(GameState newGameState);

    /// <summary>
    /// Delegate for when the game is over. Passes which team won and which lost.
    /// </summary>
    public delegate void GameOverHandler(Team winnerTeam, Team loserTeam);

    /// <summary>
    /// Holds the current game state.
    /// </summary>
    [SerializeField]
    private GameState currentGameState;

    /// <summary>
    /// List of all Teams
    /// </summary>
    public Dictionary<Team, List<PlayerLogic>> teams = new Dictionary<Team, List<PlayerLogic>>();

    #region Inspector variables
    /// <summary>
    /// Atuostart the game rounds?
    /// </summary>
    [SerializeField]
    private bool autoStartGame = true;

    /// <summary>
    /// Holdes all berries currently in the level.
    /// </summary>
    [SerializeField]
    private List<BerryController> berriesInLevel;

    /// <summary>
    /// How long the building round takes.
    /// </summary>
    [Header("Building State")]
    [SerializeField]
    private float buildRoundTime = 15f;

    /// <summary>
    /// How long the Fortress round takes.
    /// </summary>
    [Header("Fortress State")]
    [SerializeField]
    private float fortressRoundTime = 180f;

    /// <summary>
    /// Prespawnt BerryRain to use at the KO round.
    /// </summary>
    [SerializeField]
    private BerryRain berryRain;
    /// <summary>
    /// Reference to MusicManager.
    /// </summary>
    [SerializeField]
    private MusicManager musicManager;

    /// <summary>
    /// Event that is called, when the game is over. Passes the winner and looser teams. 
    /// </summary>
    [Header("Events")]
    [SerializeField]
    private UnityEvent<Team, Team> onGameOver;

    /// <summary>
    /// Outer Eveent that is invoked when the game state changes.
    /// </summary>
    [SerializeField]
    private UnityEvent<GameState> onGameStateChanged;
    #endregion

    /// <summary>
    /// Reference to the current game state coroutine.
    /// </summary>
    private Coroutine currentGameStateRoutine;
    #region Properties

    /// <summary>
    /// Building is allowed only in the building state; shooting and collecting only in the fortress
    /// and KO states.
    /// </summary>
    public bool CanBuild => currentGameState == GameState.Building;
    public bool CanShoot => currentGameState == GameState.Fortress || currentGameState == GameState.KORound;
    public bool CanCollect => currentGameState == GameState.Fortress || currentGameState == GameState.KORound;
    public float BuildRoundTime => buildRoundTime;
    public float FortressRoundTime => fortressRoundTime;
    public Faction TeamOneFaction => teamOneFaction;
    public Faction TeamTwoFaction => teamTwoFaction;
    #endregion

    /// <summary>
    /// The First faction (left side) of the Factionselect screen = the last faction of the game-over screen. Same applies for <see cref="teamTwoFaction"/>
    /// </summary>
    private Faction teamOneFaction;
    /// <summary>
    /// The Second faction (right side) of the Factionselect screen = the last faction of the game-over screen. Same applies for <see cref="teamOneFaction"/>
    /// </summary>
    private Faction teamTwoFaction;

    /// <summary>
    /// Eventhandler that notifies when the gamestate has changed.
    /// </summary>
    public event GameStateChangedHandler GameStateChanged;

    /// <summary>
    /// Eventhandler that notifies when the game is over.
    /// </summary>
    public event GameOverHandler GameOver;

    /// <summary>
    /// RegisterPlayer rejects teams missing from this dictionary, so players registered before
    /// Start runs are dropped with an error.
    /// </summary>
    private void Start()
    {
        // Add two teams, will be populated on awake by the spawning scripts.
        teams.Add(Team.One, new List<PlayerLogic>());
        teams.Add(Team.Two, new List<PlayerLogic>());

        // Select the factions + backgrounds for it by looking up for which character one of the team members of a faction selected.
        teamOneFaction = SessionConfiguration.Instance.characters[0].Faction;
        // Team one's faction comes from player 0's character and team two's from player 2's, so
        // characters needs at least three entries with both of these set.
        teamTwoFaction = SessionConfiguration.Instance.characters[2].Faction;

        // try and find instance to music manager
        if (musicManager == null)
            musicManager = FindObjectOfType<MusicManager>();

        if (autoStartGame)
            StartGame();
    }

    /// <summary>
    /// Start Building state coroutine.
    /// </summary>
    public void StartGame()
    {
        // Building runs, then Fortress, then KO. Each routine starts the next and stores it here
        // so RemoveBerry can stop whichever one is running.
        currentGameStateRoutine = StartCoroutine(RunBuildingState());
    }

    /// <summary>
    /// Removes a berry from <see cref="berriesInLevel"/>. If that list is empty, <see cref="RunKOState"/> gets called.
    /// </summary>
    /// <param name="berry"> Berry to remove </param>
    public void RemoveBerry(BerryController berry)
    {
        // The KO round starts when the list becomes empty, whatever the state. If the rained
        // berries are all destroyed, the KO round starts again and rains again.
        berriesInLevel.Remove(berry);

        if (berriesInLevel.Count == 0)
        {
            // stop current round
            if (currentGameStateRoutine != null)
                StopCoroutine(currentGameStateRoutine);

            RunKOState();
        }
    }

    /// <summary>
    /// adds a berry to <see cref="berriesInLevel"/>.
    /// </summary>
    /// <param name="berry">Berry to add.</param>
    public void AddBerry(BerryController berry)
    {
        // Berries add themselves in Awake, so Rain adds elementCount entries at once.
        berriesInLevel.Add(berry);
    }

    /// <summary>
    /// Registers a player at the GameManagers team.
    /// </summary>
    /// <param name="player">player to register.</param>
    public void RegisterPlayer(PlayerLogic player)
    {
        // Only Team.One and Team.Two exist as keys; any other team is logged and not registered.
        if (!teams.ContainsKey(player.team))
        {
            Debug.LogError("You tried to spawn a player with the <b>team</b> set to <b>None</b>. Check your SessionManager.", player);
            return;
        }

        teams[player.team].Add(player);
    }

    /// <summary>
    /// Removes Player from its team in the team.
    /// </summary>
    /// <param name="player">player to remove.</param>
    public void PlayerDied(PlayerLogic player)
    {
        // When the last player of a team is removed, the other team wins. Any team other than One
        // is treated as Team Two losing.
        teams[player.team].Remove(player);
        if (teams[player.team].Count == 0)
        {
            if (player.team == Team.One)
                OnGameOver(Team.Two, Team.One);
            else
                OnGameOver(Team.One, Team.Two);
        }
    }

    /// <summary>
    /// Called from PlayerDied, if all players of a team died. Calls the events and builds the way the winner and looser are represented.
    /// </summary>
    /// <param name="winner"> Team that Won </param>
    /// <param name="loser"> Team that Lost</param>
    private void OnGameOver(Team winner, Team loser)
    {
        Debug.Log($"Team '{winner}' wins!");

        // The inspector event is raised first, then the C# event that GameOverScreen subscribes
        // to.
        onGameOver?.Invoke(winner, loser);
        GameOver?.Invoke(winner, loser);
    }

    /// <summary>
    /// Start of game
    /// BULDING STATE
    /// </summary>
    private IEnumerator RunBuildingState()
    {
        ChangeGameState(GameState.Building);
        yield return new WaitForSeconds(buildRoundTime);
        currentGameStateRoutine = StartCoroutine(RunFortressState());
    }

    /// <summary>
    /// FORTRESS STATE
    /// </summary>
    private IEnumerator RunFortressState()
    {
        ChangeGameState(GameState.Fortress);
        yield return new WaitForSeconds(fortressRoundTime);
        // KO is called directly rather than as a coroutine; it has no timer and lasts until the
        // game ends.
        RunKOState();
    }

    /// <summary>
    /// SURVIVAL STATE
    /// </summary>
    private void RunKOState()
    {
        ChangeGameState(GameState.KORound);
        // Each rained berry registers itself in Awake, which refills berriesInLevel.
        berryRain.Rain();
    }

    /// <summary>
    /// Raises the gamestatechanged-Events and updates the background music.
    /// </summary>
    /// <param name="newGameState">State to switch to</param>
    private void ChangeGameState(GameState newGameState)
    {
        // The state is set before the events fire, so handlers that call GetGameState or CanBuild
        // already see the new state.
        currentGameState = newGameState;
        onGameStateChanged?.Invoke(currentGameState);
        GameStateChanged?.Invoke(currentGameState);

        // The music manager is optional; without one, only the events fire.
        if (musicManager != null)
            musicManager.ChangeBGMusicParameter(currentGameState);
    }

    /// <summary>
    /// Getter function returning current game state.
    /// </summary>
    /// <returns>Current game state</returns>
    public GameState GetGameState()
    {
        return currentGameState;
    }
}
