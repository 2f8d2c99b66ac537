using UnityEngine;
using FMODUnity;
using FMOD.Studio;

/// <summary>
/// Class for playing FMOD events.
/// </summary>
public class PlaySFX : MonoBehaviour
{
    /// <summary>
    /// Should sound be played, when OnEnable is called
    /// </summary>
    public bool playOnEnable;

    /// <summary>
    /// Should sound be played, when Ondestory is called
    /// </summary>
    public bool playOnDestroy;

    /// <summary>
    /// Should sound be played, when OnCollisionEnter is called
    /// </summary>
    public bool playOnCollisionEnter;

    /// <summary>
    /// Reference to the FMOD Event to play
    /// </summary>
    [EventRef]
    public string playEvent = "";

    /// <summary>
    /// A collision plays only when the other object's tag matches this string and
    /// playOnCollisionEnter is set.
    /// </summary>
    public string tag = "";

    private void OnEnable()
    {
        if (playOnEnable)
            PlaySound();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag(tag) && playOnCollisionEnter)
        {
            PlaySound();
        }
    }

    private void OnDestroy()
    {
        if (playOnDestroy)
            PlaySound();
    }

    /// <summary>
    /// Pseudo public function to call in unity events.
    /// </summary>
    public void PlaySound()
    {
        // Plays at this object's position at the time of the call; the sound does not follow the
        // object.
        RuntimeManager.PlayOneShot(playEvent, transform.position);
    }
}
