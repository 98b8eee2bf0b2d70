using Ixtador.Framework.Hatching;
using System.Collections.Generic;
namespace A
{
    /// <summary>
    /// A containment tree node that holds a polyline, its area and orientation, and its directly
    /// nested child nodes.
    /// </summary>
    internal class TB
    {
        private System.Collections.Generic.List<TB> innerNodes;
        private HatchPolyline outerPolyline;
        private bool clockwise;
        private double outerArea;

        public TB(HatchPolyline polyline, double area, bool isClockwise)
        {
            this.OuterPolyline = polyline;
            this.OuterPolyArea = area;
            this.ClockwisePolygon = isClockwise;
            this.InnerPolyNodeList = new System.Collections.Generic.List<TB>();
        }

        public System.Collections.Generic.List<TB> InnerPolyNodeList { get { return innerNodes; } set { innerNodes = value; } }

        public HatchPolyline OuterPolyline { get { return outerPolyline; } set { outerPolyline = value; } }

        public bool ClockwisePolygon { get { return clockwise; } set { clockwise = value; } }

        public double OuterPolyArea { get { return outerArea; } set { outerArea = value; } }

        /// <summary>
        /// Compares nodes by area with the arguments swapped, so sorting puts the largest area
        /// first.
        /// </summary>
        public static int A(TB first, TB second)
        {
            var value = second.OuterPolyArea;
            return value.CompareTo(first.OuterPolyArea);
        }
    }
}
