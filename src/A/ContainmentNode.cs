/*
 * Stores one polygon as a node of a containment tree: its polyline, its area, an orientation flag
 * and the list of nodes nested directly inside it, which starts empty.
 */
using Ixtador.Framework.Hatching;
using System.Collections.Generic;
namespace A
{
    internal class ContainmentNode
    {
        private List<ContainmentNode> innerNodes;
        private HatchPolyline outerPolyline;
        private bool clockwise;
        private double outerArea;

        public ContainmentNode(HatchPolyline polyline, double area, bool isClockwise)
        {
            this.OuterPolyline = polyline;
            this.OuterPolyArea = area;
            this.ClockwisePolygon = isClockwise;
            this.InnerPolyNodeList = new List<ContainmentNode>();
        }

        public List<ContainmentNode> InnerPolyNodeList { get { return innerNodes; } set { innerNodes = value; } }

        public HatchPolyline OuterPolyline { get { return outerPolyline; } set { outerPolyline = value; } }

        public bool ClockwisePolygon { get { return clockwise; } set { clockwise = value; } }

        public double OuterPolyArea { get { return outerArea; } set { outerArea = value; } }

        /// <summary>
        /// Sorts larger areas first: with areas 5 and 9 it returns 9.CompareTo(5), which is
        /// positive, so the node of area 9 comes first.
        /// </summary>
        public static int CompareByAreaDescending(ContainmentNode first, ContainmentNode second)
        {
            return second.OuterPolyArea.CompareTo(first.OuterPolyArea);
        }
    }
}
