using UnityEngine;

/// <summary>
/// Script for destroying objects after a certain amount of seconds.
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{
    [SerializeField]
    private float destroyAfterTime;

    private void Start()
    {
        // The delay counts from Start; a value of 0 destroys the object after the current frame.
        Destroy(gameObject, destroyAfterTime);
    }
}
