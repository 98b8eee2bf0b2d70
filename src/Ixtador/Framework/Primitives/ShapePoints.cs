using System.Drawing;
using System.Drawing.Drawing2D;
using Ixtador.Framework.Shapes;
using Ixtador.Framework.Util;

namespace Ixtador.Framework.Primitives
{
  /// <summary>
  /// Drawn points of a text's outline data.
  /// </summary>
  public static class ShapePoints
  {
    /// <summary>
    /// The segments of the engine data as start and end pairs, and its dots in pathPoints, placed by the matrix. The
    /// data is in engine units, so it is first divided by Constant.Zoom.
    /// </summary>
    public static PointF[] DrawPoints(int[] path, Matrix matrix, out PointF[] pathPoints, IxtadorText text)
    {
      Matrix engineMatrix = matrix.Clone();
      engineMatrix.Scale(1f / Constant.Zoom, 1f / Constant.Zoom, MatrixOrder.Prepend);
      PointF[] points = TextUtil.ConvertTextDataToPoints(path, engineMatrix, out pathPoints, text);
      engineMatrix.Dispose();
      return points;
    }
  }
}
