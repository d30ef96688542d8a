/*
 * Scrolls a RawImage's texture by moving its uvRect each frame, scaled by frame time, speed and
 * direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrorableImage : MonoBehaviour
{
    [SerializeField] private RawImage rawImage;
    [SerializeField] private float scrollSpeed;
    [SerializeField] private Vector2 scrollDirection;

    Rect rect;

    private void Start()
    {
        rect = rawImage.uvRect;
    }

    private void Update()
    {
        // With direction (1,0) and speed 0.1, the offset grows 0.1 per second.
        rect.x += scrollDirection.x * scrollSpeed * Time.deltaTime;
        rect.y += scrollDirection.y * scrollSpeed * Time.deltaTime;

        rawImage.uvRect = rect;
    }
}
