using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Ixtador.Framework.Primitives;
using Ixtador.Framework.Shapes.Definitions;

using Ixtador.Framework.Mathematics;
using Ixtador.Framework.IxtadorMath;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Shapes.Manipulator;

public sealed class TextManipulator : IShapeManipulator
{
	/// <summary>
	/// Splits a non-uniform scale into a uniform part and a leftover stretch. The axis whose factor
	/// is further from 1 drives font size, stroke and spacing. Both axes keep their measured
	/// percentage in ScaleX and ScaleY, divided by the driving factor.
	/// </summary>
	private static void ApplyNonUniformScale(IxtadorText text, float sX, float sY, float scaleXPercent, float scaleYPercent)
	{
		// For example, with sX = 3 and sY = 1.5, |3 - 1| = 2 beats |1.5 - 1| = 0.5. X drives, so
		// the font size triples, ScaleX becomes scaleXPercent / 3 and ScaleY scaleYPercent / 3.
		if (Math.Abs(sX - 1.0f) > Math.Abs(sY - 1.0f))
		{
			// Absolute value, so a mirrored axis (negative factor) never gives a negative font
			// size, stroke width or spacing.
			float num = Math.Abs(sX);
			text.FontSize = (text.FontSize * num);
			// Only Normal weight text has its stroke width scaled; other weights keep their stroke
			// width unchanged.
			if (text.FontWeight == IxtadorFontWeight.Normal)
			{
				text.StrokeWidth *= num;
			}

			text.CharacterSpacing *= num;
			text.LineSpacing *= num;
			text.ScaleX = (scaleXPercent / num);
			text.ScaleY = (scaleYPercent / num);
			// The ratio uses the signed factors, so opposite signs (one axis mirrored) give a
			// negative ratio and also take this branch.
			if (sY / sX < 1E-06f)
			{
				text.ScaleY = (text.ScaleY * -1f);
			}
		}
		else
		{
			// Same absolute-value rule as the X-driven branch, here with sY as the driving factor.
			float num2 = Math.Abs(sY);
			text.FontSize = (text.FontSize * num2);
			if (text.FontWeight == IxtadorFontWeight.Normal)
			{
				text.StrokeWidth *= num2;
			}

			text.CharacterSpacing *= num2;
			text.LineSpacing *= num2;
			text.ScaleX = (scaleXPercent / num2);
			text.ScaleY = (scaleYPercent / num2);
			if (sY / sX < 1E-06f)
			{
				text.ScaleY = (text.ScaleY * -1f);
			}
		}
	}

	public IxtadorManipulatorType ManipulatorType => IxtadorManipulatorType.TextManipulator;

	public IxtadorShape Clone(IxtadorShape shape)
	{
		IxtadorShape ixtadorShape = ShapeFactory.Create(IxtadorShapeType.Text);
		ShapeFactory.Clone(ixtadorShape, shape);
		return ixtadorShape;
	}

	public void Move(IxtadorShape shape, float dx, float dy)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		// Position is copied into a new point, so the move only takes effect through the
		// assignment back to Position.
		IxtadorPoint point = new IxtadorPoint(ixtadorText.Position);

		Points.Move(point, dx, dy);

		ixtadorText.Position = (point);
	}

	public void Rotate(IxtadorShape shape, float angle)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		// The text angle is added before the anchor is rotated. Both must change together or the
		// glyphs would turn away from their anchor.
		ixtadorText.TextAngle = (ixtadorText.TextAngle + angle);
		// Same copy-then-assign pattern as Move: editing the copy alone would leave Position
		// unchanged.
		IxtadorPoint point = new IxtadorPoint(ixtadorText.Position);

		Points.Rotation(point, angle);

		ixtadorText.Position = (point);
	}

	public void Rotate(IxtadorShape shape, float angle, IxtadorPoint refPoint)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		ixtadorText.TextAngle = (ixtadorText.TextAngle + angle);
		IxtadorPoint point = new IxtadorPoint(ixtadorText.Position);

		Points.Rotation(point, angle, refPoint);

		ixtadorText.Position = (point);
	}

	/// <summary>
	/// Rebuilds the text's own placement matrix, then scales the anchor and reference points.
	/// Angle, shear, font size, stroke and spacing are derived from the result.
	/// </summary>
	public void Scale(IxtadorShape shape, float scaleFactor)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		IxtadorPoint ixtadorPoint = new IxtadorPoint(1.0, 0.0);
		IxtadorPoint ixtadorPoint2 = new IxtadorPoint(0.0, -1.0);
		Matrix matrix = new Matrix();
		// Appends run scale, then shear, then rotate, then translate, the same order used by the
		// hit tests and bounds below. Changing the order here alone would put them out of step.
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		ixtadorPoint.Transform(matrix);
		ixtadorPoint2.Transform(matrix);
		Points.Scale(ixtadorPoint, scaleFactor);
		Points.Scale(ixtadorPoint2, scaleFactor);
		IxtadorPoint point = new IxtadorPoint(ixtadorText.Position);

		Points.Scale(point, scaleFactor);

		ixtadorText.Position = (point);
		// The new text angle is the slope from the scaled anchor to the first reference point. The
		// shear comes from how far the second reference point departs from 270 degrees off that
		// angle.
		ixtadorText.TextAngle = (Points.SlopeAngle(point, ixtadorPoint));
		float slopeAngle = Points.SlopeAngle(point, ixtadorPoint2);
		// ConstrainAngle keeps the shear within (-180, 180] degrees; ShearX holds it in radians.
		float z = MathExtensions.ConstrainAngle((float)ixtadorText.TextAngle + 270f - slopeAngle);
		ixtadorText.ShearX = (z * 0.0174532924f);
		// For example, scaleFactor = -2 still doubles font size, stroke and spacing. The sign
		// affects only positions.
		float num = Math.Abs(scaleFactor);
		ixtadorText.FontSize = (ixtadorText.FontSize * num);
		if (ixtadorText.FontWeight == IxtadorFontWeight.Normal)
		{
			ixtadorText.StrokeWidth *= num;
		}
		ixtadorText.CharacterSpacing *= num;
		ixtadorText.LineSpacing *= num;
	}

	public void Scale(IxtadorShape shape, float scaleX, float scaleY)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		IxtadorPoint ixtadorPoint = new IxtadorPoint(1.0, 0.0);
		IxtadorPoint ixtadorPoint2 = new IxtadorPoint(0.0, -1.0);
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		ixtadorPoint.Transform(matrix);
		ixtadorPoint2.Transform(matrix);
		Points.Scale(ixtadorPoint, scaleX, scaleY);
		Points.Scale(ixtadorPoint2, scaleX, scaleY);
		IxtadorPoint point = new IxtadorPoint(ixtadorText.Position);
		Points.Scale(point, scaleX, scaleY);
		ixtadorText.Position = (point);
		// This is an exact float comparison, so only identical factors take the uniform branch
		// below.
		if (scaleX != scaleY)
		{
			// Both percentages come from distances measured after scaling. The second is
			// multiplied by the cosine of the new shear, which the scaled points give, to take out
			// the shear's lean; the old ShearX gives only the sign (pi marks an earlier mirror).
			float num = Points.DistanceToPoint(point, ixtadorPoint) * 100.0f;
			float num2 = Points.DistanceToPoint(point, ixtadorPoint2) * 100.0f * (float)Math.Abs(Math.Cos((Points.SlopeAngle(point, ixtadorPoint) + 270f - Points.SlopeAngle(point, ixtadorPoint2)) * 0.0174532924f)) * Math.Sign(Math.Cos(ixtadorText.ShearX));
			ApplyNonUniformScale(ixtadorText, scaleX, scaleY, num, num2);
		}
		else
		{
			float num3 = Math.Abs(scaleX);
			ixtadorText.FontSize = (ixtadorText.FontSize * num3);
			if (ixtadorText.FontWeight == IxtadorFontWeight.Normal)
			{
				ixtadorText.StrokeWidth *= num3;
			}

			ixtadorText.CharacterSpacing *= num3;
			ixtadorText.LineSpacing *= num3;
		}
		// The angle and shear are recomputed after either branch, so they always reflect the
		// scaled reference points.
		ixtadorText.TextAngle = (Points.SlopeAngle(point, ixtadorPoint));
		float slopeAngle = Points.SlopeAngle(point, ixtadorPoint2);
		float z = MathExtensions.ConstrainAngle((float)ixtadorText.TextAngle + 270f - slopeAngle);
		ixtadorText.ShearX = (z * 0.0174532924f);
	}

	/// <summary>
	/// Same as the two-factor Scale, but points are scaled about refPoint instead of the default
	/// origin used by Points.Scale.
	/// </summary>
	public void Scale(IxtadorShape shape, float scaleX, float scaleY, IxtadorPoint refPoint)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		IxtadorPoint ixtadorPoint = new IxtadorPoint(1.0, 0.0);
		IxtadorPoint ixtadorPoint2 = new IxtadorPoint(0.0, -1.0);
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		ixtadorPoint.Transform(matrix);
		ixtadorPoint2.Transform(matrix);
		Points.Scale(ixtadorPoint, scaleX, scaleY, refPoint);
		Points.Scale(ixtadorPoint2, scaleX, scaleY, refPoint);
		IxtadorPoint point = new IxtadorPoint(ixtadorText.Position);
		Points.Scale(point, scaleX, scaleY, refPoint);
		ixtadorText.Position = (point);
		if (scaleX != scaleY)
		{
			float num = Points.DistanceToPoint(point, ixtadorPoint) * 100.0f;
			float num2 = Points.DistanceToPoint(point, ixtadorPoint2) * 100.0f * (float)Math.Abs(Math.Cos((Points.SlopeAngle(point, ixtadorPoint) + 270f - Points.SlopeAngle(point, ixtadorPoint2)) * 0.0174532924f)) * Math.Sign(Math.Cos(ixtadorText.ShearX));
			ApplyNonUniformScale(ixtadorText, scaleX, scaleY, num, num2);
		}
		else
		{
			float num3 = Math.Abs(scaleX);
			ixtadorText.FontSize = (ixtadorText.FontSize * num3);
			if (ixtadorText.FontWeight == IxtadorFontWeight.Normal)
			{
				ixtadorText.StrokeWidth *= Math.Abs(num3);
			}

			ixtadorText.CharacterSpacing *= Math.Abs(num3);
			ixtadorText.LineSpacing *= Math.Abs(num3);
		}
		ixtadorText.TextAngle = (Points.SlopeAngle(point, ixtadorPoint));
		float slopeAngle = Points.SlopeAngle(point, ixtadorPoint2);
		float z = MathExtensions.ConstrainAngle((float)ixtadorText.TextAngle + 270f - slopeAngle);
		ixtadorText.ShearX = (z * 0.0174532924f);
	}

	/// <summary>
	/// Breaks the affine matrix (a, b, c, d, xShift, yShift) into move, scale and rotate steps,
	/// applied in that order. The scale step runs after the move, so it works on the already
	/// shifted position.
	/// </summary>
	public IxtadorShape Transform(IxtadorShape shape, float a, float b, float c, float d, float xShift, float yShift)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (xShift != 0.0 || yShift != 0.0)
		{
			ixtadorText.Move(xShift, yShift);
		}
		float elementX;
		float elementY;
		// The rotation angle is that of the first column, (a, c). Dividing a and d by its cosine
		// removes the rotation's share of those entries. For example, at angle 0 the cosine is 1,
		// so elementX = a and elementY = d. Where the sine is larger (the cosine is 0 at 90
		// degrees), c and -b are divided by the sine instead.
		double slopeAngle = Points.SlopeAngle(c, a);
		bool bySine = Math.Abs(Math.Sin(slopeAngle)) > Math.Abs(Math.Cos(slopeAngle));
		elementX = (float)(bySine ? (double)c / Math.Sin(slopeAngle) : (double)a / Math.Cos(slopeAngle));
		elementY = (float)(bySine ? (double)(-b) / Math.Sin(slopeAngle) : (double)d / Math.Cos(slopeAngle));
		// An identity scale is skipped, which leaves font size and spacing untouched.
		if (elementX != 1.0 || elementY != 1.0)
		{
			ixtadorText.Scale(elementX, elementY);
		}
		// Rotation comes last and turns the text about the default centre used by Rotate without a
		// reference point.
		if (slopeAngle != 0.0)
		{
			ixtadorText.Rotate((float)(slopeAngle * 180.0 / Math.PI));
		}
		return ixtadorText;
	}

	public bool IsPointOnTheShape(IxtadorShape shape, IxtadorPoint point)
	{
		return true;
	}

	public PointLocation WhereThePointIs(IxtadorShape shape, IxtadorPoint point)
	{
		return PointLocation.None;
	}

	/// <summary>
	/// True as soon as any drawn segment crosses the rectangle's edges. Text lying wholly inside or
	/// outside gives false.
	/// </summary>
	public bool CrossesRectangle(IxtadorShape shape, IxtadorRectangle rect)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		// DrawPoints returns segment end points as consecutive pairs (start, end). pathPoints
		// comes back separately through the out parameter.
		PointF[] array = ShapePoints.DrawPoints(ixtadorText.Path, matrix, out pathPoints, ixtadorText);
		// The GDI+ Matrix holds an unmanaged handle, so it is disposed once the points are
		// produced.
		matrix.Dispose();
		// Steps by two over the start/end pairs, which requires the array length to be even.
		for (int i = 0; i < array.Length; i += 2)
		{
			PointF q = array[i];
			PointF p = array[i + 1];
			if (GeoAlgorithm.DoLinesIntersection(q.X, q.Y, p.X, p.Y, rect))
			{
				return true;
			}
		}
		return false;
	}

	public bool InsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		PointF[] array = ShapePoints.DrawPoints(ixtadorText.Path, matrix, out pathPoints, ixtadorText);
		matrix.Dispose();
		// Text with no drawn geometry is never reported as inside.
		if (array.Length == 0 && pathPoints.Length == 0)
		{
			return false;
		}
		// Every segment and every path point must pass; the first failure returns false.
		for (int i = 0; i < array.Length; i += 2)
		{
			PointF q = array[i];
			PointF p = array[i + 1];
			if (!GeoAlgorithm.IsIntersection(q.X, q.Y, p.X, p.Y, rect))
			{
				return false;
			}
		}
		for (int j = 0; j < pathPoints.Length; j++)
		{
			if (!GeoAlgorithm.IsPointInRectangle(rect, pathPoints[j].X, pathPoints[j].Y))
			{
				return false;
			}
		}
		return true;
	}

	public bool CrossesOrInsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		PointF[] array = ShapePoints.DrawPoints(ixtadorText.Path, matrix, out pathPoints, ixtadorText);
		matrix.Dispose();
		for (int i = 0; i < array.Length; i += 2)
		{
			PointF q = array[i];
			PointF p = array[i + 1];
			// A segment counts if it either crosses the rectangle's edges or meets the
			// IsIntersection test.
			if (!(GeoAlgorithm.DoLinesIntersection(q.X, q.Y, p.X, p.Y, rect) ? true : GeoAlgorithm.IsIntersection(q.X, q.Y, p.X, p.Y, rect)))
			{
				continue;
			}
			return true;
		}
		// Isolated path points can still select the text when no segment does.
		for (int j = 0; j < pathPoints.Length; j++)
		{
			if (GeoAlgorithm.IsPointInRectangle(rect, pathPoints[j].X, pathPoints[j].Y))
			{
				return true;
			}
		}
		return false;
	}

	public float ShortestDistanceFromPoint(IxtadorShape shape, IxtadorPoint point)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		// Holds a squared distance, starting from a large sentinel. -1 is returned only when there
		// is no geometry at all.
		float num = 1E+09f;
		float num2 = -1f;
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		PointF[] array = ShapePoints.DrawPoints(ixtadorText.Path, matrix, out pathPoints, ixtadorText);
		matrix.Dispose();
		if (array.Length == 0 && pathPoints.Length == 0)
		{
			return num2;
		}
		// Squared distances are compared throughout, with a single square root at the end.
		for (int i = 0; i < array.Length; i += 2)
		{
			float num3 = (array[i].X);
			float num4 = (array[i].Y);
			float num5 = array[i + 1].X - num3;
			float num6 = array[i + 1].Y - num4;
			float num7 = (float)point.X - num3;
			float num8 = (float)point.Y - num4;
			float num9 = num5 * num7 + num6 * num8;
			// num9 is the dot product of the segment with the vector to the point. A value of zero
			// or less means the foot falls before the start, and the segment is skipped.
			if (!(num9 <= 0f))
			{
				float num10 = num5 * num5 + num6 * num6;
				// num10 <= num9 means the foot falls past the end, so only segments whose interior
				// holds the foot count. For example, segment (0,0)-(10,0) and point (4,3) give
				// num9 = 40, num10 = 100, t = 0.4 and foot (4,0). The squared distance is 9, so
				// the result is 3.
				if (!(num10 <= num9))
				{
					float num11 = num9 / num10;
					float num12 = (num11 * num5 + num3 - (float)point.X) * (num11 * num5 + num3 - (float)point.X) + (num11 * num6 + num4 - (float)point.Y) * (num11 * num6 + num4 - (float)point.Y);
					if (num > num12)
					{
						num = num12;
					}
				}
			}
		}
		// Path points cover the cases the segment pass skips, where the nearest spot is an end
		// point.
		for (int j = 0; j < pathPoints.Length; j++)
		{
			float num13 = ((float)point.X - pathPoints[j].X) * ((float)point.X - pathPoints[j].X) + ((float)point.Y - pathPoints[j].Y) * ((float)point.Y - pathPoints[j].Y);
			if (num > num13)
			{
				num = num13;
			}
		}
		// If geometry exists but no segment or point beat the sentinel, the result is the square
		// root of 1E+09, about 31623, not -1.
		return (float)Math.Sqrt(num);
	}

	public IxtadorPoint ClosestPointTo(IxtadorShape shape, IxtadorPoint point)
	{
		return null;
	}

	/// <summary>
	/// Bounds are computed from the four corners of the LowerLeft/UpperRight box after applying the
	/// text's placement matrix. With rotation or shear, any corner can be the extreme.
	/// </summary>
	public bool BoundaryMinimumX(IxtadorShape shape, ref float minimumX)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		// Without both corners there is no box. The method returns false and leaves minimumX as it
		// was.
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		// Corner order is lower-left, lower-right, upper-right, upper-left. Only the min/max over
		// all four matters, so the order does not affect the result.
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		// The corners are copied before Transform so the stored LowerLeft and UpperRight are never
		// moved.
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		// The sentinel is replaced by the first corner, since four corners always exist here.
		float num = 1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num > (float)ixtadorPoint.X)
			{
				num = (float)ixtadorPoint.X;
			}
		}
		minimumX = num;
		return true;
	}

	public bool BoundaryMinimumY(IxtadorShape shape, ref float minimumY)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = 1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num > (float)ixtadorPoint.Y)
			{
				num = (float)ixtadorPoint.Y;
			}
		}
		minimumY = num;
		return true;
	}

	public bool BoundaryMaximumX(IxtadorShape shape, ref float maximumX)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = -1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num < (float)ixtadorPoint.X)
			{
				num = (float)ixtadorPoint.X;
			}
		}
		maximumX = num;
		return true;
	}

	public bool BoundaryMaximumY(IxtadorShape shape, ref float maximumY)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = -1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num < (float)ixtadorPoint.Y)
			{
				num = (float)ixtadorPoint.Y;
			}
		}
		maximumY = num;
		return true;
	}

	/// <summary>
	/// Combines the minimum X and minimum Y of the transformed corners. These can come from
	/// different corners, so the result need not lie on the text.
	/// </summary>
	public bool BoundaryLowerLeftCorner(IxtadorShape shape, IxtadorPoint lowerLeftCorner)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = 1E+09f;
		float num2 = 1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num > (float)ixtadorPoint.X)
			{
				num = (float)ixtadorPoint.X;
			}
			if (num2 > (float)ixtadorPoint.Y)
			{
				num2 = (float)ixtadorPoint.Y;
			}
		}
		lowerLeftCorner.X = (num);
		lowerLeftCorner.Y = (num2);
		return true;
	}

	/// <summary>
	/// Combines the maximum X and maximum Y, which can come from different corners, so the result
	/// need not lie on the text.
	/// </summary>
	public bool BoundaryUpperRightCorner(IxtadorShape shape, IxtadorPoint upperRightCorner)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = -1E+09f;
		float num2 = -1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num < (float)ixtadorPoint.X)
			{
				num = (float)ixtadorPoint.X;
			}
			if (num2 < (float)ixtadorPoint.Y)
			{
				num2 = (float)ixtadorPoint.Y;
			}
		}
		upperRightCorner.X = (num);
		upperRightCorner.Y = (num2);
		return true;
	}

	/// <summary>
	/// Writes both corners of the axis-aligned box in place into shapeBoundary. It returns false,
	/// with shapeBoundary untouched, when either stored corner is null.
	/// </summary>
	public bool Boundary(IxtadorShape shape, IxtadorRectangle shapeBoundary)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = 1E+09f;
		float num2 = 1E+09f;
		float num3 = -1E+09f;
		float num4 = -1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num > (float)ixtadorPoint.X)
			{
				num = (float)ixtadorPoint.X;
			}
			if (num2 > (float)ixtadorPoint.Y)
			{
				num2 = (float)ixtadorPoint.Y;
			}
			if (num3 < (float)ixtadorPoint.X)
			{
				num3 = (float)ixtadorPoint.X;
			}
			if (num4 < (float)ixtadorPoint.Y)
			{
				num4 = (float)ixtadorPoint.Y;
			}
		}
		shapeBoundary.SouthWestCorner.X = (num);
		shapeBoundary.SouthWestCorner.Y = (num2);
		shapeBoundary.NorthEastCorner.X = (num3);
		shapeBoundary.NorthEastCorner.Y = (num4);
		return true;
	}

	public bool BoundaryWidth(IxtadorShape shape, ref float width)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] array = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = 1E+09f;
		float num2 = -1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num > (float)ixtadorPoint.X)
			{
				num = (float)ixtadorPoint.X;
			}
			if (num2 < (float)ixtadorPoint.X)
			{
				num2 = (float)ixtadorPoint.X;
			}
		}
		// Axis-aligned width of the transformed box. For example, corners with X values 2, 8, 5
		// and -1 give 8 - (-1) = 9.
		width = num2 - num;
		return true;
	}

	public bool BoundaryHeight(IxtadorShape shape, ref float height)
	{
		IxtadorText ixtadorText = (IxtadorText)shape;
		IxtadorPoint[] array = new IxtadorPoint[4];
		if (ixtadorText.LowerLeft == null)
		{
			return false;
		}
		if (ixtadorText.UpperRight == null)
		{
			return false;
		}
		Matrix matrix = new Matrix();
		matrix.Scale((float)ixtadorText.ScaleX / 100.0f, (float)ixtadorText.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(ixtadorText.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)ixtadorText.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)ixtadorText.Position.x, (float)ixtadorText.Position.y, MatrixOrder.Append);
		array[0] = Points.Clone(new IxtadorPoint(ixtadorText.LowerLeft));
		array[1] = new IxtadorPoint(ixtadorText.UpperRight.x, ixtadorText.LowerLeft.y);
		array[2] = Points.Clone(new IxtadorPoint(ixtadorText.UpperRight));
		array[3] = new IxtadorPoint(ixtadorText.LowerLeft.x, ixtadorText.UpperRight.y);
		matrix.Transform(array);
		matrix.Dispose();
		float num = 1E+09f;
		float num2 = -1E+09f;
		IxtadorPoint[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			IxtadorPoint ixtadorPoint = array2[i];
			if (num > (float)ixtadorPoint.Y)
			{
				num = (float)ixtadorPoint.Y;
			}
			if (num2 < (float)ixtadorPoint.Y)
			{
				num2 = (float)ixtadorPoint.Y;
			}
		}
		// Axis-aligned height, computed the same way from the Y values, so it is never negative.
		height = num2 - num;
		return true;
	}
}
