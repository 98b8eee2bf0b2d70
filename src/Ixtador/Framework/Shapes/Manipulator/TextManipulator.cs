/*
 * Moves, rotates, scales and transforms text shapes, and answers hit tests, distance and
 * bounding-box queries for them. A text's placement is held as ScaleX and ScaleY percentages, a
 * ShearX angle in radians, a TextAngle in degrees and a Position. Most methods rebuild one matrix
 * from those values. The scale methods push two unit axis ends through that matrix, scale them
 * together with the position, and read the new angle, shear and stretch back from where the ends
 * land. Hit tests and distance work on what ShapePoints.DrawPoints draws from the text path; the
 * boundary methods transform the corners of the LowerLeft and UpperRight box and take their
 * extremes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Ixtador.Framework.Primitives;
using Ixtador.Framework.Shapes.Definitions;

using Ixtador.Framework.Mathematics;
using Ixtador.Framework.IxtadorMath;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Shapes.Manipulator;

/// <summary>
/// Every method casts the shape to IxtadorText, so passing any other shape type throws
/// InvalidCastException.
/// </summary>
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
			// Math.Abs keeps a mirrored axis from making the font size or spacing negative; the
			// sign of a mirror is carried only by ScaleY, through the flip below.
			float drivingFactor = Math.Abs(sX);
			text.FontSize = text.FontSize * drivingFactor;
			if (text.FontWeight == IxtadorFontWeight.Normal)
			{
				text.StrokeWidth *= drivingFactor;
			}

			text.CharacterSpacing *= drivingFactor;
			text.LineSpacing *= drivingFactor;
			text.ScaleX = scaleXPercent / drivingFactor;
			text.ScaleY = scaleYPercent / drivingFactor;
			// A negative ratio means exactly one factor is negative, so the text is mirrored, and
			// negating ScaleY records that. For example, sX = 2 and sY = -1 give -0.5, and ScaleY
			// changes sign.
			if (sY / sX < 1E-06f)
			{
				text.ScaleY = text.ScaleY * -1f;
			}
		}
		else
		{
			// Reached when Y's factor is at least as far from 1 as X's, ties included. For
			// example, sX = 0.5 and sY = 1.5 are both 0.5 away from 1, so Y drives.
			float drivingFactor = Math.Abs(sY);
			text.FontSize = text.FontSize * drivingFactor;
			if (text.FontWeight == IxtadorFontWeight.Normal)
			{
				text.StrokeWidth *= drivingFactor;
			}

			text.CharacterSpacing *= drivingFactor;
			text.LineSpacing *= drivingFactor;
			text.ScaleX = scaleXPercent / drivingFactor;
			text.ScaleY = scaleYPercent / drivingFactor;
			if (sY / sX < 1E-06f)
			{
				text.ScaleY = text.ScaleY * -1f;
			}
		}
	}

	public IxtadorManipulatorType ManipulatorType => IxtadorManipulatorType.TextManipulator;

	public IxtadorShape Clone(IxtadorShape shape)
	{
		// The factory makes an empty text shape, and ShapeFactory.Clone then copies the source's
		// state into it; the new shape is the first argument and the source is the second.
		IxtadorShape copy = ShapeFactory.Create(IxtadorShapeType.Text);
		ShapeFactory.Clone(copy, shape);
		return copy;
	}

	public void Move(IxtadorShape shape, float dx, float dy)
	{
		// Only Position changes; angle, shear and sizes stay as they are.
		IxtadorText text = (IxtadorText)shape;
		IxtadorPoint point = new IxtadorPoint(text.Position);

		Points.Move(point, dx, dy);

		text.Position = point;
	}

	public void Rotate(IxtadorShape shape, float angle)
	{
		IxtadorText text = (IxtadorText)shape;
		// TextAngle is what the matrix builds pass to Rotate, which takes degrees.
		text.TextAngle = text.TextAngle + angle;
		IxtadorPoint point = new IxtadorPoint(text.Position);

		// The position turns by the same angle as the text, so the text turns as a whole rather
		// than spinning in place.
		Points.Rotation(point, angle);

		text.Position = point;
	}

	public void Rotate(IxtadorShape shape, float angle, IxtadorPoint refPoint)
	{
		IxtadorText text = (IxtadorText)shape;
		text.TextAngle = text.TextAngle + angle;
		IxtadorPoint point = new IxtadorPoint(text.Position);

		// Same as the overload above, but the position turns about refPoint.
		Points.Rotation(point, angle, refPoint);

		text.Position = point;
	}

	public void Scale(IxtadorShape shape, float scaleFactor)
	{
		IxtadorText text = (IxtadorText)shape;
		// These are the ends of the local x and y axes at unit distance from the origin. Once the
		// matrix maps them, their distance and direction from Position give the text's current
		// stretch, angle and shear.
		IxtadorPoint xAxisEnd = new IxtadorPoint(1.0, 0.0);
		IxtadorPoint yAxisEnd = new IxtadorPoint(0.0, -1.0);
		// The calls use append order, so a point is first scaled by the percentages (100 means
		// unchanged), then sheared along x by tan(ShearX), then rotated by TextAngle degrees, and
		// last moved to Position. Every method here builds the matrix the same way.
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		xAxisEnd.Transform(matrix);
		yAxisEnd.Transform(matrix);
		// The axis ends are scaled with the same factor as the position, so the offsets from the
		// position to each end are what the new angle and shear are read from.
		Points.Scale(xAxisEnd, scaleFactor);
		Points.Scale(yAxisEnd, scaleFactor);
		IxtadorPoint point = new IxtadorPoint(text.Position);

		Points.Scale(point, scaleFactor);

		text.Position = point;
		// ScaleX and ScaleY are left alone by a uniform scale; only the angle and shear are
		// re-read, and a negative factor changes them.
		text.TextAngle = Points.SlopeAngle(point, xAxisEnd);
		float yAxisAngle = Points.SlopeAngle(point, yAxisEnd);
		// ConstrainAngle keeps the shear within (-180, 180] degrees; ShearX holds it in radians.
		float shear = MathExtensions.ConstrainAngle(text.TextAngle + 270f - yAxisAngle);
		// Converts degrees to radians: 0.0174532924 is pi / 180.
		text.ShearX = shear * 0.0174532924f;
		// The absolute value lets a negative factor turn the geometry without making sizes
		// negative. Stroke width grows only for normal weight; other weights keep theirs.
		float factor = Math.Abs(scaleFactor);
		text.FontSize = text.FontSize * factor;
		if (text.FontWeight == IxtadorFontWeight.Normal)
		{
			text.StrokeWidth *= factor;
		}
		text.CharacterSpacing *= factor;
		text.LineSpacing *= factor;
	}

	public void Scale(IxtadorShape shape, float scaleX, float scaleY)
	{
		IxtadorText text = (IxtadorText)shape;
		IxtadorPoint xAxisEnd = new IxtadorPoint(1.0, 0.0);
		IxtadorPoint yAxisEnd = new IxtadorPoint(0.0, -1.0);
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		xAxisEnd.Transform(matrix);
		yAxisEnd.Transform(matrix);
		// Unlike the uniform case, the two axes can change length by different amounts, so ScaleX
		// and ScaleY are measured again below.
		Points.Scale(xAxisEnd, scaleX, scaleY);
		Points.Scale(yAxisEnd, scaleX, scaleY);
		IxtadorPoint point = new IxtadorPoint(text.Position);
		Points.Scale(point, scaleX, scaleY);
		text.Position = point;
		// This is an exact float comparison: equal factors take the uniform path and leave ScaleX
		// and ScaleY unchanged.
		if (scaleX != scaleY)
		{
			// Both percentages come from distances measured after scaling. The second is
			// multiplied by the cosine of the new shear, which the scaled points give, to take out
			// the shear's lean; the old ShearX gives only the sign (pi marks an earlier mirror).
			float scaleXPercent = Points.DistanceToPoint(point, xAxisEnd) * 100.0f;
			float scaleYPercent = Points.DistanceToPoint(point, yAxisEnd) * 100.0f * (float)Math.Abs(Math.Cos((Points.SlopeAngle(point, xAxisEnd) + 270f - Points.SlopeAngle(point, yAxisEnd)) * 0.0174532924f)) * Math.Sign(Math.Cos(text.ShearX));
			// The raw factors only choose the driving axis and decide the mirror flip; the stored
			// percentages come from the measured distances.
			ApplyNonUniformScale(text, scaleX, scaleY, scaleXPercent, scaleYPercent);
		}
		else
		{
			// This is the same as the uniform overload, so -1 on both axes leaves every size
			// unchanged.
			float factor = Math.Abs(scaleX);
			text.FontSize = text.FontSize * factor;
			if (text.FontWeight == IxtadorFontWeight.Normal)
			{
				text.StrokeWidth *= factor;
			}

			text.CharacterSpacing *= factor;
			text.LineSpacing *= factor;
		}
		// The angle and shear are set last on both paths, from the scaled axis ends.
		text.TextAngle = Points.SlopeAngle(point, xAxisEnd);
		float yAxisAngle = Points.SlopeAngle(point, yAxisEnd);
		float shear = MathExtensions.ConstrainAngle(text.TextAngle + 270f - yAxisAngle);
		text.ShearX = shear * 0.0174532924f;
	}

	/// <summary>
	/// Follows the same steps as the two-factor overload, except that every point is scaled about
	/// refPoint.
	/// </summary>
	public void Scale(IxtadorShape shape, float scaleX, float scaleY, IxtadorPoint refPoint)
	{
		IxtadorText text = (IxtadorText)shape;
		IxtadorPoint xAxisEnd = new IxtadorPoint(1.0, 0.0);
		IxtadorPoint yAxisEnd = new IxtadorPoint(0.0, -1.0);
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		xAxisEnd.Transform(matrix);
		yAxisEnd.Transform(matrix);
		Points.Scale(xAxisEnd, scaleX, scaleY, refPoint);
		Points.Scale(yAxisEnd, scaleX, scaleY, refPoint);
		IxtadorPoint point = new IxtadorPoint(text.Position);
		Points.Scale(point, scaleX, scaleY, refPoint);
		text.Position = point;
		if (scaleX != scaleY)
		{
			float scaleXPercent = Points.DistanceToPoint(point, xAxisEnd) * 100.0f;
			// The same measurement as in the two-factor overload, taken from points scaled about
			// refPoint.
			float scaleYPercent = Points.DistanceToPoint(point, yAxisEnd) * 100.0f * (float)Math.Abs(Math.Cos((Points.SlopeAngle(point, xAxisEnd) + 270f - Points.SlopeAngle(point, yAxisEnd)) * 0.0174532924f)) * Math.Sign(Math.Cos(text.ShearX));
			ApplyNonUniformScale(text, scaleX, scaleY, scaleXPercent, scaleYPercent);
		}
		else
		{
			float factor = Math.Abs(scaleX);
			text.FontSize = text.FontSize * factor;
			if (text.FontWeight == IxtadorFontWeight.Normal)
			{
				text.StrokeWidth *= Math.Abs(factor);
			}

			text.CharacterSpacing *= Math.Abs(factor);
			text.LineSpacing *= Math.Abs(factor);
		}
		text.TextAngle = Points.SlopeAngle(point, xAxisEnd);
		float yAxisAngle = Points.SlopeAngle(point, yAxisEnd);
		float shear = MathExtensions.ConstrainAngle(text.TextAngle + 270f - yAxisAngle);
		text.ShearX = shear * 0.0174532924f;
	}

	public IxtadorShape Transform(IxtadorShape shape, float a, float b, float c, float d, float xShift, float yShift)
	{
		IxtadorText text = (IxtadorText)shape;
		// The shift is applied first through the shape's own Move, before the scale and rotation
		// are taken from a, b, c and d.
		if (xShift != 0.0 || yShift != 0.0)
		{
			text.Move(xShift, yShift);
		}
		float scaleX;
		float scaleY;
		// The rotation angle is that of the first column, (a, c). Dividing a and d by its cosine
		// removes the rotation's share of those entries. For example, at angle 0 the cosine is 1,
		// so scaleX = a and scaleY = d. Where the sine is larger (the cosine is 0 at 90
		// degrees), c and -b are divided by the sine instead.
		double slopeAngle = Points.SlopeAngle(c, a);
		bool bySine = Math.Abs(Math.Sin(slopeAngle)) > Math.Abs(Math.Cos(slopeAngle));
		scaleX = (float)(bySine ? (double)c / Math.Sin(slopeAngle) : (double)a / Math.Cos(slopeAngle));
		scaleY = (float)(bySine ? (double)(-b) / Math.Sin(slopeAngle) : (double)d / Math.Cos(slopeAngle));
		// Identity parts make no call: a scale of exactly 1 on both axes and an angle of exactly 0
		// are skipped.
		if (scaleX != 1.0 || scaleY != 1.0)
		{
			text.Scale(scaleX, scaleY);
		}
		if (slopeAngle != 0.0)
		{
			// slopeAngle is in radians, as the Sin and Cos calls above treat it, and is converted
			// to degrees here. For example, pi / 2 becomes 90.
			text.Rotate((float)(slopeAngle * 180.0 / Math.PI));
		}
		// Returns the same instance that was passed in, changed in place.
		return text;
	}

	public bool IsPointOnTheShape(IxtadorShape shape, IxtadorPoint point)
	{
		return true;
	}

	public PointLocation WhereThePointIs(IxtadorShape shape, IxtadorPoint point)
	{
		return PointLocation.None;
	}

	public bool CrossesRectangle(IxtadorShape shape, IxtadorRectangle rect)
	{
		IxtadorText text = (IxtadorText)shape;
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		// The loops below take segments as consecutive start and end pairs, which is why they step
		// by two. Separate points come back through pathPoints.
		PointF[] segments = ShapePoints.DrawPoints(text.Path, matrix, out pathPoints, text);
		// Disposed as soon as the points exist, because Matrix holds a GDI+ handle.
		matrix.Dispose();
		// The first segment that crosses the rectangle ends the search with true.
		for (int i = 0; i < segments.Length; i += 2)
		{
			PointF start = segments[i];
			PointF end = segments[i + 1];
			if (GeoAlgorithm.DoLinesIntersection(start.X, start.Y, end.X, end.Y, rect))
			{
				return true;
			}
		}
		return false;
	}

	public bool InsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
	{
		IxtadorText text = (IxtadorText)shape;
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		PointF[] segments = ShapePoints.DrawPoints(text.Path, matrix, out pathPoints, text);
		matrix.Dispose();
		// When nothing is drawn, the text counts as not inside.
		if (segments.Length == 0 && pathPoints.Length == 0)
		{
			return false;
		}
		// Every segment must pass IsIntersection and every path point must lie in the rectangle;
		// one failure returns false.
		for (int i = 0; i < segments.Length; i += 2)
		{
			PointF start = segments[i];
			PointF end = segments[i + 1];
			if (!GeoAlgorithm.IsIntersection(start.X, start.Y, end.X, end.Y, rect))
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
		IxtadorText text = (IxtadorText)shape;
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		PointF[] segments = ShapePoints.DrawPoints(text.Path, matrix, out pathPoints, text);
		matrix.Dispose();
		for (int i = 0; i < segments.Length; i += 2)
		{
			PointF start = segments[i];
			PointF end = segments[i + 1];
			// A segment counts if it crosses an edge or passes IsIntersection. One such segment,
			// or one path point inside the rectangle, is enough to return true.
			if (!(GeoAlgorithm.DoLinesIntersection(start.X, start.Y, end.X, end.Y, rect) ? true : GeoAlgorithm.IsIntersection(start.X, start.Y, end.X, end.Y, rect)))
			{
				continue;
			}
			return true;
		}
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
		IxtadorText text = (IxtadorText)shape;
		// Squared distances are compared throughout, and the root is taken once at the end; 1E+09
		// is the starting minimum.
		float minDistanceSquared = 1E+09f;
		// -1 tells the caller that the path produced neither segments nor points.
		float noGeometry = -1f;
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		PointF[] pathPoints;
		PointF[] segments = ShapePoints.DrawPoints(text.Path, matrix, out pathPoints, text);
		matrix.Dispose();
		if (segments.Length == 0 && pathPoints.Length == 0)
		{
			return noGeometry;
		}
		for (int i = 0; i < segments.Length; i += 2)
		{
			float startX = segments[i].X;
			float startY = segments[i].Y;
			float segmentX = segments[i + 1].X - startX;
			float segmentY = segments[i + 1].Y - startY;
			float toPointX = point.X - startX;
			float toPointY = point.Y - startY;
			float dot = segmentX * toPointX + segmentY * toPointY;
			// dot is the dot product of the segment with the vector to the point. A value of zero
			// or less means the foot falls before the start, and the segment is skipped.
			if (!(dot <= 0f))
			{
				float lengthSquared = segmentX * segmentX + segmentY * segmentY;
				// lengthSquared <= dot means the foot falls past the end, so only segments whose interior
				// holds the foot count. For example, segment (0,0)-(10,0) and point (4,3) give
				// dot = 40, lengthSquared = 100, t = 0.4 and foot (4,0). The squared distance is 9, so
				// the result is 3.
				if (!(lengthSquared <= dot))
				{
					float t = dot / lengthSquared;
					float distanceSquared = (t * segmentX + startX - point.X) * (t * segmentX + startX - point.X) + (t * segmentY + startY - point.Y) * (t * segmentY + startY - point.Y);
					if (minDistanceSquared > distanceSquared)
					{
						minDistanceSquared = distanceSquared;
					}
				}
			}
		}
		for (int j = 0; j < pathPoints.Length; j++)
		{
			// Each path point competes by its straight-line squared distance to the point.
			float distanceSquared = (point.X - pathPoints[j].X) * (point.X - pathPoints[j].X) + (point.Y - pathPoints[j].Y) * (point.Y - pathPoints[j].Y);
			if (minDistanceSquared > distanceSquared)
			{
				minDistanceSquared = distanceSquared;
			}
		}
		// If no segment interior holds the foot and there are no path points, the minimum keeps
		// its start value and the result is sqrt(1E+09), about 31623.
		return (float)Math.Sqrt(minDistanceSquared);
	}

	public IxtadorPoint ClosestPointTo(IxtadorShape shape, IxtadorPoint point)
	{
		return null;
	}

	public bool BoundaryMinimumX(IxtadorShape shape, ref float minimumX)
	{
		IxtadorText text = (IxtadorText)shape;
		// Without both corners of the local box there is no boundary; the method returns false and
		// leaves minimumX unchanged.
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		// Builds the box corners in the text's own space: lower-left, lower-right, upper-right,
		// upper-left. All four are needed, because rotation and shear can send any corner to an
		// extreme.
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		// For example, a box (0,0)-(10,2) at 100% scale, with no shear, 90 degrees and Position
		// (0,0), maps to (0,0), (0,10), (-2,10) and (-2,0), so the minimum X is -2.
		matrix.Transform(corners);
		matrix.Dispose();
		// 1E+09 is a start value that any real corner replaces.
		float minX = 1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (minX > corner.X)
			{
				minX = corner.X;
			}
		}
		minimumX = minX;
		return true;
	}

	public bool BoundaryMinimumY(IxtadorShape shape, ref float minimumY)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		// With the 90-degree box above, the minimum Y is 0.
		float minY = 1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (minY > corner.Y)
			{
				minY = corner.Y;
			}
		}
		minimumY = minY;
		return true;
	}

	public bool BoundaryMaximumX(IxtadorShape shape, ref float maximumX)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		// -1E+09 is a start value that any real corner replaces; the 90-degree box gives a maximum
		// X of 0.
		float maxX = -1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (maxX < corner.X)
			{
				maxX = corner.X;
			}
		}
		maximumX = maxX;
		return true;
	}

	public bool BoundaryMaximumY(IxtadorShape shape, ref float maximumY)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		// With the 90-degree box above, the maximum Y is 10.
		float maxY = -1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (maxY < corner.Y)
			{
				maxY = corner.Y;
			}
		}
		maximumY = maxY;
		return true;
	}

	public bool BoundaryLowerLeftCorner(IxtadorShape shape, IxtadorPoint lowerLeftCorner)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		float minX = 1E+09f;
		float minY = 1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (minX > corner.X)
			{
				minX = corner.X;
			}
			if (minY > corner.Y)
			{
				minY = corner.Y;
			}
		}
		// The point passed in is filled in place, and its X and Y may come from different corners;
		// the 90-degree box gives (-2, 0).
		lowerLeftCorner.X = minX;
		lowerLeftCorner.Y = minY;
		return true;
	}

	public bool BoundaryUpperRightCorner(IxtadorShape shape, IxtadorPoint upperRightCorner)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		float maxX = -1E+09f;
		float maxY = -1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (maxX < corner.X)
			{
				maxX = corner.X;
			}
			if (maxY < corner.Y)
			{
				maxY = corner.Y;
			}
		}
		// The point passed in is filled in place; the 90-degree box gives (0, 10).
		upperRightCorner.X = maxX;
		upperRightCorner.Y = maxY;
		return true;
	}

	public bool Boundary(IxtadorShape shape, IxtadorRectangle shapeBoundary)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		float minX = 1E+09f;
		float minY = 1E+09f;
		float maxX = -1E+09f;
		float maxY = -1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (minX > corner.X)
			{
				minX = corner.X;
			}
			if (minY > corner.Y)
			{
				minY = corner.Y;
			}
			if (maxX < corner.X)
			{
				maxX = corner.X;
			}
			if (maxY < corner.Y)
			{
				maxY = corner.Y;
			}
		}
		// The result goes into the corners of the rectangle passed in, which is changed in place,
		// giving the axis-aligned box around the turned and sheared text.
		shapeBoundary.SouthWestCorner.X = minX;
		shapeBoundary.SouthWestCorner.Y = minY;
		shapeBoundary.NorthEastCorner.X = maxX;
		shapeBoundary.NorthEastCorner.Y = maxY;
		return true;
	}

	public bool BoundaryWidth(IxtadorShape shape, ref float width)
	{
		IxtadorText text = (IxtadorText)shape;
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		IxtadorPoint[] corners = new IxtadorPoint[4];
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		float minX = 1E+09f;
		float maxX = -1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (minX > corner.X)
			{
				minX = corner.X;
			}
			if (maxX < corner.X)
			{
				maxX = corner.X;
			}
		}
		// With the 90-degree box above, X runs from -2 to 0, so the width is 2.
		width = maxX - minX;
		return true;
	}

	public bool BoundaryHeight(IxtadorShape shape, ref float height)
	{
		IxtadorText text = (IxtadorText)shape;
		// The array is created before the null checks here, but it is only filled once both
		// corners exist.
		IxtadorPoint[] corners = new IxtadorPoint[4];
		if (text.LowerLeft == null)
		{
			return false;
		}
		if (text.UpperRight == null)
		{
			return false;
		}
		Matrix matrix = new Matrix();
		matrix.Scale((float)text.ScaleX / 100.0f, (float)text.ScaleY / 100.0f, MatrixOrder.Append);
		matrix.Shear((float)Math.Tan(text.ShearX), 0f, MatrixOrder.Append);
		matrix.Rotate((float)text.TextAngle, MatrixOrder.Append);
		matrix.Translate((float)text.Position.x, (float)text.Position.y, MatrixOrder.Append);
		corners[0] = Points.Clone(new IxtadorPoint(text.LowerLeft));
		corners[1] = new IxtadorPoint(text.UpperRight.x, text.LowerLeft.y);
		corners[2] = Points.Clone(new IxtadorPoint(text.UpperRight));
		corners[3] = new IxtadorPoint(text.LowerLeft.x, text.UpperRight.y);
		matrix.Transform(corners);
		matrix.Dispose();
		float minY = 1E+09f;
		float maxY = -1E+09f;
		for (int i = 0; i < corners.Length; i++)
		{
			IxtadorPoint corner = corners[i];
			if (minY > corner.Y)
			{
				minY = corner.Y;
			}
			if (maxY < corner.Y)
			{
				maxY = corner.Y;
			}
		}
		// With the 90-degree box above, Y runs from 0 to 10, so the height is 10.
		height = maxY - minY;
		return true;
	}
}
