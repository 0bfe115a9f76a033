/*
 * Serializable save record holding a single RawMaterialBoxes value.
 */
using System;

[Serializable]
public class RawMaterialsData
{
	public RawMaterialBoxes rawMaterialBoxes;
}
