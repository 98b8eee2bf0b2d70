using System.Collections.Generic;

namespace Ixtador.Framework.Shapes.Manipulator
{
    /// <summary>
    /// Class PolarArrayManipulator represents the Polar Array shape manipulator.
    /// </summary>
    public sealed class PolarArrayManipulator : IShapeManipulator
    {
        #region IShapeManipulator Implementation

        /// <summary>
        /// Initializes a new instance of the <see cref="PolarArrayManipulator"/> class.
        /// </summary>
        public PolarArrayManipulator()
        {
        }

        /// <summary>
        /// Gets the type of the manipulator.
        /// This can be used to determine the real type of the given manipulator.
        /// </summary>
        /// <value>The type of the manipulator<see cref="IxtadorManipulatorType"/>.</value>
        public IxtadorManipulatorType ManipulatorType => IxtadorManipulatorType.PolarArray;

        /// <summary>
        /// Clones the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns>The cloned shape.</returns>
        public IxtadorShape Clone(IxtadorShape shape)
        {
            // A fresh polar array is made through the factory and then filled from the source, so
            // the copy gets its own state and not the source's references.
            IxtadorShape copy = IxtadorShapeFactory.Create(IxtadorShapeType.PolarArray);
            // The copy is filled from the source; the returned shape is the new instance, and the
            // source is not changed here.
            copy.Clone(shape);
            return copy;
        }

        /// <summary>
        /// Moves the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="dx">The displacement on horizontal axis.</param>
        /// <param name="dy">The displacement on vertical axis.</param>
        public void Move(IxtadorShape shape, float dx, float dy)
        {
            // The cast throws InvalidCastException if the shape is not a polar array, so callers
            // must pair this manipulator only with polar array shapes.
            IxtadorPolarArray aPolarArray = (IxtadorPolarArray)shape;
            // The origin and both element centres are moved by the same offset, so the layout
            // around the centre keeps its shape and only its position changes.
            aPolarArray.Origin.Move(dx, dy);
            aPolarArray.FirstElementCenter.Move(dx, dy);
            aPolarArray.ElementCenter.Move(dx, dy);
            // Update runs only after every defining point has moved, so the derived elements are
            // rebuilt once from a consistent set of points.
            aPolarArray.Update();
        }

        /// <summary>
        /// Rotates the specified shape (DEGREES).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="angle">The rotation angle in DEGREES.</param>
        public void Rotate(IxtadorShape shape, float angle)
        {
            IxtadorPolarArray aPolarArray = (IxtadorPolarArray)shape;
            // All three defining points turn by the same angle, as in the overload with a reference
            // point, before Update rebuilds the array.
            aPolarArray.FirstElementCenter.Rotate(angle);
            aPolarArray.ElementCenter.Rotate(angle);
            aPolarArray.Origin.Rotate(angle);
            aPolarArray.Update();
        }

        /// <summary>
        /// Rotates shape by a specified angle DEGREES) about a specified reference point.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="angle">The rotation angle in DEGREES.</param>
        /// <param name="refPoint">The reference point.</param>
        public void Rotate(IxtadorShape shape, float angle, IxtadorPoint refPoint)
        {
            IxtadorPolarArray aPolarArray = (IxtadorPolarArray)shape;
            // All three defining points turn by the same angle about the same reference point, so
            // their positions relative to each other stay the same.
            aPolarArray.FirstElementCenter.Rotate(angle, refPoint);
            aPolarArray.ElementCenter.Rotate(angle, refPoint);
            aPolarArray.Origin.Rotate(angle, refPoint);
            // Update comes last so the elements are rebuilt from points that have all been
            // rotated.
            aPolarArray.Update();
        }

        /// <summary>
        /// Scales the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="scaleFactor">The scale factor.</param>
        public void Scale(IxtadorShape shape, float scaleFactor)
        {
            IxtadorPolarArray aPolarArray = (IxtadorPolarArray)shape;
            // Scaling applies the same factor to all three defining points, so the radius from the
            // origin to each element centre scales with it.
            aPolarArray.Origin.Scale(scaleFactor);
            aPolarArray.FirstElementCenter.Scale(scaleFactor);
            aPolarArray.ElementCenter.Scale(scaleFactor);
            aPolarArray.Update();
        }

        /// <summary>
        /// Scales the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="scaleX">The scale factor on horizontal axis.</param>
        /// <param name="scaleY">The scale factor on vertical axis.</param>
        public void Scale(IxtadorShape shape, float scaleX, float scaleY)
        {
            IxtadorPolarArray aPolarArray = (IxtadorPolarArray)shape;
            // Separate x and y factors are applied to each defining point; when scaleX and scaleY
            // differ, the spacing around the origin is stretched unevenly.
            aPolarArray.Origin.Scale(scaleX, scaleY);
            aPolarArray.FirstElementCenter.Scale(scaleX, scaleY);
            aPolarArray.ElementCenter.Scale(scaleX, scaleY);
            aPolarArray.Update();
        }

        /// <summary>
        /// Scales the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="scaleX">The scale factor on horizontal axis.</param>
        /// <param name="scaleY">The scale factor on vertical axis.</param>
        /// <param name="refPoint">The reference point.</param>
        public void Scale(IxtadorShape shape, float scaleX, float scaleY, IxtadorPoint refPoint)
        {
            IxtadorPolarArray aPolarArray = (IxtadorPolarArray)shape;
            // Every defining point is scaled about the same reference point, so that point stays
            // fixed while the array grows or shrinks around it.
            aPolarArray.Origin.Scale(scaleX, scaleY, refPoint);
            aPolarArray.FirstElementCenter.Scale(scaleX, scaleY, refPoint);
            aPolarArray.ElementCenter.Scale(scaleX, scaleY, refPoint);
            aPolarArray.Update();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="a">The a.</param>
        /// <param name="b">The b.</param>
        /// <param name="c">The c.</param>
        /// <param name="d">The d.</param>
        /// <param name="xShift">The shift delta regarding the x axis.</param>
        /// <param name="yShift">The shift delta regarding the y axis.</param>
        /// <returns>Always <see langword="null"/>.</returns>
        public IxtadorShape Transform(IxtadorShape shape, float a, float b, float c, float d, float xShift, float yShift)
        {
            // General affine transforms are not supported for this shape, so callers always get
            // null and must handle it.
            return null;
        }

        /// <summary>
        /// Checks if the point is located on the shape boundary.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="point">The given point.</param>
        /// <returns><see langword="true"/> if the given point is located on the shape boundary; otherwise <see langword="false"/>.</returns>
        public bool IsPointOnTheShape(IxtadorShape shape, IxtadorPoint point)
        {
            bool result = false;
            // The test is delegated to each element of the generated collection, so the result
            // reflects the elements built by the last Update.
            IEnumerable<IxtadorShape> collection = ((IxtadorPolarArray)shape).ShapeCollection;
            foreach (var element in collection)
            {
                // The loop stops at the first element that contains the point; an empty collection
                // gives false.
                if (element.Manipulator.IsPointOnTheShape(element, point))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the point location - enum PointLocation.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="point">The given point.</param>
        /// <returns>The position of the given point: Over, Above, Under etc. See enum PointLocation.</returns>
        public PointLocation WhereThePointIs(IxtadorShape shape, IxtadorPoint point)
        {
            // Point location is not computed for arrays, so this always returns Undefined.
            return PointLocation.Undefined;
        }

        /// <summary>
        /// Establishes if this shape crosses another given rectangle.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="rect">The rectangle.</param>
        /// <returns><see langword="true"/> if the current shape crosses the given rectangle. Otherwise <see langword="false"/>.</returns>
        public bool CrossesRectangle(IxtadorShape shape, IxtadorRectangle rect)
        {
            bool result = false;
            IEnumerable<IxtadorShape> collection = ((IxtadorPolarArray)shape).ShapeCollection;
            foreach (var element in collection)
            {
                // The array counts as crossing the rectangle as soon as any one element crosses
                // it; an empty collection gives false.
                if (element.Manipulator.CrossesRectangle(element, rect))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Establishes if this shape is located inside another given rectangle.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="rect">The rectangle.</param>
        /// <returns><see langword="true"/> if the current shape is inside the given rectangle. Otherwise <see langword="false"/>.</returns>
        public bool InsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
        {
            bool result = false;
            IEnumerable<IxtadorShape> collection = ((IxtadorPolarArray)shape).ShapeCollection;
            foreach (var element in collection)
            {
                // The result is false as soon as any one element lies outside the rectangle, so the
                // whole array has to fit; an empty collection gives false.
                result = element.Manipulator.InsideRectangle(element, rect);
                if (!result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Establishes if this shape is located inside/crosses another given rectangle.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="rect">The rectangle.</param>
        /// <returns><see langword="true"/> if the current shape is inside (or crosses) the given rectangle. Otherwise <see langword="false"/>.</returns>
        public bool CrossesOrInsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
        {
            bool result = false;
            IEnumerable<IxtadorShape> collection = ((IxtadorPolarArray)shape).ShapeCollection;
            foreach (var element in collection)
            {
                // The loop stops at the first element that crosses or lies inside; an empty
                // collection gives false.
                if (element.Manipulator.CrossesOrInsideRectangle(element, rect))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the shortest distance from a given point.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="point">The given point.</param>
        /// <returns>System.Single.</returns>
        public float ShortestDistanceFromPoint(IxtadorShape shape, IxtadorPoint point)
        {
            IEnumerable<IxtadorShape> collection = ((IxtadorPolarArray)shape).ShapeCollection;
            // The search starts at float.MaxValue, so an empty collection returns float.MaxValue
            // rather than zero.
            float shortestDistance = float.MaxValue;
            foreach (var element in collection)
            {
                float dist = element.ShortestDistanceFromPoint(point);
                // The strict comparison keeps the first of several equal distances.
                if (dist < shortestDistance)
                {
                    shortestDistance = dist;
                }
            }
            return shortestDistance;
        }

        /// <summary>
        /// Returns the closest point to a given point.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="point">The given point.</param>
        /// <returns>The closest point <see cref="IxtadorPoint"/>.</returns>
        public IxtadorPoint ClosestPointTo(IxtadorShape shape, IxtadorPoint point)
        {
            IEnumerable<IxtadorShape> collection = ((IxtadorPolarArray)shape).ShapeCollection;
            // This stays null when the collection is empty, so callers must check the result
            // before use.
            IxtadorPoint nearestPoint = null;
            float nearestDistance = float.MaxValue;
            foreach (var element in collection)
            {
                IxtadorPoint closestPoint = element.ClosestPointTo(point);
                // Elements that give no closest point (images and texts give null) are skipped.
                if (closestPoint == null)
                {
                    continue;
                }
                // The distance is measured again from the returned point, so the choice is based
                // on the actual candidate point; ties keep the first element found.
                float dist = closestPoint.DistanceFrom(point);
                if (dist < nearestDistance)
                {
                    nearestDistance = dist;
                    nearestPoint = closestPoint;
                }
            }
            return nearestPoint;
        }

        /// <summary>
        /// Determines the minimum boundary measurement of the shape (x component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="minimumX">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null x component. Otherwise false.</returns>
        public bool BoundaryMinimumX(IxtadorShape shape, ref float minimumX)
        {
            // The boundary queries below all pass the generated element collection to the shared
            // helper, so the bounds cover the elements and not the defining points.
            return IxtadorManipulator.BoundaryMinimumX(((IxtadorPolarArray)shape).ShapeCollection, ref minimumX);
        }

        /// <summary>
        /// Determines the minimum boundary measurement of the shape (y component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="minimumY">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null y component. Otherwise false.</returns>
        public bool BoundaryMinimumY(IxtadorShape shape, ref float minimumY)
        {
            return IxtadorManipulator.BoundaryMinimumY(((IxtadorPolarArray)shape).ShapeCollection, ref minimumY);
        }

        /// <summary>
        /// Determines the maximum boundary measurement of the shape (x component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="maximumX">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null x component. Otherwise false.</returns>
        public bool BoundaryMaximumX(IxtadorShape shape, ref float maximumX)
        {
            return IxtadorManipulator.BoundaryMaximumX(((IxtadorPolarArray)shape).ShapeCollection, ref maximumX);
        }

        /// <summary>
        /// Determines the maximum boundary measurement of the shape (y component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="maximumY">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null y component. Otherwise false.</returns>
        public bool BoundaryMaximumY(IxtadorShape shape, ref float maximumY)
        {
            return IxtadorManipulator.BoundaryMaximumY(((IxtadorPolarArray)shape).ShapeCollection, ref maximumY);
        }

        /// <summary>
        /// Gets the lower left corner.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="lowerLeftCorner">The lower left corner (by reference).</param>
        /// <returns><see langword="true"/> if lower left corner computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryLowerLeftCorner(IxtadorShape shape, IxtadorPoint lowerLeftCorner)
        {
            // The corner point is filled in place by the helper; the return value tells whether a
            // corner was computed.
            return IxtadorManipulator.BoundaryLowerLeftCorner(((IxtadorPolarArray)shape).ShapeCollection, lowerLeftCorner);
        }

        /// <summary>
        /// Gets the upper right corner.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="upperRightCorner">The upper right corner (by reference).</param>
        /// <returns><see langword="true"/> if upper right corner computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryUpperRightCorner(IxtadorShape shape, IxtadorPoint upperRightCorner)
        {
            return IxtadorManipulator.BoundaryUpperRightCorner(((IxtadorPolarArray)shape).ShapeCollection, upperRightCorner);
        }

        /// <summary>
        /// Computes the shape boundary.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="shapeBoundary">The shape boundary (by reference).</param>
        /// <returns><see langword="true"/> if shape boundary computed. Otherwise <see langword="false"/>.</returns>
        public bool Boundary(IxtadorShape shape, IxtadorRectangle shapeBoundary)
        {
            return IxtadorManipulator.Boundary(((IxtadorPolarArray)shape).ShapeCollection, shapeBoundary);
        }

        /// <summary>
        /// Computes the shape boundary width.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="width">The width.</param>
        /// <returns><see langword="true"/> if shape boundary width computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryWidth(IxtadorShape shape, ref float width)
        {
            return IxtadorManipulator.BoundaryWidth(((IxtadorPolarArray)shape).ShapeCollection, ref width);
        }

        /// <summary>
        /// Computes the shape boundary height.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="height">The height.</param>
        /// <returns><see langword="true"/> if shape boundary height computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryHeight(IxtadorShape shape, ref float height)
        {
            return IxtadorManipulator.BoundaryHeight(((IxtadorPolarArray)shape).ShapeCollection, ref height);
        }

        #endregion
    }
}
