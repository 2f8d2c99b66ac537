using UnityEngine;
using Rewired;

/// <summary>
/// A player's character in the arena: team, hit points, picking up and throwing berries.
/// </summary>
public class PlayerLogic : MonoBehaviour
{
    #region Inspector Variables
    /// <summary>
    /// Camera of the character, the player looks and throws through it.
    /// </summary>
    [SerializeField]
    private Camera playerCamera;

    /// <summary>
    /// Distance within which a berry can be picked up.
    /// </summary>
    [SerializeField]
    private float pickUpRange = 2f;

    /// <summary>
    /// Speed of a thrown berry, before the throw factor.
    /// </summary>
    [SerializeField]
    private float throwSpeed = 15f;
    #endregion

    #region Set by SpawnCharacter
    /// <summary>
    /// The player's rewired id.
    /// </summary>
    public int playerID;
    /// <summary>
    /// Hit points left.
    /// </summary>
    public int healthpoints;
    /// <summary>
    /// Multiplier of the throw speed.
    /// </summary>
    public float throwFactor;
    /// <summary>
    /// Team of the player.
    /// </summary>
    public Team team;
    /// <summary>
    /// HUD that shows the hit points.
    /// </summary>
    public CanvasManager canvasManager;
    #endregion

    #region Private fields
    /// <summary>
    /// Instance of the rewired player.
    /// </summary>
    private Player player;
    /// <summary>
    /// Reference to the game manager.
    /// </summary>
    private GameManager gameManager;
    /// <summary>
    /// Berry in the hand, null if none.
    /// </summary>
    private BerryController heldBerry;
    #endregion

    #region Properties
    public int PlayerID => playerID;
    public Camera Camera => playerCamera;
    #endregion

    #region Unity functions
    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        gameManager.RegisterPlayer(this);
        player = ReInput.players.GetPlayer(playerID);
        canvasManager.UpdateHealthpoints(playerID, healthpoints);
    }

    private void Update()
    {
        if (gameManager.CanCollect && heldBerry == null && player.GetButtonDown(RewiredConsts.Action.Pick_Up))
            PickUpBerry();

        if (gameManager.CanShoot && heldBerry != null && player.GetButtonDown(RewiredConsts.Action.Shoot))
            ThrowBerry();
    }

    private void OnCollisionEnter(Collision collision)
    {
        var berry = collision.gameObject.GetComponent<BerryController>();
        if (berry == null || !berry.canDamage || berry.team == team)
            return;

        healthpoints--;
        canvasManager.UpdateHealthpoints(playerID, healthpoints);
        Debug.Log($"Player {playerID} hit, {healthpoints} hit points left");

        if (healthpoints == 0)
        {
            Debug.Log($"Player {playerID} died");
            gameManager.PlayerDied(this);
            Destroy(gameObject);
        }
    }
    #endregion

    #region Berry functions
    /// <summary>
    /// Takes a harmless berry within reach into the hand.
    /// </summary>
    private void PickUpBerry()
    {
        foreach (var berry in FindObjectsOfType<BerryController>())
        {
            if (!berry.canDamage && Vector3.Distance(berry.transform.position, transform.position) <= pickUpRange)
            {
                heldBerry = berry;
                berry.gameObject.SetActive(false);
                berry.transform.parent = transform;
                Debug.Log($"Player {playerID} picked up a berry");
                return;
            }
        }
    }

    /// <summary>
    /// Throws the held berry where the player looks.
    /// </summary>
    private void ThrowBerry()
    {
        var direction = playerCamera.transform.forward;
        heldBerry.transform.parent = null;
        heldBerry.transform.position = playerCamera.transform.position + direction;
        heldBerry.gameObject.SetActive(true);
        heldBerry.GetComponent<Rigidbody>().velocity = direction * (throwSpeed * throwFactor);
        heldBerry.IsThrown(this);
        heldBerry = null;
        Debug.Log($"Player {playerID} threw a berry");
    }
    #endregion
}
