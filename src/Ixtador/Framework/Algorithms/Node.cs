namespace Ixtador.Framework.Algorithms {
	/// <summary>
	/// One node of a <see cref="Polygon"/> ring: the start point of the edge to the next node, the edge's
	/// centre and direction (0 for a straight edge), and the crossing data clipping uses.
	/// </summary>
	public sealed class Node {
		private NodePoint centerPoint;
		private int direction;
		private bool isIntersection;
		private bool isOut;
		private bool isVisited;

		public Node(NodePoint p1, NodePoint centerPoint, int direction, Node next, Node prev, Polygon nextPolygon, bool isIntersection, Node redirect, double alpha, bool isOut, bool isVisited, int positionId) {
			P1 = p1;
			this.centerPoint = centerPoint;
			this.direction = direction;
			Next = next;
			Prev = prev;
			NextPolygon = nextPolygon;
			this.isIntersection = isIntersection;
			Redirect = redirect;
			Alpha = alpha;
			this.isOut = isOut;
			this.isVisited = isVisited;
			PositionId = positionId;
		}

		public NodePoint P1 { get; }

		/// <summary>
		/// The end of the edge arriving at this node, which is this node's own point.
		/// </summary>
		public NodePoint EndPoint {
			get {
				return P1;
			}
		}

		public NodePoint PreviousEndPoint { get; set; }

		public Node Next { get; set; }

		public Node Prev { get; set; }

		/// <summary>
		/// The next ring of a clip result.
		/// </summary>
		public Polygon NextPolygon { get; set; }

		/// <summary>
		/// The crossing node at the same point in the other ring.
		/// </summary>
		public Node Redirect { get; set; }

		/// <summary>
		/// The crossing's parameter along its edge; -1 for other nodes.
		/// </summary>
		public double Alpha { get; }

		public int PositionId { get; }

		/// <summary>
		/// True for a crossing node, which is one given a <see cref="Redirect"/> partner.
		/// </summary>
		public bool IsIntersection {
			get {
				return isIntersection || Redirect != null;
			}
		}

		public bool IsOut() {
			return isOut;
		}

		public void PutIsOut(bool value) {
			isOut = value;
		}

		public bool IsVisited() {
			return isVisited;
		}

		/// <summary>
		/// Marks the <see cref="Redirect"/> partner too, so each crossing is walked once.
		/// </summary>
		public void PutIsVisited(bool value) {
			isVisited = value;
			if (Redirect != null)
				Redirect.isVisited = value;
		}

		/// <summary>
		/// The edge's centre point. Only straight edges are built, so the flag changes nothing.
		/// </summary>
		public NodePoint GetP2(bool reversed) {
			return centerPoint;
		}

		/// <summary>
		/// The edge's direction, 0 for a straight edge. The flag changes nothing.
		/// </summary>
		public int GetNodeDirection(bool reversed) {
			return direction;
		}

		/// <summary>
		/// A shallow copy that keeps the links and the same point.
		/// </summary>
		public Node Clone() {
			return (Node)MemberwiseClone();
		}
	}
}
