using FMODUnity;
using FMOD.Studio;
using UnityEngine;

/// <summary>
/// Manages the FMOD background music instance.
/// </summary>
public class MusicManager: MonoBehaviour
{
    private static MusicManager singletonInstance;

    // For Debugging
    public EventInstance instance;

    // FMOD event reference
    [EventRef]
    public string fmodEvent;

    // FMOD Parameter value to reference
    public PARAMETER_ID musicParameterId;

    // Track current values for debugging
    public float musicCurrentValue;


    /// <summary>
    /// Keep the object across scene loads.
    /// </summary>
    private void Awake()
    { 
        // Awake runs on every copy before the singleton check in Start, so a duplicate is made
        // persistent first and then destroyed there.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Ensure singleton,
    /// create FMOD instance of the event,
    /// get musicParameter for updates
    /// </summary>
    public void Start()
    {
        // slap-in singleton
        if (singletonInstance != null)
        {
            // A second manager, for example from reloading the scene, is destroyed so only one
            // music instance plays.
            Destroy(gameObject);
            return;
        }

        singletonInstance = this;

        instance = RuntimeManager.CreateInstance(fmodEvent);
        
        instance.getDescription(out EventDescription eventDescription);
        // The event must have a parameter named GameState. Its id is cached so later updates do
        // not look it up by name.
        eventDescription.getParameterDescriptionByName("GameState", out PARAMETER_DESCRIPTION musicParameter);
        musicParameterId = musicParameter.id;

        instance.start();
    }

    public void OnDestroy()
    {
        instance.stop(STOP_MODE.ALLOWFADEOUT);
        instance.release();
    }

    /// <summary>
    /// Sets the playback state and values of the parameter of the fmod background music instance. 
    /// </summary>
    /// <param name="value"></param>
    public void ChangeBGMusicParameter(int value)
    {
        // Reading the value back only mirrors it into musicCurrentValue for inspection.
        instance.setParameterByID(musicParameterId, value);
        instance.getParameterByID(musicParameterId, out musicCurrentValue);
    }

    /// <summary>
    /// Sets the playback state and values of the parameter of the fmod background music instance. 
    /// </summary>
    /// <param name="newGamestate"></param>
    public void ChangeBGMusicParameter(GameState newGamestate)
    {
        // Building maps to 1, Fortress to 2 and KORound to 3; any other state sets 0.
        float paramValue = 0;
        switch (newGamestate)
        {
            case GameState.Building:
                paramValue = 1f;
                break;
            case GameState.Fortress:
                paramValue = 2f;
                break;
            case GameState.KORound:
                paramValue = 3f;
                break;
        }
        instance.setParameterByID(musicParameterId, paramValue);
        instance.getParameterByID(musicParameterId, out musicCurrentValue);
    }
}
