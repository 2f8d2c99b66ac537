using UnityEngine;

/// <summary>
/// Persistant Object thats storing selected team and player configurations
/// </summary>
public class SessionConfiguration : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Instance of the current config.
    /// </summary>
    private static SessionConfiguration instance;

    /// <summary>
    /// Singleton
    /// </summary>
    public static SessionConfiguration Instance
    {
        // If none exists, a new object is created, so Instance never returns null.
        get
        {
            if (instance == null)
            {
                instance = new GameObject("SessionConfiguration").AddComponent<SessionConfiguration>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        // A second copy, for example from reloading a scene, destroys itself so the first copy's
        // selections are kept.
        if (instance != null)
        {
            if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
        }
        else
            // Store the instance
            instance = this;

        // Keeping the object across scene loads carries the selections from the menu into the game
        // scene.
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    /// <summary>
    /// Stores all selected characters, indexed by playerID.
    /// </summary>
    public Character[] characters;
    /// <summary>
    /// Stores all selected Teams, indexed by playerID.
    /// </summary>
    public Team[] teamAffiliation;
}
