using Ixtador.Framework.DataStructures;
using Ixtador.Framework.Shapes;
using System.Collections.Generic;

namespace Ixtador.Framework.Algorithm
{
  /// <summary>
  ///  Defines the class for ClosedShapeExtractor.
  /// </summary>
  public sealed class ClosedShapeExtractor
  {
    /// <summary>
    /// Empty constructor.
    /// </summary>
    public ClosedShapeExtractor()
    {
    }

    private static void AddGroup(IxtadorPoint firstPoint, IxtadorPoint lastPoint,
      float maximumDistance, List<IxtadorShape> shapes, ref int shapesCount, IxtadorLayer noneClosedShapeLayer,
      List<IxtadorLayer> layers)
    {
      // A group counts as closed when its last end point comes back within maximumDistance of its
      // first point. The comparison is strict, so a gap of exactly maximumDistance stays open.
      if (IxtadorPoint.DistanceBetweenPoints(lastPoint, firstPoint) < maximumDistance)
      {
        AddClosedLayer(shapes, shapesCount, layers);
        shapesCount++;
      }
      else
      {
        // Open groups are all merged into the single shared none-closed layer.
        AddShapes(shapes, noneClosedShapeLayer);
        shapes.Clear();
      }
    }

    /// <summary>
    /// Adds shapes to a new closed shape layer and adds the layer to the specified layers
    /// </summary>
    private static void AddClosedLayer(List<IxtadorShape> shapes, int shapesCount, List<IxtadorLayer> layers)
    {
      IxtadorLayer layer = new IxtadorLayer();
      // Closed layers are numbered across all input layers, starting from 1.
      layer.Name = "Closed Shape" + " " + shapesCount.ToString();
      AddShapes(shapes, layer);
      layers.Add(layer);
      // The list is cleared so the caller can reuse it for the next group.
      shapes.Clear();
    }

    /// <summary>
    /// Adds shapes to the specified layer
    /// </summary>
    private static void AddShapes(List<IxtadorShape> shapes, IxtadorLayer layer)
    {
      foreach (IxtadorShape shape in shapes)
      {
        layer.Shapes.Add(shape);
      }
    }

    /// <summary>
    /// Extracts closed shapes in each layer of input data.
    /// </summary>
    /// <param name="inputLayerList">The input layers to find closed 
    /// shapes.</param>
    /// <param name="maximumDistance">The maximum distance between to shapes 
    /// where they are accepted to be connected.</param>
    /// <returns>The closed shapes in the layers of input parameter 
    /// inputLayerList.</returns>
    public static IList<IxtadorLayer> ExtractClosedShapes(IList<IxtadorLayer> inputLayerList, float maximumDistance)
    {
      List<IxtadorLayer> extractedList = new List<IxtadorLayer>();
      if (inputLayerList != null)
      {
        IxtadorLayer noneClosedShapeLayer = new IxtadorLayer();
        noneClosedShapeLayer.Name = "None closed shape";
        int shapesCount = 1;
        foreach (IxtadorLayer originalLayer in inputLayerList)
        {
          if (originalLayer.Shapes.Count > 0)
          {
            List<IxtadorShape> shapes = new List<IxtadorShape>();
            IxtadorShape shape = originalLayer.Shapes.GetItem(0);
            IxtadorPoint firstPoint = new IxtadorPoint();
            IxtadorPoint lastPoint = new IxtadorPoint();
            // If the first shape has no end points, the whole layer is skipped, including the
            // shapes after it.
            if (shape.TryGetStartAndEndPoints(firstPoint, lastPoint))
            {
              shapes.Add(shape);
              if (originalLayer.Shapes.Count == 1)
              {
                AddGroup(firstPoint, lastPoint, maximumDistance, shapes,
                  ref shapesCount, noneClosedShapeLayer, extractedList);
              }
              else
              {
                for (int i = 1; i < originalLayer.Shapes.Count; i++)
                {
                  IxtadorShape currentShape = originalLayer.Shapes.GetItem(i);
                  IxtadorPoint currentFirstPoint = new IxtadorPoint();
                  IxtadorPoint currentLastPoint = new IxtadorPoint();
                  // A later shape with no end points is ignored and does not break the chain.
                  if (currentShape.TryGetStartAndEndPoints(currentFirstPoint, currentLastPoint))
                  {
                    // Shapes chain only in list order: each must begin near where the previous one
                    // ended. No reordering or reversing is tried. A group back at its first point is
                    // closed and takes no more shapes.
                    if (IxtadorPoint.DistanceBetweenPoints(lastPoint, currentFirstPoint) < maximumDistance &&
                      IxtadorPoint.DistanceBetweenPoints(firstPoint, lastPoint) >= maximumDistance)
                    {
                      shapes.Add(currentShape);
                      lastPoint = currentLastPoint;
                    }
                    else
                    {
                      AddGroup(firstPoint, lastPoint, maximumDistance, shapes,
                        ref shapesCount, noneClosedShapeLayer, extractedList);
                      shapes.Add(currentShape);
                      firstPoint = currentFirstPoint;
                      lastPoint = currentLastPoint;
                    }
                  }
                }
                // Flushes the last group, which is still open when the loop ends.
                AddGroup(firstPoint, lastPoint, maximumDistance, shapes,
                  ref shapesCount, noneClosedShapeLayer, extractedList);
              }
            }
          }
        }
        // The none-closed layer is added last and only when it has shapes.
        if (noneClosedShapeLayer.Shapes.Count > 0)
        {
          extractedList.Add(noneClosedShapeLayer);
        }
      }
      return extractedList;
    }
  }
}
