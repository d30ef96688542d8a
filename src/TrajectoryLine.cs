/*
 * Draws the aiming line as a two-point LineRenderer segment between the given points.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class TrajectoryLine : MonoBehaviour
{
    public LineRenderer lr;
    void Awake()
    {
        lr = GetComponent<LineRenderer>();
    }

    public void RenderLine(Vector3 startPoint, Vector3 endPoint)
    {
        lr.positionCount = 2;
        Vector3[] Points = new Vector3[2];
        Points[0] = startPoint;
        Points[1] = endPoint;
        lr.SetPositions(Points);
    }

    public void EndLine()
    {
        // Zero positions hides the line without disabling the renderer.
        lr.positionCount = 0;
    }

}
