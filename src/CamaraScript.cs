/*
 * Sets the main orthographic camera's size at start so a 1920x1080 layout at 108 pixels per unit
 * stays in view on any screen shape.
 */
using UnityEngine;

public class CamaraScript : MonoBehaviour
{
    void Start()
    {
        float deseableWidth = 1920f;
        float deseableHeight = 1080f;
        int PPU = 108;
        float deseableAspectRatio = deseableWidth / deseableHeight;

        float aspectRatio = (float)Screen.width / Screen.height;
        if (aspectRatio >= deseableAspectRatio)
        {
            Camera.main.orthographicSize = deseableHeight / 2 / PPU;
        }
        else
        {
            // On a 4:3 screen, change is 1.778 / 1.333 = 1.333, so the size grows from 5 to about
            // 6.67 and the full width still shows.
            float change = deseableAspectRatio / aspectRatio;
            Camera.main.orthographicSize = deseableHeight / 2 / PPU * change;
        }
    }
}
