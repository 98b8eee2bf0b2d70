using Ixtador.Framework.Shapes;
using System;
using System.Linq;

namespace Ixtador.Framework.DataStructures
{
  /// <summary>
  /// Defines line equPointation.
  /// </summary>
  public sealed class LineEquation
  {
    private double _a, _b, _c;

    /// <summary>
    /// The constructor.
    /// </summary>
    public LineEquation()
    {
    }

    /// <summary>
    /// The constructor.
    /// </summary>
    public LineEquation(double a, double b, double c)
    {
      _a = a;
      _b = b;
      _c = c;
    }

    /// <summary>
    /// The constructor
    /// </summary>
    public LineEquation(IxtadorLine line)
      : this(line.StartPoint, line.EndPoint)
    {
    }

    /// <summary>
    /// The constructor
    /// </summary>
    public LineEquation(IxtadorPoint startPoint, IxtadorPoint endPoint)
    {
      // Builds the general form a·x + b·y + c = 0 through both points. Doubles are used so that
      // subtracting floats does not lose precision.
      _a = (double)startPoint.Y - endPoint.Y;
      _b = -((double)startPoint.X - endPoint.X);
      _c = startPoint.Y * ((double)startPoint.X - endPoint.X) - startPoint.X * ((double)startPoint.Y - endPoint.Y);
      // When a is non-zero the equation is scaled so a becomes 1. For example, points (0,0) and
      // (0,2) give a=-2, b=0, c=0, which becomes a=1, b=0, c=0. A horizontal line keeps its raw b
      // and c.
      if (_a != 0)
      {
        _b /= _a; _c /= _a; _a = 1;
      }
    }

    /// <summary>
    /// The constructor
    /// </summary>
    /// <param name="startPointX">The x-coordinate of the line start point.</param>
    /// <param name="startPointY">The y-coordinate of the line start point.</param>
    /// <param name="endPointX">The x-coordinate of the line end point.</param>
    /// <param name="endPointY">The y-coordinate of the lie end point.</param>
    public LineEquation(float startPointX, float startPointY, float endPointX, float endPointY)
    {
      _a = (double)startPointY - endPointY;
      _b = -((double)startPointX - endPointX);
      _c = startPointY * ((double)startPointX - endPointX) - startPointX * ((double)startPointY - endPointY);
      if (_a != 0)
      {
        _b /= _a; _c /= _a; _a = 1;
      }
    }

    /// <summary>
    /// Gets or sets the line equPointation coefficient defines the x term.
    /// </summary>
    public double A
    {
      get { return _a; }
      set { _a = value; }
    }

    /// <summary>
    /// Gets or sets the line equPointation coefficient defines the y term.
    /// </summary>
    public double B
    {
      get { return _b; }
      set { _b = value; }
    }

    /// <summary>
    /// Gets or sets the line equPointation constant coefficient.
    /// </summary>
    public double C
    {
      get { return _c; }
      set { _c = value; }
    }

    /// <summary>
    /// Replaces a IxtadorPoint instance in the equation of line.
    /// </summary>
    /// <param name="point">IxtadorPoint instance.</param>
    /// <returns>Replace result.</returns>
    public double SubstitutePoint(IxtadorPoint point)
    {
      return _a * point.X + _b * point.Y + _c;
    }

    /// <summary>
    /// Gets a substituted value of the specified coordinates in the equation of line.
    /// </summary>
    /// <param name="x">The specified x-coordinate.</param>
    /// <param name="y">The specified y-coordinate.</param>
    /// <returns>Replaced result</returns>
    public double SubstitutePoint(double x, double y)
    {
      return _a * x + _b * y + _c;
    }

    /// <summary>
    /// Substitutes specified point in the equation of the specified line.
    /// </summary>
    public static double SubstitutePoint(IxtadorLine line, IxtadorPoint point)
    {
      return new LineEquation(line).SubstitutePoint(point);
    }

    /// <summary>
    /// Gets the rotated version of the LineEquPointation.<br/>
    /// E.g. (1.  If a line is vertical, and an angle is specified, the rotated line should not be vertical anymore!<br/>
    /// 2.  If a line is horizantal, and an angle is specified, the rotated line should not be horizantal anymore!
    /// </summary>
    /// <param name="angle">An angle specifies the z-axis rotate angle of the equation of line. 
    /// The angle is counterclockwise.</param>
    /// <returns>The rotated version of the LineEquPointation.</returns>
    public LineEquation GetRotatedEquation(float angle)
    {
      // A zero angle, or a degenerate equation where both A and B are zero, returns an unchanged
      // copy.
      LineEquation lineEquation = new LineEquation(A, B, C);
      IxtadorPoint startPoint = new IxtadorPoint();
      IxtadorPoint endPoint = new IxtadorPoint();
      if (angle != 0.0f)
      {
        if (!(A == 0 && B == 0))
        {
          // The first sample point is the foot of the perpendicular from the origin, the second is
          // that point moved along the line's direction (B, -A); both are rotated about the origin
          // by IxtadorPoint.Rotate.
          startPoint.X = (float)(-A * C / (A * A + B * B));
          startPoint.Y = (float)(-B * C / (A * A + B * B));
          endPoint.X = (float)(startPoint.X + B);
          endPoint.Y = (float)(startPoint.Y - A);
          startPoint.Rotate(angle);
          endPoint.Rotate(angle);
          lineEquation = new LineEquation(startPoint, endPoint);
        }
      }
      return lineEquation;
    }

    /// <summary>
    /// Calculates the intersection point.
    /// </summary>
    /// <param name="lineEquation">The equation of another line which is going to intersect first one.</param>
    /// <returns>The intersection point.
    /// If there is no intersection point, returns null.</returns>
    public IxtadorPoint Intersection(LineEquation lineEquation)
    {
      IxtadorPoint intersection = new IxtadorPoint();
      // Null is returned when both lines are horizontal, or both are vertical, since they are
      // parallel or the same line.
      if (_a == 0 && lineEquation._a == 0 ||
        _b == 0 && lineEquation._b == 0)
      {
        intersection = null;
      }
      else if (_a == 0 &&
        lineEquation._b == 0)
      {
        intersection.Y = (float)(-_c / _b);
        intersection.X = (float)(-lineEquation._c / lineEquation._a);
      }
      else if (_b == 0 &&
        lineEquation._a == 0)
      {
        intersection.Y = (float)(-lineEquation._c / lineEquation._b);
        intersection.X = (float)(-_c / _a);
      }
      else if (-lineEquation._a * _b + _a * lineEquation._b != 0)
      {
        // Solves for y by eliminating x. The denominator is zero exactly for parallel lines.
        double y = (lineEquation._a * _c - _a * lineEquation._c) /
          (-lineEquation._a * _b + _a * lineEquation._b);
        intersection.Y = (float)y;
        // x is found from the sum of the two equations, or from their difference if the A terms
        // cancel.
        if ((_a + lineEquation._a) != 0)
        {
          intersection.X = (float)(-(_c + lineEquation._c + (_b + lineEquation._b) * y) / (_a + lineEquation._a));
        }
        else if (_a - lineEquation._a != 0)
        {
          intersection.X = (float)(-(_c - lineEquation._c + (_b - lineEquation._b) * y) / (_a - lineEquation._a));
        }
        else
        {
          intersection = null;
        }
      }
      else
      {
        intersection = null;
      }
      return intersection;
    }

    /// <summary>
    /// Gets the intersection point.
    /// </summary>
    public IxtadorPoint Intersection(IxtadorLine line)
    {
      return Intersection(new LineEquation(line));
    }

    /// <summary>
    /// Gets the intersection point.
    /// </summary>
    public IxtadorPoint Intersection(IxtadorPoint startPoint, IxtadorPoint endPoint)
    {
      IxtadorPoint intersection = this.Intersection(new LineEquation(startPoint, endPoint));
      double parameter = 0.5;
      if (intersection != null)
      {
        // The segment check depends on where the crossing falls between startPoint and endPoint.
        // Only a parameter from 0 to 1 keeps it. A null intersection leaves parameter at 0.5, and
        // the result stays null.
        parameter = IxtadorPoint.AcquireThePositionPropotion(intersection, startPoint, endPoint);
      }
      if (!(parameter >= 0.0 && parameter <= 1.0))
      {
        intersection = null;
      }
      return intersection;
    }

    /// <summary>
    /// Calculates the intersection point between two lines.
    /// </summary>
    /// <param name="line1">The first line.</param>
    /// <param name="line2">The second line.</param>
    /// <returns>The intersection point.
    /// If there's no interscetion point, returns null.</returns>
    public static IxtadorPoint Intersection(IxtadorLine line1, IxtadorLine line2)
    {
      return new LineEquation(line1).Intersection
        (new LineEquation(line2));
    }

    /// <summary>
    /// Calculates the intersection point between two lines.
    /// First line is defined by the start and end points of it.
    /// Second line is defined by the start and end points of it.
    /// </summary>
    /// <param name="startPointOfLine1">The start point of the first line.</param>
    /// <param name="endPointOfLine1">The end point of the first line.</param>
    /// <param name="startPointOfLine2">The start point of the second line.</param>
    /// <param name="endPointOfLine2">The end point of the second line.</param>
    /// <returns>The intersection point.
    /// If there's no interscetion point, returns null.</returns>
    public static IxtadorPoint Intersection(IxtadorPoint startPointOfLine1, IxtadorPoint endPointOfLine1, IxtadorPoint startPointOfLine2, IxtadorPoint endPointOfLine2)
    {
      return new LineEquation(startPointOfLine1, endPointOfLine1).Intersection
        (new LineEquation(startPointOfLine2, endPointOfLine2));
    }

    /// <summary>
    /// Creates the equations for the bisectors of the specified two 
    /// lines.
    /// </summary>
    /// <param name="line1Equation">The first lines equation.</param>
    /// <param name="line2Equation">The second lines equation.</param>
    /// <returns>LineEquation[] which contains two equations for the 
    /// bisector.</returns>
    public static LineEquation[] CreateBisector(LineEquation line1Equation, LineEquation line2Equation)
    {
      LineEquation[] arrayOfBisectors = new LineEquation[2];
      LineEquation bisector1 = new LineEquation();
      LineEquation bisector2 = new LineEquation();
      arrayOfBisectors[0] = bisector1;
      arrayOfBisectors[1] = bisector2;
      // The two bisectors are the difference and the sum of the equations, each weighted by the
      // other line's normal length. This makes the distances to both lines equal. Two parallel
      // lines give a degenerate result.
      var line1NormalLength = Math.Sqrt(line1Equation.A * line1Equation.A + line1Equation.B * line1Equation.B);
      var line2NormalLength = Math.Sqrt(line2Equation.A * line2Equation.A + line2Equation.B * line2Equation.B);
      bisector1.A = (line2NormalLength * line1Equation.A - line1NormalLength * line2Equation.A);
      bisector1.B = (line2NormalLength * line1Equation.B - line1NormalLength * line2Equation.B);
      bisector1.C = (line2NormalLength * line1Equation.C - line1NormalLength * line2Equation.C);

      bisector2.A = (line2NormalLength * line1Equation.A + line1NormalLength * line2Equation.A);
      bisector2.B = (line2NormalLength * line1Equation.B + line1NormalLength * line2Equation.B);
      bisector2.C = (line2NormalLength * line1Equation.C + line1NormalLength * line2Equation.C);

      return arrayOfBisectors;
    }

    /// <summary>
    /// Creates the equations for the bisectors of the specified two 
    /// lines.
    /// </summary>
    /// <param name="line1">The first line.</param>
    /// <param name="line2">The second line.</param>
    /// <returns>LineEquation[] which contains two equations for the 
    /// bisector.</returns>
    public static LineEquation[] CreateBisector(IxtadorLine line1, IxtadorLine line2)
    {
      LineEquation line1Equation = new LineEquation(line1);
      LineEquation line2Equation = new LineEquation(line2);
      return LineEquation.CreateBisector(line1Equation, line2Equation);
    }

    /// <summary>
    /// Creates the perpendicular bisector for the specified line.
    /// </summary>
    /// <param name="line">The line for which a perpendicular bisector 
    /// is going to be found</param>
    /// <returns>The perpendicular bisector as a LineEquation</returns>
    public static LineEquation FindPerpendicularBisectorLineEquation(IxtadorLine line)
    {
      LineEquation lineEq = new LineEquation(line);
      IxtadorPoint middlePoint = IxtadorPoint.MidPoint(line.StartPoint, line.EndPoint);
      LineEquation perpendicularBisector = new LineEquation();
      // Swapping A and B and negating one gives a perpendicular normal. C is chosen so that the
      // midpoint satisfies the equation.
      perpendicularBisector.A = lineEq.B;
      perpendicularBisector.B = -lineEq.A;
      perpendicularBisector.C = -lineEq.B * middlePoint.X + lineEq.A * middlePoint.Y;
      return perpendicularBisector;
    }

    /// <summary>
    /// Creates the perpendicular bisector for the specified line.
    /// </summary>
    /// <param name="startPoint">The start point of the line.</param>
    /// <param name="endPoint">The end point of the line.</param>
    /// <returns>The perpendicular bisector.</returns>
    public static LineEquation FindPerpendicularBisectorLineEquation(IxtadorPoint startPoint, IxtadorPoint endPoint)
    {
      LineEquation lineEq = new LineEquation(startPoint, endPoint);
      IxtadorPoint middlePoint = IxtadorPoint.MidPoint(startPoint, endPoint);
      LineEquation perpendicularBisector = new LineEquation();
      perpendicularBisector.A = lineEq.B;
      perpendicularBisector.B = -lineEq.A;
      perpendicularBisector.C = -lineEq.B * middlePoint.X + lineEq.A * middlePoint.Y;
      return perpendicularBisector;
    }

    /// <summary>
    /// Finds the perpendicular line (equation) for this equation passing 
    /// from the 
    /// specified point.
    /// </summary>
    public LineEquation FindPerpendicularLineEquation(IxtadorPoint pointAtPerpendicular)
    {
      LineEquation perpendicularLine = new LineEquation();
      perpendicularLine.A = this.B;
      perpendicularLine.B = -this.A;
      // C is chosen so that pointAtPerpendicular satisfies the new equation.
      perpendicularLine.C = -this.B * pointAtPerpendicular.X + this.A * pointAtPerpendicular.Y;
      return perpendicularLine;
    }

    /// <summary>
    /// Finds the perpendicular line (equation) for the specified line.
    /// </summary>
    /// <param name="lineToGetPerpendicular">The line to get
    /// perpendicular.</param>
    /// <param name="pointAtPerpendicular">A point where the perpendicular
    /// will be passing.</param>
    /// <returns>Returns the LineEquation of the perpendicular line if exists, null
    /// otherwise.</returns>
    public static LineEquation FindPerpendicularLineEquation(IxtadorLine lineToGetPerpendicular, IxtadorPoint pointAtPerpendicular)
    {
      return new LineEquation(lineToGetPerpendicular).FindPerpendicularLineEquation(pointAtPerpendicular);
    }

    /// <summary>
    /// Finds the perpendicular line (equation) for the specified line.
    /// </summary>
    /// <param name="startPointOfLine">The start point of the line
    /// to get perpendicular.</param>
    /// <param name="endPointOfLine">The end point of the line
    /// to get perpendicular.</param>
    /// <param name="pointAtPerpendicular">A point where the perpendicular
    /// will be passing.</param>
    /// <returns>The perpendicular line.</returns>
    public static LineEquation FindPerpendicularLineEquation(IxtadorPoint startPointOfLine,
      IxtadorPoint endPointOfLine, IxtadorPoint pointAtPerpendicular)
    {
      return new LineEquation(startPointOfLine, endPointOfLine).FindPerpendicularLineEquation(
        pointAtPerpendicular);
    }

    /// <summary>
    /// Finds the equation of the parallel line to the line which has the 
    /// specified start and end points.
    /// </summary>
    /// <param name="startPointOfLine">The start point of the reference 
    /// (original) line</param>
    /// <param name="endPointOfLine">The end point of the reference (original)
    /// line</param>
    /// <param name="offset">The amount that will be added to the constant 
    /// coefficient of the general line equation.</param>
    /// <returns>The equation of the parallel line to the line defined by
    /// the specified start and end points.</returns>
    public static LineEquation FindParallelLineEquation(IxtadorPoint startPointOfLine, IxtadorPoint endPointOfLine, double offset)
    {
      return new LineEquation(startPointOfLine, endPointOfLine).FindParallelLineEquation(offset);
    }

    /// <summary>
    /// Finds the equation of the parallel line to the specified line.
    /// </summary>
    /// <param name="lineToGetParallel">The line to find its parallel 
    /// equation.</param>
    /// <param name="offset">The amount that will be added to the constant 
    /// coefficient of the general line equation.</param>
    /// <returns>The equation of the parallel line to the specified line.
    /// </returns>
    public static LineEquation FindParallelLineEquation(IxtadorLine lineToGetParallel, double offset)
    {
      return new LineEquation(lineToGetParallel).FindParallelLineEquation(offset);
    }

    /// <summary>
    /// Finds the equation of the parallel line to the specified line.
    /// </summary>
    /// <param name="offset">The amount that will be added to the constant 
    /// coefficient of the general line equation.</param>
    /// <returns>The equation of the parallel line to the specified line.
    /// </returns>
    public LineEquation FindParallelLineEquation(double offset)
    {
      LineEquation parallel = new LineEquation();
      parallel.A = this.A;
      parallel.B = this.B;
      // Scaling by the normal length turns offset into a distance. For example, with A=1, B=1 and
      // offset 2, C grows by about 2.83.
      parallel.C = this.C + (offset * Math.Sqrt(this.A * this.A + this.B * this.B));
      return parallel;
    }

    /// <summary>
    /// Returns to equation of the line in the form "Px + Qy + R"
    /// </summary>
    public override string ToString()
    {
      return new string[]
      { 
          "P = ", 
          this.A.ToString(Framework.Utility.NumberUtility.DefaultNumberFormat), 
          ", Q = ", 
          this.B.ToString(Framework.Utility.NumberUtility.DefaultNumberFormat), 
          ", R = ", 
          this.C.ToString(Framework.Utility.NumberUtility.DefaultNumberFormat),
          string.Empty }
        .Aggregate<string>((p1, p2) => { return p1 + p2; });
    }
  }
}
