using UnityEngine;

/// <summary>
/// Scrolls background elements for a nice pseudo-parallax effekt.
/// </summary>
public class Tex_scrolling : MonoBehaviour
{
    /// <summary>
    /// Horizontal scrolling speed.
    /// </summary>
    public float ScrollX = 0.5f;
    /// <summary>
    /// Vertical scrolling speed.
    /// </summary>
    public float ScrollY = 0.5f;


    void Update()
    {
        // +time due to render issues.
        float offsetX = Time.time * ScrollX;
        // The offset grows with elapsed time, so at 0.5 the texture moves half a tile per second.
        // Accessing material gives this renderer its own copy.
        float offsetY = Time.time * ScrollY;

        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
