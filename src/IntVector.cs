using System;

/// <summary>
/// Par de enteros serializable (tamaño personalizado del banner)
/// </summary>
[Serializable]
public class IntVector
{
      public int x;
      public int y;

      public IntVector(int x, int y)
      {
            this.x = x;
            this.y = y;
      }
}
