/*
 * Spawns one player's chosen character at this object's position and applies the session choices
 * to it: class stats, team, split-screen viewport, walk speed and special block. The playerId
 * field indexes the SessionConfiguration arrays, which must already hold an entry for that player.
 */
using UnityEngine;
using KinematicCharacterController.Examples;

/// <summary>
/// Spawn the chosen characters for the player
/// </summary>
public class SpawnCharacter : MonoBehaviour
{
    public int playerId;
    private Rect[] cameraFrames = new Rect[4];
    private SessionConfiguration sessionConfiguration;
    public CanvasManager canvasManager;

    // Start is called before the first frame update
    void Start()
    {
        // Normalized quarter-screen viewports: player 0 top left, 1 bottom left, 2 top right, 3
        // bottom right, so playerId must be 0 to 3.
        cameraFrames[0] = new Rect(0, 0.5f, 0.5f, 0.5f);
        cameraFrames[1] = new Rect(0, 0 , 0.5f, 0.5f);
        cameraFrames[2] = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
        cameraFrames[3] = new Rect(0.5f, 0, 0.5f, 0.5f);

        sessionConfiguration = SessionConfiguration.Instance;

        SpawnInPlayer();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Spawing the Player the way the Session Configuration describes it.
    /// </summary>
    public void SpawnInPlayer()
    {
        var characterclass = sessionConfiguration.characters[playerId].CharacterClass;

        var body = Instantiate(sessionConfiguration.characters[playerId].CharacterPrefab, transform.position, transform.rotation);
        var playerLogic = body.GetComponentInChildren<PlayerLogic>();
        playerLogic.playerID = playerId;
        // The class sets starting health and throw factor, and the team comes from teamAffiliation
        // at the same index.
        playerLogic.healthpoints = characterclass.HitPoints;
        playerLogic.throwFactor = characterclass.ThrowForceMultiplier;
        playerLogic.team = sessionConfiguration.teamAffiliation[playerId];
        playerLogic.canvasManager = canvasManager;

        var examplePlayer = body.GetComponent<ExamplePlayer>();
        examplePlayer.CharacterCamera.Camera.rect = cameraFrames[playerId];
        examplePlayer.playerId = playerId;

        // Scales the prefab's own speed, so a multiplier of 1.5 on a speed of 10 gives 15.
        body.GetComponentInChildren<ExampleCharacterController>().MaxStableMoveSpeed *= characterclass.WalkSpeedMultiplier;

        // Replaces the block that BuildingController places with the Build Secondary button.
        body.GetComponentInChildren<BuildingController>().SecondaryBuildingBlock = characterclass.SpecialBlock;
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, 1f);
        Gizmos.DrawRay(transform.position, transform.forward);
    }
}
