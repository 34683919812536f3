/*
 * Holds an inspector-editable array of ChipMat layout grids for a map.
 */
using UnityEngine;

using LevelDesign;

public class MapDesign : MonoBehaviour {
  public ChipMat[] chipMats;
}
