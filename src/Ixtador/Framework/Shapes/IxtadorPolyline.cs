using System.Collections.Generic;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// A chain of straight segments through its points, closed back to the first point when Closed is set.
  /// </summary>
  public class IxtadorPolyline : IxtadorShape
  {
    public IList<IxtadorPoint> Points { get; private set; } = new List<IxtadorPoint>();

    public IList<IxtadorPoint> Vertices { get { return Points; } }

    public bool Closed { get; set; }

    public bool IsClosed { get { return Closed; } set { Closed = value; } }

    /// <summary>
    /// Whether the closing edge back to the first point is drawn; the same flag as Closed.
    /// </summary>
    public bool BorderVisible { get { return Closed; } set { Closed = value; } }

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.Polyline; } }

    /// <summary>
    /// The first and last points; a closed polyline ends where it starts.
    /// </summary>
    public override bool TryGetStartAndEndPoints(IxtadorPoint start, IxtadorPoint end)
    {
      if (Points.Count == 0)
      {
        return false;
      }
      IxtadorPoint last = Closed ? Points[0] : Points[Points.Count - 1];
      start.X = Points[0].X;
      start.Y = Points[0].Y;
      end.X = last.X;
      end.Y = last.Y;
      return true;
    }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorPolyline polyline = (IxtadorPolyline)source;
      Points = new List<IxtadorPoint>();
      foreach (IxtadorPoint point in polyline.Points)
      {
        Points.Add(new IxtadorPoint(point));
      }
      Closed = polyline.Closed;
    }
  }
}
