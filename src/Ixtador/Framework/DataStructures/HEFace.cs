using System;
using Ixtador.Framework.DataStructures;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.DataStructures
{
  [Serializable]
  public class HEFace
  {
    private HalfEdge _halfEdge;

    #region Constructors
    /// <summary>
    /// An empty constructor
    /// </summary>
    public HEFace()
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets edge on the face
    /// </summary>
    public HalfEdge Edge
    {
      get { return _halfEdge; }
      set { _halfEdge = value; }
    }

    /// <summary>
    /// Gets or sets edge on the face (the same as Edge)
    /// </summary>
    public HalfEdge OuterComponent
    {
      get { return _halfEdge; }
      set { _halfEdge = value; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Checks if given edge is on this face
    /// </summary>
    public bool IsEdgeOnFace(HalfEdge edge)
    {
      // Walks the face loop through PreviousEdge until it is back at the stored edge, so Edge must
      // be set and the PreviousEdge links must close into a ring, or this throws or never ends.
      HalfEdge current = _halfEdge;
      do
      {
        if (current == edge)
        {
          return true;
        }
        current = current.PreviousEdge;
      } while (current != _halfEdge);

      return false;
    }

    /// <summary>
    /// Checks if given vertex is on this face
    /// </summary>
    public bool IsVertexOnFace(HEVertex vertex)
    {
      HalfEdge current = _halfEdge;
      do
      {
        if (current.StartVertex == vertex)
        {
          return true;
        }
        current = current.PreviousEdge;
      } while (current != _halfEdge);

      return false;
    }

    /// <summary>
    /// Checks if given point is in this face
    /// </summary>
    public bool IsPointInFace(float x, float y)
    {
      int crossings = 0;
      HalfEdge current = _halfEdge;
      do
      {
        // Ray-casting parity test: only edges whose Y range spans the query Y are counted, with
        // the ray going toward +X.
        if ((y - current.TwinHalfEdge.StartVertex.Y) * (y - current.StartVertex.Y) <= 0)
        {
          // deltaY holds the edge's Y difference and deltaX its X
          // difference. At an end's Y the crossing is that end's X exactly: the start's is taken as
          // is, and the other end's adds a zero offset. A horizontal edge takes the start's X.
          float deltaY = current.StartVertex.Y - current.TwinHalfEdge.StartVertex.Y;
          float deltaX = current.StartVertex.X - current.TwinHalfEdge.StartVertex.X;
          float crossingX = y == current.StartVertex.Y ? current.StartVertex.X : ((y - current.TwinHalfEdge.StartVertex.Y) * deltaX / deltaY + current.TwinHalfEdge.StartVertex.X);
          // A crossing counts only if it lies within the edge's X range and at or to the right of
          // the query point.
          if ((crossingX - current.TwinHalfEdge.StartVertex.X) * (crossingX - current.StartVertex.X) <= 0 && crossingX >= x)
          {
            double angle = Math.Atan2(current.StartVertex.Y - current.TwinHalfEdge.StartVertex.Y,
              current.StartVertex.X - current.TwinHalfEdge.StartVertex.X);
            // Only edges going up or down (angle strictly between 0 and π, or between -π and 0) are
            // counted. Horizontal edges are not.
            if (angle > 0 && angle < Math.PI)
            {
              // If the crossing lands exactly on one endpoint it is skipped, so a vertex shared by
              // two edges is not counted twice.
              if (crossingX != current.TwinHalfEdge.StartVertex.X || y != current.TwinHalfEdge.StartVertex.Y)
              {
                crossings++;
              }
            }
            else if (angle < 0 && angle > -Math.PI)
            {
              if (crossingX != current.StartVertex.X || y != current.StartVertex.Y)
              {
                crossings++;
              }
            }
          }
        }
        current = current.PreviousEdge;
      } while (current != _halfEdge);

      // An odd number of crossings means inside. For example, 1 crossing is inside and 2 crossings
      // is outside.
      return ((crossings % 2) == 1);
    }

    /// <summary>
    /// Checks if given edge is on this face
    /// </summary>
    public bool Contains(HalfEdge edge)
    {
      return IsEdgeOnFace(edge);
    }

    /// <summary>
    /// Checks if given vertex is on this face
    /// </summary>
    public bool Contains(HEVertex vertex)
    {
      return IsVertexOnFace(vertex);
    }

    /// <summary>
    /// Checks if given point is in this face
    /// </summary>
    public bool Contains(float x, float y)
    {
      return IsPointInFace(x, y);
    }
    #endregion
  };
}
