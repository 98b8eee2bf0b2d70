using System.Drawing.Drawing2D;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Mathematics
{
  /// <summary>
  /// Angle and matrix helpers.
  /// </summary>
  public static class MathExtensions
  {
    /// <summary>
    /// Brings an angle in degrees into (-180, 180].
    /// </summary>
    public static float ConstrainAngle(float angle)
    {
      angle %= 360f;
      if (angle > 180f)
      {
        angle -= 360f;
      }
      else if (angle <= -180f)
      {
        angle += 360f;
      }
      return angle;
    }

    /// <summary>
    /// Applies the matrix to each point in place.
    /// </summary>
    public static void Transform(this Matrix matrix, IxtadorPoint[] points)
    {
      foreach (IxtadorPoint point in points)
      {
        point.Transform(matrix);
      }
    }
  }
}
