using System;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.DataStructures
{
  [Serializable]
  public class HEVertex
  {
    private float _x;
    private float _y;
    private HalfEdge _edge;

    #region Constructors
    /// <summary>
    /// An empty constructor
    /// </summary>
    public HEVertex()
    {
    }
    #endregion Constructors

    #region Properties
    /// <summary>
    /// Gets or sets X coordinate
    /// </summary>
    public float X
    {
      get { return _x; }
      set { _x = value; }
    }

    /// <summary>
    /// Gets or sets Y coordinate
    /// </summary>
    public float Y
    {
      get { return _y; }
      set { _y = value; }
    }

    /// <summary>
    /// Gets edge on vertex
    /// </summary>
    public HalfEdge Edge
    {
      get { return _edge; }
      set { _edge = value; }
    }

    /// <summary>
    /// Gets or sets the edge leaving this vertex (the same as Edge)
    /// </summary>
    public HalfEdge LeaveEdge
    {
      get { return _edge; }
      set { _edge = value; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Checks if given vertex is on the same edge as this
    /// </summary>
    public bool IsVerticesOnSameEdge(HEVertex vertex)
    {
      // Turns around this vertex through PreviousEdge.TwinHalfEdge, checking the far end of each
      // incident edge. Edge must be set and the fan must close back on it, or this throws or loops
      // forever.
      HalfEdge current = Edge;
      do
      {
        if (current.PreviousEdge.StartVertex == vertex)
        {
          return true;
        }
        current = current.PreviousEdge.TwinHalfEdge;
      } while (current != Edge);
      return false;
    }
    #endregion
  };
}
