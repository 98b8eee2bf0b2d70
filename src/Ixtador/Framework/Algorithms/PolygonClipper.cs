using System.Collections.Generic;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// A polygon clipping algorithm class.
	/// </summary>
	public sealed class PolygonClipper {
		/// <summary>
		/// Only static members are used, so no instance is ever created.
		/// </summary>
		private PolygonClipper() {
		}

		/// <summary>
		/// Clips a list of unintersected polylines using a clipping operator.
		/// </summary>
		/// <param name="polylineList">A list of unintersected polylines to clip.</param>
		/// <param name="clippingType">The clipping operation to apply.</param>
		/// <returns>A list intersected polylines.</returns>
		public static IList<IxtadorPolyline> PolygonClip(IList<IxtadorPolyline> polylineList, ClipOperation clippingType) {
			List<IxtadorPolyline> clippedPolylineList = new List<IxtadorPolyline>();
			Polygon polygon = null;
			if (clippingType.Equals(ClipOperation.Xor) ||
				clippingType.Equals(ClipOperation.Union)) {
				polygon = CombineAll(polylineList, clippingType);
			}
			if (polygon != null) {
				clippedPolylineList = ExpandPolygon(polygon);
			}
			// Resetting the count restarts the node position values for the next clip.
			Polygon.PolygonCount = 0;
			return clippedPolylineList;
		}

		/// <summary>
		/// Clips two disjoint lists of polylines that represent polygons using a clipping operator.
		/// </summary>
		/// <param name="polylineListA">A list of unintersected polylines to clip.</param>
		/// <param name="polylineListB">A list of unintersected polylines to clip.</param>
		/// <param name="clippingType">The clipping operation to apply.</param>
		/// <returns>A list of clipped polylines.</returns>
		public static IList<IxtadorPolyline> PolygonClip(IList<IxtadorPolyline> polylineListA, IList<IxtadorPolyline> polylineListB, ClipOperation clippingType) {
			IList<IxtadorPolyline> clippedPolylineList = new List<IxtadorPolyline>();
			Polygon polygon = null;
			if (clippingType.Equals(ClipOperation.ASubtractB) ||
				clippingType.Equals(ClipOperation.BSubtractA)) {
				polygon = Subtract(polylineListA, polylineListB, clippingType);
			}

			if (polygon != null) {
				clippedPolylineList = ExpandPolygon(polygon);
			}
			Polygon.PolygonCount = 0;
			return clippedPolylineList;
		}

		/// <summary>
		/// Folds the polylines left to right into one polygon. For Xor, a null result stops the
		/// fold and is returned as it is. For Union, each polyline is clipped by every ring merged
		/// so far.
		/// </summary>
		private static Polygon CombineAll(IList<IxtadorPolyline> polylineList, ClipOperation clippingType) {
			Polygon aggregatedPolygon = null;

			if (polylineList.Count == 0) {
				return null;
			}

			if (clippingType.Equals(ClipOperation.Xor)) {
				aggregatedPolygon = ShapeToPolygon(polylineList[0]);

				for (int i = 1; i < polylineList.Count; i++) {
					Polygon targetPolygon = ShapeToPolygon(polylineList[i]);
					aggregatedPolygon = aggregatedPolygon.Clip(targetPolygon, clippingType);

					if (aggregatedPolygon == null) {
						break;
					}
				}
			} else {
				aggregatedPolygon = ShapeToPolygon(polylineList[0]);

				for (int i = 1; i < polylineList.Count; i++) {
					Polygon targetPolygon = ShapeToPolygon(polylineList[i]);
					for (Polygon merged = aggregatedPolygon; merged != null; merged = merged.FirstNode.NextPolygon)
						targetPolygon = targetPolygon.Clip(merged, clippingType);
					aggregatedPolygon = targetPolygon;
				}
			}

			return aggregatedPolygon;
		}

		/// <summary>
		/// Each list is first merged by union. BSubtractA is done as B.Clip(A, ASubtractB). If only
		/// the side subtracted from has geometry, its merge is returned unchanged; if only the other
		/// side has, the result is null. Every ring of the side subtracted from is clipped by every
		/// ring of the other merge.
		/// </summary>
		private static Polygon Subtract(IList<IxtadorPolyline> polylineListA, IList<IxtadorPolyline> polylineListB, ClipOperation clippingType) {
			Polygon returnValue = null;

			Polygon polylineAggregateA = CombineAll(polylineListA, ClipOperation.Union);
			Polygon polylineAggregateB = CombineAll(polylineListB, ClipOperation.Union);

			if (polylineAggregateA != null && clippingType != ClipOperation.BSubtractA) {
				returnValue = polylineAggregateA;

				if (polylineAggregateB != null) {
					returnValue = ClipByEveryRing(polylineAggregateA, polylineAggregateB, clippingType);
				}
			} else if (clippingType == ClipOperation.BSubtractA) {
				if (polylineAggregateB != null) {
					returnValue = polylineAggregateB;
					// if B has geometry in it as well as A,
					// B becomes the clippee in the B-A operation.
					if (polylineAggregateA != null) {
						returnValue = ClipByEveryRing(polylineAggregateB, polylineAggregateA, ClipOperation.ASubtractB);
					}
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Each ring of clipped, with the answers so far chained after it, is clipped by every ring
		/// of merge in turn, so its answer comes before those of the rings ahead of it.
		/// </summary>
		private static Polygon ClipByEveryRing(Polygon clipped, Polygon merge, ClipOperation clippingType) {
			Polygon answers = null;
			while (clipped != null) {
				Polygon part = clipped;
				clipped = part.FirstNode.NextPolygon;
				part.FirstNode.NextPolygon = answers;
				for (Polygon ring = merge; ring != null; ring = ring.FirstNode.NextPolygon)
					part = ClipEveryRing(part, ring, answers, clippingType);
				answers = part;
			}
			return answers;
		}

		/// <summary>
		/// Clips the rings chained after clipped first, up to the answers, so Clip chains their
		/// answers after its own.
		/// </summary>
		private static Polygon ClipEveryRing(Polygon clipped, Polygon ring, Polygon answers, ClipOperation clippingType) {
			if (clipped == answers)
				return answers;
			clipped.FirstNode.NextPolygon = ClipEveryRing(clipped.FirstNode.NextPolygon, ring, answers, clippingType);
			return clipped.Clip(ring, clippingType);
		}

		/// <summary>
		/// Every vertex becomes one node with direction 0. All nodes share the same NodePoint
		/// instance at (0,0) as their centre.
		/// </summary>
		private static Polygon ShapeToPolygon(IxtadorPolyline polyline) {
			NodePoint vertex = NodePoint.Empty;
			NodePoint center = new NodePoint(0, 0);
			Polygon polygon = new Polygon(null);
			for (int j = 0; j < polyline.Points.Count; j++) {
				NodePoint point = new NodePoint(polyline.Points[j].X, polyline.Points[j].Y);
				vertex = new NodePoint(point.X, point.Y);
				polygon.AddNode(vertex, center, 0);
			}
			return polygon;
		}

		/// <summary>
		/// Walks each ring once from its first node, converts the doubles to float and marks each
		/// polyline closed. It then follows the NextPolygon chain until null.
		/// </summary>
		private static List<IxtadorPolyline> ExpandPolygon(Polygon polygon) {
			List<IxtadorPolyline> polylineList = new List<IxtadorPolyline>();
			Node firstNode = polygon.FirstNode;

			Node current = firstNode;

			while (firstNode != null) {
				IxtadorPolyline ixtadorPolyline = (IxtadorPolyline)IxtadorShape.Make(IxtadorShapeType.Polyline);
				NodePoint point = current.P1;
				ixtadorPolyline.Points.Add(IxtadorPoint.Make((float)point.X, (float)point.Y));

				current = current.Next;

				while (current != firstNode) {
					point = current.P1;
					ixtadorPolyline.Points.Add(IxtadorPoint.Make((float)point.X, (float)point.Y));
					current = current.Next;
				}

				ixtadorPolyline.Closed = true;
				polylineList.Add(ixtadorPolyline);

				polygon = firstNode.NextPolygon;
				if (polygon != null) {
					firstNode = polygon.FirstNode;
					current = firstNode;
				} else {
					firstNode = null;
				}
			}

			return polylineList;
		}
	}

}
