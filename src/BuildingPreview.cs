/*
 * Moves this preview each frame to the ground point under where the player's camera is looking, so
 * BuildingController can read the build spot through GetTargetPosition. Camera, PlayerTransform
 * and Rotation must be set before Update runs, and BuildingController sets them in its Start.
 */
using UnityEngine;

/// <summary>
/// Preview to display True position of the BuildingBlock that can be built.
/// </summary>
public class BuildingPreview : MonoBehaviour
{
    public Camera Camera { get; set; }
    public Transform PlayerTransform { get; set; }
    public Vector3 Rotation { get; set; }

    private LayerMask placeableMask;
    /// <summary>
    /// Temporary position, acts as a cursor-draft.
    /// </summary>
    private Vector3 position;

    private void Awake()
    {
        placeableMask = LayerMask.GetMask("Placeable");
    }

    private void Update()
    {
        // Only hits on the Placeable layer within 500 units move the preview; on a miss it stays
        // where it was last frame.
        if (Physics.Raycast(Camera.transform.position, Camera.transform.forward, out RaycastHit wallhit, 500f, placeableMask))
        {
            position = wallhit.point;
            // The second ray starts 100 units up and reaches 120 down on any layer, so the preview
            // lands on the top surface above the aimed point.
            position.y = 100f;

            Physics.Raycast(position, Vector3.down, out RaycastHit hit, 120f);
            this.transform.position = hit.point;
            // Facing is the player's rotation plus the block prefab's own rotation, the same sum
            // PlaceSelectedBlock uses for the placed block.
            this.transform.rotation = Quaternion.Euler(PlayerTransform.transform.rotation.eulerAngles + Rotation);
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (Camera != null)
        {
            Gizmos.DrawRay(Camera.transform.position, Camera.transform.forward);
        }
    }

    public Vector3 GetTargetPosition()
    {
        return transform.position;
    }
}
