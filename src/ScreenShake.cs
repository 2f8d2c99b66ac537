/*
 * Component whose Start and Update are empty, so it has no effect.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
