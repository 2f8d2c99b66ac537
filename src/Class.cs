using UnityEngine;

/// <summary>
/// SpawnCharacter reads these values once, at spawn. The walk multiplier scales the prefab's move
/// speed: 1 keeps it, 1.5 raises 10 to 15. SpecialBlock replaces the secondary block.
/// </summary>
[CreateAssetMenu(fileName = "Class", menuName = "Gameplay/Class", order = 0)]
/// <summary>
/// Representing a gameplay class.
/// </summary>
public class Class : ScriptableObject
{
    #region Inspector Variables
    /// <summary>
    /// Modification of walking speed
    /// </summary>
    [SerializeField]
    private float walkSpeedMultiplier = 1f;

    /// <summary>
    /// Modification of throwing speed
    /// </summary>
    [SerializeField]
    private float throwForceMultiplier = 1f;

    /// <summary>
    /// Hitpoints, That the character start with.
    /// </summary>
    [SerializeField]
    private int hitPoints = 3;

    /// <summary>
    /// The Block a character can build, in additon to the standard block.
    /// </summary>
    [Header("Blocks")]
    [SerializeField]
    private GameObject specialBlock;
    #endregion

    #region Properties
    /// <summary>
    /// Walkspeed multiplier
    /// </summary>
    public float WalkSpeedMultiplier => walkSpeedMultiplier;

    /// <summary>
    /// Throw force multiplier
    /// </summary>
    public float ThrowForceMultiplier => throwForceMultiplier;

    /// <summary>
    /// Hit points that the character spawns with.
    /// </summary>
    public int HitPoints => hitPoints;

    /// <summary>
    /// Build block, in addition to the standard building block.
    /// </summary>
    public GameObject SpecialBlock => specialBlock;
    #endregion

}
