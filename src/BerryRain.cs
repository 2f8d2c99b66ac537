using UnityEngine;

/// <summary>
/// Spawns a number of berries at random positions within a range around this object.
/// </summary>
public class BerryRain : MonoBehaviour
{
    /// <summary>
    /// Size of the spawn range of the berries.
    /// </summary>
    [SerializeField]
    Vector3 spawnRange = new Vector3(10, 1, 10);
    /// <summary>
    /// Amount of berries thats going to fall from the sky at once.
    /// </summary>
    [SerializeField]
    private int elementCount = 10;
    /// <summary>
    /// Prefab of floating berry.
    /// </summary>
    [SerializeField]
    GameObject berryPrefab;

    /// <summary>
    /// Spawns elementCount berries at once, each at a random offset in a box of size spawnRange
    /// centred here. For example, (10, 1, 10) gives x and z in -5..5 and y in -0.5..0.5.
    /// </summary>
    public void Rain()
    {
        var halfRange = spawnRange / 2f;
        var minHalfRange = -halfRange;
        //Spawn the amount of berries specified in elementcount within the spawnrange specified.
        for (int i = 0; i < elementCount; i++)
        {
            var x =Random.Range(minHalfRange.x, halfRange.x);
            var y = Random.Range(minHalfRange.y, halfRange.y);
            var z = Random.Range(minHalfRange.z, halfRange.z);
            var vector = new Vector3(x, y, z);
            var berry = Instantiate(berryPrefab, transform.position + vector, Quaternion.identity);
            // Rained berries can damage at once but have no thrower, and wasThrown stays false, so
            // they never count bounces down.
            berry.GetComponent<BerryController>().canDamage = true;            
        }
    }

    /// <summary>
    /// Visualizing spawnrange of the berries.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(transform.position, spawnRange);
    }
}
