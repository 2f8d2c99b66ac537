using UnityEngine;

/// <summary>
/// Script for spawning VFX on a collision.
/// </summary>
public class VFXTrigger : MonoBehaviour
{
    /// <summary>
    /// Tag that has to be collided with, for the vfx to trigger.
    /// </summary>
    public string vfxTag;
    /// <summary>
    /// True spawns a copy of vfx here that outlives this object. False replays the referenced
    /// system and its children.
    /// </summary>
    public bool berryCheck;
    /// <summary>
    /// Reference to the particle system.
    /// </summary>
    public ParticleSystem vfx;

    /// <summary>
    /// OnCollisionEnter, spawns a particle system prefab or plays the referenced particle system.
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.CompareTag(vfxTag))
            return;
        if (berryCheck)
        {
            Instantiate(vfx, this.transform.position, Quaternion.identity);
        }
        else
        {
            vfx.Play(true);
        }
    }
    
}
