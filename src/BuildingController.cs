using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

/// <summary>
/// Script that provides the building-aspect to the player character.
/// Select blocks with the <see cref="BuildingPreview"/>.
/// Place blocks on the map, also player-relative rotable.
/// </summary>
public class BuildingController : MonoBehaviour
{
    #region Inspector Variables

    /// <summary>
    /// Offset the building block will be raised when placing.
    /// </summary>
    [SerializeField]
    private Vector3 placementOffset = new Vector3(0f, 0.3f, 0f);

    /// <summary>
    /// The player's rewired id.
    /// </summary>
    [SerializeField]
    public int playerID;

    /// <summary>
    /// Cooldown between two builds, free to prevent greed.
    /// </summary>
    [SerializeField]
    private float buildingCooldown = 0.3f;

    /// <summary>
    /// Reference to the building preview.
    /// </summary>
    [SerializeField]
    private BuildingPreview buildingPreview;

    /// <summary>
    /// Reference to the primary building block prefab.
    /// </summary>
    [Header("Blocks")]
    [SerializeField]
    private GameObject primaryBuildingBlock;

    /// <summary>
    /// Reference to the secondary building block prefab.
    /// </summary>
    [SerializeField]
    private GameObject secondaryBuildingBlock;

    #endregion

    #region Private fields

    /// <summary>
    /// Mesh filter of the building preview.
    /// </summary>
    private MeshFilter buildingPreviewMeshFilter;

    /// <summary>
    /// Instance of the rewired player.
    /// </summary>
    private Player player;

    /// <summary>
    /// Camera of the player.
    /// </summary>
    private Camera playerCamera;

    /// <summary>
    /// Currently selected building block.
    /// </summary>
    private BuildingBlock selectedBuildingBlock;

    /// <summary>
    /// True while the preview is shown.
    /// </summary>
    private bool isPreviewing;

    /// <summary>
    /// Reference to the game manager.
    /// </summary>
    private GameManager gameManager;

    /// <summary>
    /// True once both build buttons have been released.
    /// </summary>
    private bool buildButtonReleased = true;

    /// <summary>
    /// False while the build cooldown runs.
    /// </summary>
    private bool canBuild = true;

    #endregion

    #region Properties

    /// <summary>
    /// The secondary Buildingblock that can be swapped depending on character.
    /// </summary>
    public GameObject SecondaryBuildingBlock { get => secondaryBuildingBlock; set => secondaryBuildingBlock = value; }
    #endregion

    #region Unity functions

    /// <summary>
    /// GameManager is looked up in Awake because Start and OnDestroy both use it to subscribe and
    /// unsubscribe.
    /// </summary>
    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        // PlayerLogic on the same object supplies the id and camera. The id replaces any inspector
        // value.
        var controller = GetComponent<PlayerLogic>();
        playerID = controller.PlayerID;
        playerCamera = controller.Camera;

        player = ReInput.players.GetPlayer(playerID);
        buildingPreview.Camera = controller.Camera;
        buildingPreview.PlayerTransform = transform;
        this.buildingPreviewMeshFilter = buildingPreview.GetComponent<MeshFilter>();
        // Must be matched by the removal in OnDestroy, or the manager keeps calling this
        // controller after it is destroyed.
        gameManager.GameStateChanged += OnGameStateChanged;
    }

    private void OnDestroy()
    {
        gameManager.GameStateChanged -= OnGameStateChanged;
    }

    private void OnGameStateChanged(GameState newGameState)
    {
        // Leaving the building state hides the preview and clears the selection, so the next
        // building round starts with no block chosen.
        if (newGameState != GameState.Building)
            HidePreview();
    }


    // Update is called once per frame
    private void Update()
    {
        // No input is read outside the building state, so buildButtonReleased keeps its last value
        // until building resumes.
        if (!gameManager.CanBuild)
            return;

        //gather inputs
        var primaryBlockButtonPressed = player.GetButton("Build Primary");
        var secondaryBlockButtonPressed = player.GetButton("Build Secondary");
        var cancelPressed = player.GetButton("Cancel");

        // Primary block building
        if (primaryBlockButtonPressed)
        {
            // A press on an unselected block only selects it and shows its preview. A later press,
            // after both buttons were released, places it.
            if (selectedBuildingBlock != BuildingBlock.Primary)
                SwitchPreview(BuildingBlock.Primary);

            else if (buildButtonReleased)
                PlaceSelectedBlock();

            // Cleared every frame the button is held, so holding it places at most one block.
            buildButtonReleased = false;
        }
        // seconday block solidifying
        if (secondaryBlockButtonPressed)
        {
            if (selectedBuildingBlock != BuildingBlock.Secondary)
                SwitchPreview(BuildingBlock.Secondary);

            else if (buildButtonReleased)
                PlaceSelectedBlock();

            buildButtonReleased = false;
        }

        // Both buttons must be up before the next placement. Holding one while pressing the other
        // can switch the preview but never places.
        if (!primaryBlockButtonPressed && !secondaryBlockButtonPressed)
            buildButtonReleased = true;

        // cancel preview if cancel button is pressed and the preview is currently active
        if (cancelPressed && isPreviewing)
            HidePreview();
    }
    #endregion

    #region Building functions

    /// <summary>
    /// visualizes the preview object
    /// </summary>
    private void ShowPreview()
    {
        isPreviewing = true;
        buildingPreview.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the preview
    /// </summary>
    private void HidePreview()
    {
        isPreviewing = false;
        // Resetting to None means the next build press selects a block again instead of placing
        // one.
        selectedBuildingBlock = BuildingBlock.None;
        buildingPreview.gameObject.SetActive(false);
    }

    /// <summary>
    /// switches between Primary and Secondary BuildingBlocks to display the appropriate preview
    /// </summary>
    private void SwitchPreview(BuildingBlock block)
    {
        if (!isPreviewing) 
            ShowPreview();  // ensure the preview is visible

        selectedBuildingBlock = block;

        if (selectedBuildingBlock == BuildingBlock.Primary)
        {
            buildingPreviewMeshFilter.mesh = primaryBuildingBlock.GetComponent<MeshFilter>().sharedMesh;
            // The prefab's own rotation is kept so the preview shows the block turned the same way
            // it will be placed.
            buildingPreview.Rotation = primaryBuildingBlock.transform.rotation.eulerAngles;
        }

        if (selectedBuildingBlock == BuildingBlock.Secondary)
        {
            buildingPreviewMeshFilter.mesh = secondaryBuildingBlock.GetComponent<MeshFilter>().sharedMesh;
            buildingPreview.Rotation = secondaryBuildingBlock.transform.rotation.eulerAngles;
        }
    }

    /// <summary>
    /// builds a BuildingBlock into the level at the position of the preview.
    /// </summary>
    private void PlaceSelectedBlock()
    {
        // A press during the cooldown is used up: Update still clears buildButtonReleased, so the
        // button must be released and pressed again.
        if (!canBuild)
            return;

        var position = buildingPreview.GetTargetPosition() + placementOffset; // gets target position from preview and raises it to sit on the ground, because the preview can sit with its pivot in the ground
        GameObject productionBlock;    // prefab of the block to be built

        // happy spaghetti block type and rotation asignment
        if (selectedBuildingBlock == BuildingBlock.Primary)
            productionBlock = primaryBuildingBlock;
        else
            productionBlock = secondaryBuildingBlock;

        // Adds the player's Euler angles to the prefab's, the same sum the preview uses. For
        // example, a player yaw of 90 and a prefab yaw of 0 give 90. Any selection other than
        // Primary builds the secondary block.
        Instantiate(productionBlock, position, Quaternion.Euler(transform.rotation.eulerAngles + productionBlock.transform.rotation.eulerAngles));

        canBuild = false;
        StartCoroutine(BuildCooldown());
    }

    /// <summary>
    /// Cooldown coroutine that delays the possibility to build by <b><see cref="buildingCooldown"/></b> seconds
    /// </summary>
    IEnumerator BuildCooldown()
    {
        // With the default of 0.3, the next placement is possible 0.3 seconds after this one.
        yield return new WaitForSeconds(buildingCooldown);
        canBuild = true;
    }
    #endregion

    #region Enums
    /// <summary>
    /// Enum for easier selection between the building blocks.
    /// </summary>
    public enum BuildingBlock
    {
        /// <summary>
        /// None is the state after HidePreview; no preview is shown.
        /// </summary>
        None,
        Primary,
        Secondary
    }
    #endregion
}
