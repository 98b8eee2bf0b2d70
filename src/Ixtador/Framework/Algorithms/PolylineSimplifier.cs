using System;
using System.Collections.Generic;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// A polyline simplifier stoler of a class.
	/// </summary>
	public sealed class PolylineSimplifier {
		private PolylineSimplifier() {
		}

		/// <summary>
		/// Performs a convert on a list of <see cref="IxtadorPoint"/> instances contained within
		/// a <see cref="IxtadorPolyline"/> instance.
		/// </summary>
		/// <param name="polyline">Specifies a <see cref="IxtadorPolyline"/> to operate on.</param>
		/// <param name="simplifyTolerance">Specifies the degree of simplicity (or complexity) to apply, with one extreme
		/// specifying no simplification and the other simplifying all points.</param>
		public static void SimplifyPolyline(IxtadorPolyline polyline, Single simplifyTolerance) {
			SimplifyVertices(polyline.Points, simplifyTolerance);
		}

		/// <summary>
		/// Performs a convert on a list of <see cref="IxtadorPoint"/> instances contained within
		/// a <see cref="List(Of IxtadorPoint)"/> instance.
		/// </summary>
		/// <remarks>This implementation uses the Douglas-Peucker Line Simplification Algorithm</remarks>
		/// <param name="vertices">Specifies a list of <see cref="IxtadorPoint"/> instances to operate on.</param>
		/// <param name="simplifyTolerance">Specifies the degree of simplicity (or complexity) to apply, with one extreme
		/// specifying no simplification and the other simplifying all points.</param>
		public static void SimplifyPolyline(IList<IxtadorPoint> vertices, Single simplifyTolerance) {
			SimplifyVertices(vertices, simplifyTolerance);
		}

		/// <summary>
		/// Fewer than three points are left unchanged. Trailing points equal to the first are
		/// dropped from the range being reduced, but the original last index stays in the kept set.
		/// So for P0..P4 with P4 equal to P0, the range is 0..3 and P4 is still kept.
		/// </summary>
		private static void SimplifyVertices(IList<IxtadorPoint> vertices, Single simplifyTolerance) {
			if (vertices is null || vertices.Count < 3)
				return;

			int firstIndex = 0;
			int lastIndex = vertices.Count - 1;
			List<Int32> keptIndices = new List<Int32>();

			keptIndices.Add(firstIndex);
			keptIndices.Add(lastIndex);

			while (lastIndex >= 1 && vertices[firstIndex].Equals(vertices[lastIndex])) {
				lastIndex = lastIndex - 1;
			}

			if (!keptIndices.Contains(lastIndex)) {
				keptIndices.Add(lastIndex);
			}

			ReduceLine(vertices, firstIndex, lastIndex, simplifyTolerance, keptIndices);

			keptIndices.Sort();

			// Removing from the back keeps the lower indices valid while the list shrinks.
			for (int i = vertices.Count - 1; i >= 0; i -= 1) {
				if (keptIndices.BinarySearch(i) < 0) {
					vertices.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Keeps the point farthest from the chord when its distance exceeds the tolerance, then
		/// repeats on both halves. With no interior points, maxDistanceIndex stays 0 and the
		/// recursion stops.
		/// </summary>
		private static void ReduceLine(IList<IxtadorPoint> vertices, int firstIndex, int lastIndex, Single simplifyTolerance, List<Int32> keptIndices) {
			Single maxDistance = float.MinValue / (float)2;
			int maxDistanceIndex = 0;

			for (int i = firstIndex + 1; i < lastIndex; i += 1) {
				Single distance = DistanceFromLine(vertices[firstIndex], vertices[lastIndex], vertices[i]);
				if (distance > maxDistance) {
					maxDistance = distance;
					maxDistanceIndex = i;
				}
			}
			if (maxDistance > simplifyTolerance && maxDistanceIndex != 0) {
				keptIndices.Add(maxDistanceIndex);
				ReduceLine(vertices, firstIndex, maxDistanceIndex, simplifyTolerance, keptIndices);
				ReduceLine(vertices, maxDistanceIndex, lastIndex, simplifyTolerance, keptIndices);
			}
		}

		/// <summary>
		/// Returns |cross| / length, which is the distance from C to the line through A and B.
		/// Example: A(0,0), B(4,0), C(1,3) gives area 24, length 4, and 24 / 4 × 0.5 = 3.
		/// </summary>
		private static Single DistanceFromLine(IxtadorPoint A, IxtadorPoint B, IxtadorPoint C) {
			Single area = (Single)Math.Abs(2 * ((double)A.X * B.Y + (double)B.X * C.Y + (double)C.X * A.Y - (double)B.X * A.Y - (double)C.X * B.Y - (double)A.X * C.Y));
			Single segmentLength = (Single)Math.Sqrt((A.X - B.X) * (A.X - B.X) + (A.Y - B.Y) * (A.Y - B.Y));
			return ((area / segmentLength) * (float)0.5);
		}
	}

}
