using System;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// An arc of an axis-aligned ellipse. Angles are the ellipse's parameter in degrees, counterclockwise.
  /// </summary>
  public class IxtadorEllipticalArc : IxtadorShape
  {
    public float CenterX { get; set; }

    public float CenterY { get; set; }

    public float RadiusX { get; set; }

    public float RadiusY { get; set; }

    public float StartAngle { get; set; }

    public float SweepAngle { get; set; }

    /// <summary>
    /// The largest angle step in degrees when the arc is sampled; 0 means the caller's default.
    /// </summary>
    public double ApproximateCoefficient { get; set; }

    public override IxtadorShapeType ShapeType { get { return IxtadorShapeType.EllipticalArc; } }

    /// <summary>
    /// The point of the ellipse at an angle in degrees.
    /// </summary>
    private IxtadorPoint GetPoint(double angle)
    {
      double radian = angle * Math.PI / 180.0;
      return new IxtadorPoint(CenterX + RadiusX * Math.Cos(radian), CenterY + RadiusY * Math.Sin(radian));
    }

    /// <summary>
    /// Samples the arc into one polyline, with angle steps of at most approximation degrees. The option and the
    /// flag change nothing for an arc.
    /// </summary>
    public IxtadorLayer Explode(ExplodeOption option, bool flag, float approximation)
    {
      int count = Math.Max(1, (int)Math.Ceiling(Math.Abs(SweepAngle) / approximation));
      IxtadorPolyline polyline = new IxtadorPolyline();
      for (int i = 0; i <= count; i++)
      {
        polyline.Points.Add(GetPoint(StartAngle + (double)SweepAngle * i / count));
      }
      IxtadorLayer layer = new IxtadorLayer();
      layer.Shapes.Add(polyline);
      return layer;
    }

    public override bool TryGetStartAndEndPoints(IxtadorPoint start, IxtadorPoint end)
    {
      IxtadorPoint first = GetPoint(StartAngle);
      IxtadorPoint last = GetPoint(StartAngle + SweepAngle);
      start.X = first.X;
      start.Y = first.Y;
      end.X = last.X;
      end.Y = last.Y;
      return true;
    }

    public override void CloneFrom(IxtadorShape source)
    {
      IxtadorEllipticalArc arc = (IxtadorEllipticalArc)source;
      CenterX = arc.CenterX;
      CenterY = arc.CenterY;
      RadiusX = arc.RadiusX;
      RadiusY = arc.RadiusY;
      StartAngle = arc.StartAngle;
      SweepAngle = arc.SweepAngle;
      ApproximateCoefficient = arc.ApproximateCoefficient;
    }
  }
}
