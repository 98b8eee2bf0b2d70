using System.Collections.Generic;

namespace Ixtador.Framework.Shapes.Manipulator
{
    /// <summary>
    /// Class RectangularArrayManipulator represents the Rectangular Array shape manipulator.
    /// </summary>
    public sealed class RectangularArrayManipulator : IShapeManipulator
    {
        #region IShapeManipulator Implementation

        /// <summary>
        /// Initializes a new instance of the <see cref="RectangularArrayManipulator"/> class.
        /// </summary>
        public RectangularArrayManipulator()
        {
        }

        /// <summary>
        /// Gets the type of the manipulator.
        /// This can be used to determine the real type of the given manipulator.
        /// </summary>
        /// <value>The type of the manipulator<see cref="IxtadorManipulatorType"/>.</value>
        public IxtadorManipulatorType ManipulatorType => IxtadorManipulatorType.RectangularArray;

        /// <summary>
        /// Clones the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns>The cloned shape.</returns>
        public IxtadorShape Clone(IxtadorShape shape)
        {
            // A fresh rectangular array is made through the factory and then filled from the
            // source, so the copy gets its own state and not the source's references.
            IxtadorShape copy = IxtadorShapeFactory.Create(IxtadorShapeType.RectangularArray);
            // The copy is filled from the source; the returned shape is the new instance.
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
            // The cast throws InvalidCastException if the shape is not a rectangular array, so
            // callers must pair this manipulator only with rectangular array shapes.
            IxtadorRectangularArray aRectArray = (IxtadorRectangularArray)shape;
            // Only the origin moves; the rows and columns are rebuilt relative to it by Update, so
            // the spacing stays the same.
            aRectArray.Origin.Move(dx, dy);
            aRectArray.Update();
        }

        /// <summary>
        /// Rotates the specified shape (DEGREES).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="angle">The rotation angle in DEGREES.</param>
        public void Rotate(IxtadorShape shape, float angle)
        {
            IxtadorRectangularArray aRectArray = (IxtadorRectangularArray)shape;
            // The origin is rotated and the angle is increased by the same amount, so the grid
            // turns as a whole; rotating the origin alone would leave the rows at their old
            // heading.
            aRectArray.Origin.Rotate(angle);
            // Angle accumulates with no wrap; for example, 350 plus 20 gives 370, not 10.
            aRectArray.Angle += angle;
            aRectArray.Update();
        }

        /// <summary>
        /// Rotates shape by a specified angle DEGREES) about a specified reference point.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="angle">The rotation angle in DEGREES.</param>
        /// <param name="refPoint">The reference point.</param>
        public void Rotate(IxtadorShape shape, float angle, IxtadorPoint refPoint)
        {
            IxtadorRectangularArray aRectArray = (IxtadorRectangularArray)shape;
            // The origin turns about the reference point and the grid heading changes by the same
            // angle, so the whole layout orbits the reference point.
            aRectArray.Origin.Rotate(angle, refPoint);
            aRectArray.Angle += angle;
            // Update runs after both the origin and the angle have changed, so the elements are
            // rebuilt from a consistent state.
            aRectArray.Update();
        }

        /// <summary>
        /// Scales the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="scaleFactor">The scale factor.</param>
        public void Scale(IxtadorShape shape, float scaleFactor)
        {
            IxtadorRectangularArray aRectArray = (IxtadorRectangularArray)shape;
            // The element spacing is scaled with the origin; for example, RepeatX 10 with factor 2
            // becomes 20, so the gaps grow in proportion.
            aRectArray.Origin.Scale(scaleFactor);
            aRectArray.RepeatY *= scaleFactor;
            aRectArray.RepeatX *= scaleFactor;
            aRectArray.Update();
        }

        /// <summary>
        /// Scales the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="scaleX">The scale factor on horizontal axis.</param>
        /// <param name="scaleY">The scale factor on vertical axis.</param>
        public void Scale(IxtadorShape shape, float scaleX, float scaleY)
        {
            IxtadorRectangularArray aRectArray = (IxtadorRectangularArray)shape;
            aRectArray.Origin.Scale(scaleX, scaleY);
            // Spacing is scaled per axis: RepeatX by scaleX and RepeatY by scaleY. A negative
            // factor makes the spacing negative.
            aRectArray.RepeatX *= scaleX;
            aRectArray.RepeatY *= scaleY;
            aRectArray.Update();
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
            IxtadorRectangularArray aRectArray = (IxtadorRectangularArray)shape;
            // The origin is scaled about the reference point, while the spacing uses only the
            // factors, because spacing is a length and not a position.
            aRectArray.Origin.Scale(scaleX, scaleY, refPoint);
            aRectArray.RepeatX *= scaleX;
            aRectArray.RepeatY *= scaleY;
            aRectArray.Update();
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
            // The test is delegated to the elements generated by the last Update.
            IEnumerable<IxtadorShape> collection = ((IxtadorRectangularArray)shape).ShapeCollection;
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
            IEnumerable<IxtadorShape> collection = ((IxtadorRectangularArray)shape).ShapeCollection;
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
            IEnumerable<IxtadorShape> collection = ((IxtadorRectangularArray)shape).ShapeCollection;
            foreach (var element in collection)
            {
                // The result is false as soon as any one element lies outside the rectangle, so the
                // whole grid has to fit; an empty collection gives false.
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
            IEnumerable<IxtadorShape> collection = ((IxtadorRectangularArray)shape).ShapeCollection;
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
            IEnumerable<IxtadorShape> collection = ((IxtadorRectangularArray)shape).ShapeCollection;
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
            IEnumerable<IxtadorShape> collection = ((IxtadorRectangularArray)shape).ShapeCollection;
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
                // The distance is measured from the returned point itself; ties keep the first
                // element found.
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
            // helper, so the bounds cover the elements and not the origin alone.
            return IxtadorManipulator.BoundaryMinimumX(((IxtadorRectangularArray)shape).ShapeCollection, ref minimumX);
        }

        /// <summary>
        /// Determines the minimum boundary measurement of the shape (y component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="minimumY">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null y component. Otherwise false.</returns>
        public bool BoundaryMinimumY(IxtadorShape shape, ref float minimumY)
        {
            return IxtadorManipulator.BoundaryMinimumY(((IxtadorRectangularArray)shape).ShapeCollection, ref minimumY);
        }

        /// <summary>
        /// Determines the maximum boundary measurement of the shape (x component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="maximumX">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null x component. Otherwise false.</returns>
        public bool BoundaryMaximumX(IxtadorShape shape, ref float maximumX)
        {
            return IxtadorManipulator.BoundaryMaximumX(((IxtadorRectangularArray)shape).ShapeCollection, ref maximumX);
        }

        /// <summary>
        /// Determines the maximum boundary measurement of the shape (y component).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="maximumY">The value.</param>
        /// <returns><see langword="true"/> if it is computed a not-null y component. Otherwise false.</returns>
        public bool BoundaryMaximumY(IxtadorShape shape, ref float maximumY)
        {
            return IxtadorManipulator.BoundaryMaximumY(((IxtadorRectangularArray)shape).ShapeCollection, ref maximumY);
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
            return IxtadorManipulator.BoundaryLowerLeftCorner(((IxtadorRectangularArray)shape).ShapeCollection, lowerLeftCorner);
        }

        /// <summary>
        /// Gets the upper right corner.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="upperRightCorner">The upper right corner (by reference).</param>
        /// <returns><see langword="true"/> if upper right corner computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryUpperRightCorner(IxtadorShape shape, IxtadorPoint upperRightCorner)
        {
            return IxtadorManipulator.BoundaryUpperRightCorner(((IxtadorRectangularArray)shape).ShapeCollection, upperRightCorner);
        }

        /// <summary>
        /// Computes the shape boundary.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="shapeBoundary">The shape boundary (by reference).</param>
        /// <returns><see langword="true"/> if shape boundary computed. Otherwise <see langword="false"/>.</returns>
        public bool Boundary(IxtadorShape shape, IxtadorRectangle shapeBoundary)
        {
            return IxtadorManipulator.Boundary(((IxtadorRectangularArray)shape).ShapeCollection, shapeBoundary);
        }

        /// <summary>
        /// Computes the shape boundary width.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="width">The width.</param>
        /// <returns><see langword="true"/> if shape boundary width computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryWidth(IxtadorShape shape, ref float width)
        {
            return IxtadorManipulator.BoundaryWidth(((IxtadorRectangularArray)shape).ShapeCollection, ref width);
        }

        /// <summary>
        /// Computes the shape boundary height.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="height">The height.</param>
        /// <returns><see langword="true"/> if shape boundary height computed. Otherwise <see langword="false"/>.</returns>
        public bool BoundaryHeight(IxtadorShape shape, ref float height)
        {
            return IxtadorManipulator.BoundaryHeight(((IxtadorRectangularArray)shape).ShapeCollection, ref height);
        }

        #endregion
    }
}
