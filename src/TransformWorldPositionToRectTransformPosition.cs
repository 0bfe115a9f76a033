/*
 * Converts a world-space position into rect-transform coordinates by mapping each axis linearly
 * between bounds that Start derives from the screen aspect ratio. Start must run before
 * GetRectTransformPosition, because the bounds and ranges stay zero until then.
 */
using UnityEngine;

public class TransformWorldPositionToRectTransformPosition : Singleton<TransformWorldPositionToRectTransformPosition>
{
    [HideInInspector]
    public float aspectDiffrence;
    
    float worldYMin;
    float worldYRange;
    
    float worldXMin;
    float worldXRange;
    
    float rectXMin;
    float rectXRange;
    
    float rectYMin;
    float rectYRange;
    
public Vector3 GetRectTransformPosition (Vector3 worldPosition)
        {        
            // Each axis becomes a fraction of the world span, which is then scaled into the rect
            // span. For example, world x 0 with worldXMin -6.7 and range 13.4 gives 0.5, so x =
            // -332 + 0.5 * 664 = 0.
            float x = rectXMin + GetX(worldPosition) * rectXRange;
            float y = rectYMin + GetY(worldPosition) * rectYRange;
    
            return new Vector3(x, y, 0f);
        }
private float GetX (Vector3 worldPosition)
    {
        return (worldPosition.x - worldXMin) / worldXRange;
        }
private float GetY (Vector3 worldPosition)
    {
        return (worldPosition.y - worldYMin) / worldYRange;
        }
private void Start ()
        {
            float screenAspect = (float)Screen.width / (float)Screen.height;

            float minAspectWorldX = -6.7f;
            float maxAspectWorldX = -8.9f;
            float worldXShift = maxAspectWorldX - minAspectWorldX;
            float aspectRange = CameraSettings.maxScreenAspect - CameraSettings.minScreenAspect;

            // This is how far the screen aspect lies between the camera's minimum and maximum
            // aspects. It is not clamped, so aspects outside that span extrapolate the bounds.
            aspectDiffrence = (screenAspect - CameraSettings.minScreenAspect) / aspectRange;

            worldXMin = minAspectWorldX + aspectDiffrence * worldXShift;
            // Twice the magnitude of the minimum makes each span symmetric around zero.
            worldXRange = Mathf.Abs(worldXMin) * 2f;

            worldYMin = -5f;
            worldYRange = Mathf.Abs(worldYMin) * 2f;

            float minAspectRectX = -332f;
            float maxAspectRectX = -465f;
            float rectXShift = maxAspectRectX - minAspectRectX;

            rectXMin = minAspectRectX + aspectDiffrence * rectXShift;
            rectXRange = Mathf.Abs(rectXMin) * 2f;

            rectYMin = -281f;
            rectYRange = Mathf.Abs(rectYMin) * 2f;
        }
}
