using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Berry behavior.
/// </summary>
public class BerryController : MonoBehaviour
{
    /// <summary>
    /// Event that is invoked onDestroy, useful for sound.
    /// </summary>
    [SerializeField]
    private UnityEvent onDestroy;

    /// <summary>
    /// Countr, how often the berry has to bounce before it is destroyed.
    /// </summary>
    private int collisionCounts = 2;
    /// <summary>
    /// Reference to the gamemanager.
    /// </summary>
    private GameManager gameManager;
    /// <summary>
    /// True, if the berry can damage a character.
    /// </summary>
    public bool canDamage;
    /// <summary>
    /// Tag telling what team (aka player) the berry is shot out by.
    /// </summary>
    public Team team;
    /// <summary>
    /// Instance of the playerlogic, to see which player threw the ball.
    /// </summary>
    public PlayerLogic thrower;

    /// <summary>
    /// True, if the berry was thrown in the arena.
    /// </summary>
    private bool wasThrown;

    /// <summary>
    /// Registers with the GameManager as soon as the berry exists, so the manager counts both scene
    /// berries and berries spawned later by BerryRain.
    /// </summary>
    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
        gameManager.AddBerry(this);

    }

    /// <summary>
    /// Removing the last berry makes the GameManager start the KO round, so destroying berries
    /// during setup can trigger it early.
    /// </summary>
    private void OnDestroy()
    {
        // Invoke the Event
        onDestroy?.Invoke();
        // Remove from the GameManager
        if (gameManager != null)
            gameManager.RemoveBerry(this);
    }


    private void OnCollisionEnter(Collision collision)
    {
        // Touching anything that is not a player, a block or a trigger makes the berry neutral, so
        // it cannot damage anyone until it is thrown again.
        if (!collision.gameObject.CompareTag("Player") && !collision.gameObject.CompareTag("Block") && !collision.collider.isTrigger)
        {
            // Ignore if thrower is touched.
            if(thrower != null && collision.gameObject == thrower.gameObject)
                return;

            // Make berry damge-free and workers player free.
            team = Team.None;
            thrower = null;
            canDamage = false;
        }

        // If berry was thrown, lower the amount of times it can bounch until its gone.
        if (wasThrown)
        {
            // Only thrown berries count down. Starting at 2, the second collision of any kind
            // destroys the berry. The counter is never reset, so a rethrow keeps earlier bounces.
            collisionCounts--;
            if (collisionCounts <= 0)
                Destroy(gameObject);
        }
    }

    /// <summary>
    /// Called when the berry is thrown, sets instance references to the berry.
    /// </summary>
    /// <param name="me"></param>
    public void IsThrown(PlayerLogic me)
    {
        canDamage = true;
        thrower = me;
        team = me.team;
        wasThrown = true;
    }
}
