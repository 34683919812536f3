/*
 * Holds level layout data: each ChipMat is a grid of ChipLine rows, and each row has seven int
 * cells that can be edited in the inspector.
 */
using UnityEngine;

using LevelDesign;

public class FieldDesign : MonoBehaviour {
  public ChipMat[] chipMats;
}

namespace LevelDesign {
  [System.Serializable]
  public class ChipLine {
    public int[] data;
    public ChipLine() 
    {
      data = new int[7];
    }
  }

  [System.Serializable]
  public class ChipMat {
    public ChipLine[] chipLine;
    public ChipMat() 
    {
      chipLine = new ChipLine[1];
    }
    public ChipMat( int num ) 
    {
      // A count below one is raised to one, so this constructor always creates at least one filled
      // row.
      if(num < 1)
      {
        num = 1;
      }
      chipLine = new ChipLine[num];
      for(int i=0; i<num; ++i)
      {
        chipLine[i] = new ChipLine();
      }
    }
  }
}
