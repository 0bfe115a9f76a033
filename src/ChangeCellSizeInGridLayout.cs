/*
 * Once, at Start, scales a GridLayoutGroup's cell width, and optionally its spacing and cell
 * height, by the factor from CameraSettings.GetAspectAbsoluteRange.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class ChangeCellSizeInGridLayout : MonoBehaviour
{
    public bool changeSpacing;
    public bool changeCellYSize;
    
    void Start()
    {
        var gridLayout = GetComponent<GridLayoutGroup>();

        var aspectAbsoluteRange = CameraSettings.GetAspectAbsoluteRange();
        
        if (changeSpacing)
        {
            gridLayout.spacing *= aspectAbsoluteRange;
        }

        var newCellX = gridLayout.cellSize.x * aspectAbsoluteRange;
        // The height keeps its value unless flagged: a 100x50 cell with factor 1.2 becomes 120x50.
        var newCellY = gridLayout.cellSize.y * (changeCellYSize ? aspectAbsoluteRange : 1f);
        
        GetComponent<GridLayoutGroup>().cellSize = new Vector2(newCellX, newCellY);
    }
}
