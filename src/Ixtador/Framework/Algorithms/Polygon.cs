using System;

namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// Encapsulates the idea of an 'Edge' or 'Face' of planar subdivided region.<br/>
	/// The edge consists of a series of nodes, with each node comprised of two (2) points
	/// (the first node point is the same as the last node point the preceeding node) and
	/// connecting nodes to one to its neighbours.
	/// </summary>
	public sealed class Polygon {
		private Node first_node;
		private int size;
		private static int polygonCount;
		/// <summary>
		/// Parameters are compared squared against this value, so a parameter within 1e-5 of 0 or 1
		/// counts as an endpoint. For example, t = 0.000005 gives t² = 2.5e-11, which is below
		/// 1e-10.
		/// </summary>
		private double EPSILON = Math.Pow(10.0, -10.0);

		/// <summary>
		/// Performs a polygon clipping against a cleppee polygon and a polygon operator.<br/>
		/// Supports all typical operators (union, intersect, a minus b, b minus a and xor) and 'resolves' the two polygons into a single polygon.
		/// </summary>
		/// <remarks>This method takes into account the sense of the polygons which can be 'clockwise'
		/// or 'counter-clockwise' which makes this method highly robust, especially for the very common
		/// task of solid modelling.</remarks>
		/// <param name="cleppee">The source polygon that is to be clipped.</param>
		/// <param name="clippingOperator">The operator type to perform on the cleppee polygon.</param>
		/// <returns>A new polygon.</returns>
		public Polygon Clip(Polygon cleppee, ClipOperation clippingOperator) {
			// The order matters: crossing nodes must exist before they get in/out flags, and the
			// flags must be set before the traversal. Both this polygon and cleppee get nodes
			// inserted, and those nodes are removed again at the end.
			SubdivideEdges(cleppee);
			InitializeOutFlags(cleppee, clippingOperator);
			return ApplyPolygonOperators(cleppee, clippingOperator);
		}

		/// <summary>
		/// Adds a <see cref="Node"/> to this <see cref="Polygon"/> who's first <see cref="NodePoint"/> is at the supplied <c>firstPoint</c>, it's centre point
		/// is the supplied <c>centerPoint</c> and it's direction, with respect to it's centerPoint, is specified by <c>direction</c>.
		/// </summary>
		/// <param name="firstPoint">The first point of the node being added.</param>
		/// <param name="centerPoint">The centre point of the node being added.</param>
		/// <param name="direction">The direction, with respect to the node's center point, of the node.</param>
		public void AddNode(NodePoint firstPoint, NodePoint centerPoint, int direction) {
			Node node = new Node(firstPoint, centerPoint, direction, null, null, null, false, null, -1.0, false, false, GetPositionId( ));
			AddNode(node);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Polygon"/> class with the specified first node.
		/// </summary>
		/// <param name="firstNode">The first node of the <see cref="Polygon"/>.</param>
		public Polygon(Node firstNode) {
			first_node = firstNode;
			if (firstNode != null)
				size = 1;
			// This count is shared by every Polygon and feeds GetPositionId. PolygonClipper resets it to
			// 0 after each clip.
			PolygonCount = 1 + PolygonCount;
		}

		/// <summary>
		/// Gets the first <see cref="Node"/> of this <see cref="Polygon"/>.
		/// </summary>
		public Node FirstNode {
			get {
				return first_node;
			}
		}

		/// <summary>
		/// Gets or sets the number of polygons created.
		/// </summary>
		public static int PolygonCount {
			get {
				return polygonCount;
			}
			set {
				polygonCount = value;
			}
		}

		/// <summary>
		/// Packs the polygon count into the upper 16 bits and the current size into the lower 16.
		/// For example, count 3 and size 5 give (3 &lt;&lt; 16) | 5 = 196613. The values stay apart
		/// only while size is below 65536.
		/// </summary>
		private int GetPositionId() {
			return (PolygonCount << 16) | size;
		}

		/// <summary>
		/// The ring is circular and doubly linked, and a new node goes just before first_node, at
		/// the tail. A first node links to itself. PreviousEndPoint is kept equal to the previous
		/// node's EndPoint on both neighbours.
		/// </summary>
		private void AddNode(Node newNode) {
			if (size == 0) {
				first_node = newNode;
				first_node.Next = newNode;
				first_node.Prev = newNode;
				first_node.PreviousEndPoint = first_node.EndPoint;
			} else {
				newNode.Next = first_node;
				newNode.Prev = first_node.Prev;
				first_node.Prev.Next = newNode;
				first_node.Prev = newNode;
				first_node.PreviousEndPoint = newNode.EndPoint;
				newNode.PreviousEndPoint = newNode.Prev.EndPoint;
			}
			size++;
		}

		/// <summary>
		/// Starts after first_node and stops on returning to it, so first_node itself is never
		/// removed.
		/// </summary>
		private void RemoveIntersectionNodes( ) {
			Node current = first_node;

			do {
				current = current.Next;

				while (current.IsIntersection)
					current = RemoveNode(current);

				if (current.PositionId == first_node.PositionId)
					break;

			} while (true);
		}

		/// <summary>
		/// Copies the ring into a new Polygon, one node per existing node, starting at first_node.
		/// The first node reads its P2 and direction with true, and every later node with false.
		/// </summary>
		private Polygon CopyRing( ) {
			Polygon newPolygon = new Polygon(null);
			Node current = first_node;
			NodePoint p1 = current.P1;
			NodePoint p2 = current.GetP2(true);
			int direction = current.GetNodeDirection(true);

			do {
				newPolygon.AddNode(p1, p2, direction);
				current = current.Next;
				p1 = current.P1;
				p2 = current.GetP2(false);
				direction = current.GetNodeDirection(false);
				if (current.PositionId == first_node.PositionId)
					break;

			} while (true);

			return newPolygon;
		}

		/// <summary>
		/// Skips inserted crossing nodes, so the edge end found is always an original vertex. This
		/// keeps edge tests on the original edges.
		/// </summary>
		private static Node NextOriginalVertex(Node node) {
			Node result = node;
			while (result != null && result.IsIntersection)
				result = result.Next;
			return result;
		}

		/// <summary>
		/// Walks forward from edgeStart, stopping at the edge's end vertex or at the first node
		/// with a larger Alpha. This keeps several crossings on one edge ordered by parameter: a
		/// new 0.5 lands between existing 0.2 and 0.7.
		/// </summary>
		private void InsertCrossing(Node crossing, Node edgeStart, Node edgeEnd) {
			Node successor = edgeStart;
			while (successor.PositionId != edgeEnd.PositionId && successor.Alpha < crossing.Alpha)
				successor = successor.Next;

			crossing.Next = successor;
			crossing.Prev = successor.Prev;
			successor.Prev.Next = crossing;
			successor.Prev = crossing;
			crossing.PreviousEndPoint = crossing.Prev.EndPoint;
			successor.PreviousEndPoint = crossing.EndPoint;
			size++;
		}

		/// <summary>
		/// Returns the successor so callers can keep walking. The victim's own links are left as
		/// they were.
		/// </summary>
		private Node RemoveNode(Node victim) {
			Node result = victim.Next;
			victim.Prev.Next = victim.Next;
			result.Prev = victim.Prev;
			result.PreviousEndPoint = victim.Prev.EndPoint;
			size--;
			return result;
		}

		/// <summary>
		/// Returns the first unvisited crossing node after first_node, or first_node itself when
		/// there is none.
		/// </summary>
		private Node GetUnprocessedInputNode( ) {
			Node result = first_node;
			do {
				result = result.Next;
				if (result.PositionId == first_node.PositionId)
					break;
				else {
					if (!result.IsIntersection)
						continue;
					if (!result.IsVisited( ))
						break;
				}

			} while (true);

			return result;
		}

		private Boolean HasUnprocessedInputNodes( ) {
			Boolean result = false;
			Node current = first_node;
			do {
				if (current.IsIntersection && !current.IsVisited( ))
					result = true;

				current = current.Next;

				if (current.PositionId == first_node.PositionId)
					break;

			} while (true);

			return result;
		}

		/// <summary>
		/// Moves an end vertex that touches the other edge a little way along its own edge, off the
		/// other edge's line, so the touch goes away.
		/// </summary>
		private void MoveEndpointsOffTouch(Node AP1, Node AP2, Node BP1, Node BP2, Double t, Double s) {
			if ((t * t) < EPSILON) {
				AP1.P1.X = AP1.P1.X + 0.0001 * (AP2.P1.X - AP1.P1.X);
				AP1.P1.Y = AP1.P1.Y + 0.0001 * (AP2.P1.Y - AP1.P1.Y);
			} else if ((1 - t) * (1 - t) < EPSILON) {
				AP2.P1.X = AP1.P1.X + 0.9999 * (AP2.P1.X - AP1.P1.X);
				AP2.P1.Y = AP1.P1.Y + 0.9999 * (AP2.P1.Y - AP1.P1.Y);
			}

			if ((s * s) < EPSILON) {
				BP1.P1.X = BP1.P1.X + 0.0001 * (BP2.P1.X - BP1.P1.X);
				BP1.P1.Y = BP1.P1.Y + 0.0001 * (BP2.P1.Y - BP1.P1.Y);
			} else if ((1 - s) * (1 - s) < EPSILON) {
				BP2.P1.X = BP1.P1.X + 0.9999 * (BP2.P1.X - BP1.P1.X);
				BP2.P1.Y = BP1.P1.Y + 0.9999 * (BP2.P1.Y - BP1.P1.Y);
			}
		}

		/// <summary>
		/// Segment crossing test for the ray cast. Parallel segments (denom 0) never count. A
		/// parameter of exactly 0 or 1 counts as a hit when both parameters lie in [0, 1], and if
		/// the other parameter is strictly inside (0, 1), isColinear is set so the caller retries
		/// with another ray.
		/// </summary>
		private static bool SegmentsCross(Node AP1, Node AP2, Node BP1, Node BP2, ref Boolean isColinear) {
			Boolean result = false;

			NodePoint aStart = AP1.P1;
			NodePoint aEnd = AP2.P1;
			NodePoint bStart = BP1.P1;
			NodePoint bEnd = BP2.P1;

			Double denom = ((bEnd.Y - bStart.Y) * (aEnd.X - aStart.X)) - ((bEnd.X - bStart.X) * (aEnd.Y - aStart.Y));

			if (denom == 0) {
				result = false;
			} else {
				Double ua = (((bEnd.X - bStart.X) * (aStart.Y - bStart.Y)) - ((bEnd.Y - bStart.Y) * (aStart.X - bStart.X))) / denom;
				Double ub = (((aEnd.X - aStart.X) * (aStart.Y - bStart.Y)) - ((aEnd.Y - aStart.Y) * (aStart.X - bStart.X))) / denom;
				if ((ua == 0 || ub == 0 || ua == 1 || ub == 1) && ua >= 0 && ua <= 1 && ub >= 0 && ub <= 1) {
					if ((ua > 0 && ua < 1) || (ub > 0 && ub < 1))
						isColinear = true;

					result = true;
				} else if (ua > 0 && ua < 1 && ub > 0 && ub < 1)
					result = true;
				else
					result = false;
			}

			return result;
		}

		/// <summary>
		/// Reports only touches within 1e-5 of an endpoint and on both segments, not proper
		/// crossings. A true result makes ResolveTouches run another full pass.
		/// </summary>
		private Boolean ResolveTouch(Node AP1, Node AP2, Node BP1, Node BP2) {
			Boolean result = false;

			NodePoint aStart = AP1.P1;
			NodePoint aEnd = AP2.P1;
			NodePoint bStart = BP1.P1;
			NodePoint bEnd = BP2.P1;

			Double denom = ((bEnd.Y - bStart.Y) * (aEnd.X - aStart.X)) - ((bEnd.X - bStart.X) * (aEnd.Y - aStart.Y));

			if (denom != 0) {
				Double ua = (((bEnd.X - bStart.X) * (aStart.Y - bStart.Y)) - ((bEnd.Y - bStart.Y) * (aStart.X - bStart.X))) / denom;
				Double ub = (((aEnd.X - aStart.X) * (aStart.Y - bStart.Y)) - ((aEnd.Y - aStart.Y) * (aStart.X - bStart.X))) / denom;

				if ((ua * ua < EPSILON ||
					(1 - ua) * (1 - ua) < EPSILON ||
					ub * ub < EPSILON ||
					(1 - ub) * (1 - ub) < EPSILON) &&
					ua * (ua - 1) < Math.Sqrt(EPSILON) && ub * (ub - 1) < Math.Sqrt(EPSILON)) {
					MoveEndpointsOffTouch(AP1, AP2, BP1, BP2, ua, ub);
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// A proper crossing writes the point, alongA[0], alongB[0] and crossingCount = 1, and the caller
		/// inserts one node pair. An endpoint touch returns true but leaves crossingCount at 0, so
		/// nothing is inserted. Example: A (0,0)-(2,0) and B (1,-1)-(1,1) give denom 4, ua = ub =
		/// 0.5, and the point (1,0).
		/// </summary>
		private Boolean FindIntersection(Node AP1, Node AP2, Node BP1, Node BP2, ref Int32 crossingCount, ref NodePoint crossingPoint, Double[] alongA, Double[] alongB) {
			Boolean result = false;

			NodePoint aStart = AP1.P1;
			NodePoint aEnd = AP2.P1;
			NodePoint bStart = BP1.P1;
			NodePoint bEnd = BP2.P1;
			crossingPoint = NodePoint.Empty;
			crossingCount = 0;

			Double denom = ((bEnd.Y - bStart.Y) * (aEnd.X - aStart.X)) - ((bEnd.X - bStart.X) * (aEnd.Y - aStart.Y));

			if (denom != 0) {
				Double ua = (((bEnd.X - bStart.X) * (aStart.Y - bStart.Y)) - ((bEnd.Y - bStart.Y) * (aStart.X - bStart.X))) / denom;
				Double ub = (((aEnd.X - aStart.X) * (aStart.Y - bStart.Y)) - ((aEnd.Y - aStart.Y) * (aStart.X - bStart.X))) / denom;
				if ((ua * ua < EPSILON ||
					(1 - ua) * (1 - ua) < EPSILON ||
					ub * ub < EPSILON ||
					(1 - ub) * (1 - ub) < EPSILON) &&
					ua * (ua - 1) < Math.Sqrt(EPSILON) && ub * (ub - 1) < Math.Sqrt(EPSILON)) {
					MoveEndpointsOffTouch(AP1, AP2, BP1, BP2, ua, ub);
					result = true;
				} else if (ua > 0 && ua < 1 && ub > 0 && ub < 1) {
					crossingPoint.X = aStart.X + ua * (aEnd.X - aStart.X);
					crossingPoint.Y = aStart.Y + ua * (aEnd.Y - aStart.Y);
					alongA[0] = ua;
					alongB[0] = ub;
					crossingCount = 1;
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Casts a ray from the target's point to x = -1e10 at the same y and counts crossings with
		/// this polygon's original edges. An odd count means inside. If the ray meets a vertex, the
		/// ray's far end is moved off the horizontal and the same point is counted again.
		/// </summary>
		private Boolean IsInside(Node target) {
			Int32 numberOfIntersections = 0;
			Boolean result = false;
			Node rayStart = target.Clone( );
			NodePoint rayEndPoint = new NodePoint(-1.0E+10, rayStart.P1.Y);
			NodePoint center = NodePoint.Empty;

			Boolean hitsVertex = true;

			Node rayEnd = new Node(rayEndPoint, center, 0, null, null, null, false, null, -1.0, false, false, GetPositionId( ));

			while (hitsVertex) {
				Node current = first_node;
				hitsVertex = false;
				do {
					if (!current.IsIntersection) {
						if (SegmentsCross(rayEnd, rayStart, current, NextOriginalVertex(current.Next), ref hitsVertex)) {
							numberOfIntersections++;
						}
						if (hitsVertex) {
							rayEndPoint.Y = rayEndPoint.Y + 1.0;
							numberOfIntersections = 0;
							break;
						}
					}
					current = current.Next;
				} while (current.PositionId != first_node.PositionId);
			}

			if ((numberOfIntersections % 2) != 0) {
				result = true;
			} else {
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Runs over every original edge pair, repeating the whole pass while any pair touches near
		/// an endpoint.
		/// </summary>
		private void ResolveTouches(Polygon operand) {
			Node nodeA = first_node;
			Node nodeB = operand.first_node;
			Node endA;
			Node endB;
			Boolean restart = true;
			while (restart) {
				restart = false;
				do {
					if (!nodeA.IsIntersection) {
						endA = NextOriginalVertex(nodeA.Next);
						do {
							if (!nodeB.IsIntersection) {
								endB = NextOriginalVertex(nodeB.Next);
								if (ResolveTouch(nodeA, endA, nodeB, endB))
									restart = true;
							}
							nodeB = nodeB.Next;
						} while (nodeB.PositionId != operand.first_node.PositionId);
					}
					nodeA = nodeA.Next;
				} while (nodeA.PositionId != first_node.PositionId);
			}
		}

		/// <summary>
		/// Each proper crossing becomes two nodes, one per ring, that Redirect to each other. Each
		/// is placed by its own parameter. nodeB ends every inner pass back at operand's first node, so
		/// it needs no reset.
		/// </summary>
		private void SubdivideEdges(Polygon operand) {
			NodePoint crossingPoint = new NodePoint(0, 0);
			Double[] alongA = new Double[1];
			Double[] alongB = new Double[1];
			Int32 crossingCount = 0;
			ResolveTouches(operand);
			Node nodeA = first_node;
			Node nodeB = operand.first_node;
			do {
				if (!nodeA.IsIntersection) {
					Node endA = NextOriginalVertex(nodeA.Next);
					do {
						if (!nodeB.IsIntersection) {
							Node endB = NextOriginalVertex(nodeB.Next);
							if (FindIntersection(nodeA, endA, nodeB, endB, ref crossingCount, ref crossingPoint, alongA, alongB)) {
								for (Int32 i = 0; i < crossingCount; i += 1) {
									Node crossingA = new Node(crossingPoint, nodeA.GetP2(true), nodeA.GetNodeDirection(false), null, null, null, false, null, alongA[i], false, false, GetPositionId( ));
									Node crossingB = new Node(crossingPoint, nodeB.GetP2(true), nodeB.GetNodeDirection(false), null, null, null, false, null, alongB[i], false, false, operand.GetPositionId( ));
									crossingA.Redirect = crossingB;
									crossingB.Redirect = crossingA;
									InsertCrossing(crossingA, nodeA, endA);
									operand.InsertCrossing(crossingB, nodeB, endB);
								}
							}
						}
						nodeB = nodeB.Next;
					} while (nodeB.PositionId != operand.first_node.PositionId);
				}

				nodeA = nodeA.Next;
			} while (nodeA.PositionId != first_node.PositionId);
		}

		/// <summary>
		/// Picks the starting in/out flag for each polygon from the operator. Xor falls to the
		/// default and gets the same flags as Intersection.
		/// </summary>
		private void InitializeOutFlags(Polygon operand, ClipOperation clippingOperator) {
			bool ownState;
			bool operandState;
			switch (clippingOperator) {
			case ClipOperation.Union:
				ownState = true;
				operandState = true;
				break;
			case ClipOperation.Intersection:
				ownState = false;
				operandState = false;
				break;
			case ClipOperation.ASubtractB:
				ownState = true;
				operandState = false;
				break;
			case ClipOperation.BSubtractA:
				ownState = false;
				operandState = true;
				break;
			default:
				ownState = false;
				operandState = false;
				break;
			}
			operand.SetOutFlags(this, ownState);
			SetOutFlags(operand, operandState);
		}

		/// <summary>
		/// Each crossing switches between inside and outside, so the flag alternates along the
		/// ring. The start is inverted when the first node lies inside. For example, if the first
		/// node is outside for a union, the crossings are marked true, false, true, and so on.
		/// </summary>
		private void SetOutFlags(Polygon operand, Boolean initialState) {
			Boolean state;
			Node current = operand.first_node;

			if (IsInside(current))
				state = initialState != true;
			else
				state = initialState;

			do {
				if (current.IsIntersection) {
					current.PutIsOut(state);
					state = state == false;
				}
				current = current.Next;
			} while (current.PositionId != operand.first_node.PositionId);
		}

		/// <summary>
		/// From an unvisited crossing, nodes are copied backward when its flag is out and forward
		/// otherwise, up to the next crossing. The walk then jumps through Redirect to the other
		/// ring. Reaching a visited node closes one output ring. Rings are chained through
		/// first_node.NextPolygon, newest first.
		/// </summary>
		private Polygon ApplyPolygonOperators(Polygon operand, ClipOperation clippingOperator) {
			Polygon clippedPolygon = null;

			while (HasUnprocessedInputNodes( )) {
				Node current = GetUnprocessedInputNode( );
				Polygon newPolygon = new Polygon(null);
				bool visited;
				do {
					current.PutIsVisited(true);

					if (!current.IsOut( )) {
						bool atCrossing;
						do {
							current = current.Next;
							Node newNode = new Node(current.P1, current.GetP2(false), current.GetNodeDirection(false), null, null, null, false, null, -1.0, false, false, newPolygon.GetPositionId( ));
							newPolygon.AddNode(newNode);
							atCrossing = current.IsIntersection;
						} while (atCrossing != true);
					} else {
						bool atCrossing;
						do {
							current = current.Prev;
							Node newNode = new Node(current.P1, current.GetP2(true), current.GetNodeDirection(true), null, null, null, false, null, -1.0, false, false, newPolygon.GetPositionId( ));
							newPolygon.AddNode(newNode);
							atCrossing = current.IsIntersection;
						} while (atCrossing != true);
					}

					current = current.Redirect;
					visited = current.IsVisited( );
				} while (visited != true);

				if (clippedPolygon != null)
					newPolygon.first_node.NextPolygon = clippedPolygon;
				clippedPolygon = newPolygon;
			}
			// Removing the crossing nodes brings both inputs back to their original vertices.
			RemoveIntersectionNodes( );
			operand.RemoveIntersectionNodes( );
			// With no crossings, the answer depends on which ring holds the other; a hole comes
			// after the ring that holds it. Rings chained after this polygon stay at the end.
			if (clippedPolygon == null) {
				Boolean held = operand.IsInside(first_node);
				Boolean holds = IsInside(operand.first_node);
				Polygon own = CopyRing( );
				Polygon other = operand.CopyRing( );
				switch (clippingOperator) {
				case ClipOperation.Xor:
				case ClipOperation.Intersection:
					clippedPolygon = held ? own : holds ? other : null;
					break;
				case ClipOperation.BSubtractA:
					clippedPolygon = holds ? null : other;
					if (held)
						other.first_node.NextPolygon = own;
					break;
				case ClipOperation.ASubtractB:
					clippedPolygon = held ? null : own;
					if (holds)
						own.first_node.NextPolygon = other;
					break;
				default:
					clippedPolygon = held ? other : own;
					if (!held && !holds)
						own.first_node.NextPolygon = other;
					break;
				}
			}
			if (clippedPolygon == null)
				clippedPolygon = this.first_node.NextPolygon;
			else {
				Polygon last = clippedPolygon;
				while (last.first_node.NextPolygon != null)
					last = last.first_node.NextPolygon;
				last.first_node.NextPolygon = this.first_node.NextPolygon;
			}
			return clippedPolygon;
		}
	}
}
