using System;

namespace Ixtador.Framework.DataStructures
{
  /// <summary>
  /// One direction of an edge of a <see cref="HalfEdgeStructure"/>.
  /// </summary>
  [Serializable]
  public class HalfEdge
  {
    /// <summary>
    /// Gets or sets the vertex this half-edge starts from
    /// </summary>
    public HEVertex SourceVertex { get; set; }

    /// <summary>
    /// Gets or sets the opposite half-edge; its source is this edge's end
    /// </summary>
    public HalfEdge Twin { get; set; }

    /// <summary>
    /// Gets or sets the edge of the same face that ends at this edge's source (set by Restructure)
    /// </summary>
    public HalfEdge Next { get; set; }

    /// <summary>
    /// Gets or sets the edge of the same face that starts at this edge's end (set by Restructure)
    /// </summary>
    public HalfEdge Prev { get; set; }

    /// <summary>
    /// Gets or sets the face this half-edge bounds
    /// </summary>
    public HEFace IncidentFace { get; set; }

    /// <summary>
    /// Gets the vertex this half-edge starts from
    /// </summary>
    public HEVertex StartVertex
    {
      get { return SourceVertex; }
    }

    /// <summary>
    /// Gets the opposite half-edge
    /// </summary>
    public HalfEdge TwinHalfEdge
    {
      get { return Twin; }
    }

    /// <summary>
    /// Gets the edge of the same face that ends at this edge's source
    /// </summary>
    public HalfEdge PreviousEdge
    {
      get { return Next; }
    }

    /// <summary>
    /// Gets the direction angle of this half-edge in radians, from -π to π
    /// </summary>
    public double GetRotateAngle()
    {
      return Math.Atan2(Twin.SourceVertex.Y - SourceVertex.Y, Twin.SourceVertex.X - SourceVertex.X);
    }
  };
}
