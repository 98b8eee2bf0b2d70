using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

namespace Ixtador.Framework.Shapes.Manipulator
{
    /// <summary>
    /// Image Manipulator
    /// </summary>
    public sealed class ImageManipulator: IShapeManipulator
    {
        #region Constructors
        #region Constructors -> public

        public ImageManipulator()
        {
        }

        #endregion
        #endregion
        #region IManipulator

        public IxtadorManipulatorType ManipulatorType
        {
            get { return IxtadorManipulatorType.Image; }
        }

        /// <summary>
        /// Clone a shape 
        /// </summary>
        /// <param name="shape">Source shape </param>
        /// <returns>Clone of the source shape </returns>
        public IxtadorShape Clone(IxtadorShape shape)
        {
            // The copy is created through the engine as an image shape and then filled from the
            // source. Passing a shape that is not a IxtadorImage throws InvalidCastException.
            IxtadorShape copy = IxtadorShapeEngine.CreateShape(IxtadorShapeType.Image);

            ((IxtadorImage)copy).CloneFrom((IxtadorImage)shape);

            return copy;
        }

        /// <summary>
        /// Move a shape
        /// </summary>
        /// <param name="shape">The shape to be moved</param>
        /// <param name="dx">Shift for the x-coordinate </param>
        /// <param name="dy">Shift for the y-coodinate</param>
        public void Move(IxtadorShape shape, float dx, float dy)
        {
            // Every method casts directly, so the manipulator accepts only IxtadorImage shapes.
            // Any other shape fails with InvalidCastException.
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(point != null);

            //
            // Update the reference vector
            //

            IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(referenceVector != null);

            // Height is laid along the local x axis and then turned by YAngle about the start
            // point. So the reference vector ends Height units from the start point in the
            // direction of YAngle, and a negative Height places it on the opposite side.
            IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

            // The reference vector and end point are rebuilt from the stored start point, height,
            // width and angles on every call. The transform is then applied to these three points,
            // and the angles are read back from the transformed geometry rather than adjusted
            // arithmetically.
            IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

            //
            // Update the end point
            //

            IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(endPoint != null);

            // The end point is offset by Width times the absolute aspect ratio along x and by
            // Width along y. The x part therefore depends on OriginalAspectRatio and not on
            // Height, and only the magnitude of the ratio is used, so a negative ratio gives the
            // same offset as a positive one.
            IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

            IxtadorPoint.Rotate(endPoint, image.YAngle, point);

            //
            // Move the image to the new location
            //

            IxtadorPoint.AddVector(point, dx, dy);

            IxtadorPoint.AddVector(referenceVector, dx, dy);

            IxtadorPoint.AddVector(endPoint, dx, dy);

            //
            // Update the shape
            //

            image.StartPoint = IxtadorPoint.CreateNew(point);

            // The argument order of AngleBetween follows the sign of Height. With a negative
            // height the reference vector points back along the axis, so the operands are swapped
            // to recover the same YAngle that was used to build it.
            if (image.Height < 0.0f)
            {
                image.YAngle = IxtadorPoint.AngleBetween(referenceVector, point);
            }
            else
            {
                image.YAngle = IxtadorPoint.AngleBetween(point, referenceVector);
            }

            // XAngle is stored relative to YAngle: the absolute angle of the start-to-end vector
            // minus YAngle, offset by RadAngleinPlane and negated. Both angles must be recomputed
            // together after any transform, and YAngle must be assigned before this line, because
            // the subtraction reads the value just written.
            image.XAngle = -(IxtadorPoint.AngleBetween(point, endPoint) - image.YAngle - IxtadorPoint.RadAngleinPlane);
        }

        /// <summary>
        /// Rotate a shape
        /// </summary>
        /// <param name="shape">The shape to be rotated</param>
        /// <param name="angle">The angle (in rad) to be rotated </param>
        public void Rotate(IxtadorShape shape, float angle)
        {
            IxtadorImage image = (IxtadorImage)shape;


            IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(point != null);

            //
            // Update the reference vector
            //

            IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(referenceVector != null);

            IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

            IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

            //
            // Update the end point
            //

            IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(endPoint != null);

            IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

            IxtadorPoint.Rotate(endPoint, image.YAngle, point);
            
            //
            // Rotate the image
            //

            IxtadorPoint.Rotate(point, angle);

            IxtadorPoint.Rotate(referenceVector, angle);

            IxtadorPoint.Rotate(endPoint, angle);

            //
            // Update the shape
            //

            image.StartPoint = IxtadorPoint.CreateNew(point);

            if (image.Height < 0.0f)
            {
                image.YAngle = IxtadorPoint.AngleBetween(referenceVector, point);
            }
            else
            {
                image.YAngle = IxtadorPoint.AngleBetween(point, referenceVector);
            }

            image.XAngle = -(IxtadorPoint.AngleBetween(point, endPoint) - image.YAngle - IxtadorPoint.RadAngleinPlane);
        }

        /// <summary>
        /// Rotate a shape
        /// </summary>
        /// <param name="shape">Shape to be rotated</param>
        /// <param name="angle">Angle to be rotated </param>
        /// <param name="refPoint">Reference point for rotation</param>
        public void Rotate(IxtadorShape shape, float angle, IxtadorPoint refPoint)
        {
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(point != null);

            //
            // Update the reference vector
            //

            IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(referenceVector != null);

            IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

            IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

            //
            // Update the end point
            //

            IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(endPoint != null);

            IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

            IxtadorPoint.Rotate(endPoint, image.YAngle, point);

            //
            // Rotate the image
            //

            IxtadorPoint.Rotate(point, angle, refPoint);

            IxtadorPoint.Rotate(referenceVector, angle, refPoint);

            IxtadorPoint.Rotate(endPoint, angle, refPoint);

            //
            // Update the shape
            //

            image.StartPoint = IxtadorPoint.CreateNew(point);

            if (image.Height < 0.0f)
            {
                image.YAngle = IxtadorPoint.AngleBetween(referenceVector, point);
            }
            else
            {
                image.YAngle = IxtadorPoint.AngleBetween(point, referenceVector);
            }

            image.XAngle = -(IxtadorPoint.AngleBetween(point, endPoint) - image.YAngle - IxtadorPoint.RadAngleinPlane);
        }

        /// <summary>
        /// Scale a shape
        /// </summary>
        /// <param name="shape">The shape to be scaled </param>
        /// <param name="scaleFactor">The scale factor</param>
        public void Scale(IxtadorShape shape, float scaleFactor)
        {
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(point != null);

            //
            // Update the reference vector
            //

            IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(referenceVector != null);

            IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

            IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

            //
            // Update the end point
            //

            IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(endPoint != null);

            IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

            IxtadorPoint.Rotate(endPoint, image.YAngle, point);
            
            //
            // Scale the image
            //

            IxtadorPoint.Scale(point, scaleFactor);

            IxtadorPoint.Scale(referenceVector, scaleFactor);

            IxtadorPoint.Scale(endPoint, scaleFactor);

            // The sign of Height and Width is recorded here because Distance always yields a
            // magnitude, and this flag restores the original orientation on the rescaled size.
            bool heightIsNegative = image.Height < 0.0f;

            bool widthIsNegative = image.Width < 0.0f;

            //
            // Update the shape
            //

            image.StartPoint = IxtadorPoint.CreateNew(point);

            if (image.Height < 0.0f)
            {
                image.YAngle = IxtadorPoint.AngleBetween(referenceVector, point);
            }
            else
            {
                image.YAngle = IxtadorPoint.AngleBetween(point, referenceVector);
            }

            image.XAngle = -(IxtadorPoint.AngleBetween(point, endPoint) - image.YAngle - IxtadorPoint.RadAngleinPlane);

            // Height becomes the distance from the new start point to the new reference vector,
            // with the original sign reapplied. For example, a height of -10 scaled by 2 gives a
            // distance of 20 and an ActualHeight of -20.
            if (heightIsNegative)
            {
                image.ActualHeight = -IxtadorPoint.Distance(point, referenceVector);
            }
            else
            {
                image.ActualHeight = IxtadorPoint.Distance(point, referenceVector);
            }

            // The width is measured with the three-argument Distance, which takes YAngle as its
            // direction, not as the straight start-to-end length. This matters because the end
            // point carries the aspect-ratio offset along x.
            if (widthIsNegative)
            {
                image.ActualWidth = -IxtadorPoint.Distance(point, image.YAngle, endPoint);
            }
            else
            {
                image.ActualWidth = IxtadorPoint.Distance(point, image.YAngle, endPoint);
            }

            // A negative uniform factor mirrors through the origin. This branch then negates both
            // sizes and turns YAngle by RadAngleinPlane so that the stored orientation follows the
            // flip. It runs after the Actual values are set, so it negates the freshly computed
            // sizes.
            if (scaleFactor < 0.0f)
            {
                image.ActualHeight = -image.Height;

                image.YAngle = image.YAngle + IxtadorPoint.RadAngleinPlane;

                image.ActualWidth = -image.Width;
            }
        }

        /// <summary>
        /// Scale a shape
        /// </summary>
        /// <param name="shape">The shape to be scaled</param>
        /// <param name="scaleX">The scale factor in the x-direction</param>
        /// <param name="scaleY">The scale factor in the y-direction </param>
        public void Scale(IxtadorShape shape, float scaleX, float scaleY)
        {
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(point != null);

            //
            // Update the reference vector
            //

            IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(referenceVector != null);

            IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

            IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

            //
            // Update the end point
            //

            IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(endPoint != null);

            IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

            IxtadorPoint.Rotate(endPoint, image.YAngle, point);
            
            //
            // Scale the image
            //

            IxtadorPoint.Scale(point, scaleX, scaleY);

            IxtadorPoint.Scale(referenceVector, scaleX, scaleY);

            IxtadorPoint.Scale(endPoint, scaleX, scaleY);

            bool heightIsNegative = image.Height < 0.0f;

            bool widthIsNegative = image.Width < 0.0f;

            //
            // Update the shape
            //

            image.StartPoint = IxtadorPoint.CreateNew(point);

            if (image.Height < 0.0f)
            {
                image.YAngle = IxtadorPoint.AngleBetween(referenceVector, point);
            }
            else
            {
                image.YAngle = IxtadorPoint.AngleBetween(point, referenceVector);
            }

            image.XAngle = -(IxtadorPoint.AngleBetween(point, endPoint) - image.YAngle - IxtadorPoint.RadAngleinPlane);

            if (heightIsNegative)
            {
                image.ActualHeight = -IxtadorPoint.Distance(point, referenceVector);
            }
            else
            {
                image.ActualHeight = IxtadorPoint.Distance(point, referenceVector);
            }

            if (widthIsNegative)
            {
                image.ActualWidth = -IxtadorPoint.Distance(point, image.YAngle, endPoint);
            }
            else
            {
                image.ActualWidth = IxtadorPoint.Distance(point, image.YAngle, endPoint);
            }

            // With independent factors, a negative scaleX flips the height axis and its angle,
            // while a negative scaleY flips only the width. A factor of zero is not negative and
            // takes neither branch.
            if (scaleX < 0.0f)
            {
                image.ActualHeight = -image.Height;

                image.YAngle = image.YAngle + IxtadorPoint.RadAngleinPlane;
            }

            if (scaleY < 0.0f)
            {
                image.ActualWidth = -image.Width;
            }
        }

        /// <summary>
        /// Scale a shape
        /// </summary>
        /// <param name="shape">The shape to be scaled</param>
        /// <param name="scaleX">The scale factor in the x-direction</param>
        /// <param name="scaleY">The scale factor in the y-direction</param>
        /// <param name="refPoint">The reference point for scaling</param>
        public void Scale(IxtadorShape shape, float scaleX, float scaleY, IxtadorPoint refPoint)
        {
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(point != null);

            //
            // Update the reference vector
            //

            IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(referenceVector != null);

            IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

            IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

            //
            // Update the end point
            //

            IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

            Debug.Assert(endPoint != null);

            IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

            IxtadorPoint.Rotate(endPoint, image.YAngle, point);

            //
            // Scale the image
            //

            IxtadorPoint.Scale(point, scaleX, scaleY, refPoint);

            IxtadorPoint.Scale(referenceVector, scaleX, scaleY, refPoint);

            IxtadorPoint.Scale(endPoint, scaleX, scaleY, refPoint);

            bool heightIsNegative = image.Height < 0.0f;

            bool widthIsNegative = image.Width < 0.0f;

            //
            // Update the shape
            //

            image.StartPoint = IxtadorPoint.CreateNew(point);

            if (image.Height < 0.0f)
            {
                image.YAngle = IxtadorPoint.AngleBetween(referenceVector, point);
            }
            else
            {
                image.YAngle = IxtadorPoint.AngleBetween(point, referenceVector);
            }

            image.XAngle = -(IxtadorPoint.AngleBetween(point, endPoint) - image.YAngle - IxtadorPoint.RadAngleinPlane);

            if (heightIsNegative)
            {
                image.ActualHeight = -IxtadorPoint.Distance(point, referenceVector);
            }
            else
            {
                image.ActualHeight = IxtadorPoint.Distance(point, referenceVector);
            }

            if (widthIsNegative)
            {
                image.ActualWidth = -IxtadorPoint.Distance(point, image.YAngle, endPoint);
            }
            else
            {
                image.ActualWidth = IxtadorPoint.Distance(point, image.YAngle, endPoint);
            }

            if (scaleX < 0.0f)
            {
                image.ActualHeight = -image.Height;

                image.YAngle = image.YAngle + IxtadorPoint.RadAngleinPlane;
            }

            if (scaleY < 0.0f)
            {
                image.ActualWidth = -image.Width;
            }
        }

        /// <summary>
        /// Transforming an image is not supported; always returns null
        /// </summary>
        public IxtadorShape Transform(IxtadorShape shape, float a, float b, float c, float d, float xShift, float yShift)
        {
            // The general affine transform is not applied to images. Callers must handle a null
            // result.
            return null;
        }

        /// <summary>
        /// Check if a point is on the shape
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="point">The point</param>
        /// <returns>Returns true if the point is on the shape, otherwise false</returns>
        public bool IsPointOnTheShape(IxtadorShape shape, IxtadorPoint point)
        {
            // This method always reports false, no matter where the point is. Hit-testing of
            // images goes through WhereThePointIs or ShortestDistanceFromPoint.
            return false;
        }

        /// <summary>
        /// Where a point is located in a shape
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="point">The point</param>
        /// <returns>Returns the location of the point inside shape</returns>
        public PointLocation WhereThePointIs(IxtadorShape shape, IxtadorPoint point)
        {
            IxtadorImage image = (IxtadorImage)shape;

            // The rectangle is built in the image's unrotated frame: x runs over Height and y runs
            // over Width from the start point. A negative Height or Width gives bounds with max
            // below min, and handling that case is left to CreateNew and InRectangle.
            IxtadorRectangle rectangle = IxtadorRectangle.CreateNew(image.StartPoint.X, image.StartPoint.X + image.Height, image.StartPoint.Y, image.StartPoint.Y + image.Width);

            Debug.Assert(rectangle != null);

            //
            // Check if p is inside the rectangle?
            //

            IxtadorPoint p = IxtadorPoint.CreateNew(point);

            // Instead of rotating the rectangle, the query point is turned back by -YAngle about
            // the start point. This lets an axis-aligned containment test be used. The copy keeps
            // the caller's point unchanged.
            IxtadorPoint.Rotate(p, -image.YAngle, image.StartPoint);

            if (IxtadorRectangle.InRectangle(rectangle, p))
            {
                return PointLocation.Inside;
            }
            else
            {
                return PointLocation.Outside;
            }
        }

        /// <summary>
        /// Check if a shape crosses a rectangle
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="rect">The rectangle</param>
        /// <returns>Returns true if the shape boundaries crosses or touches the rectangle, otherwise false</returns>
        public bool CrossesRectangle(IxtadorShape shape, IxtadorRectangle rect)
        {
            IxtadorImage image = (IxtadorImage)shape;

            // These four corners are the local-frame rectangle, Height by Width, and they do not
            // use the aspect-ratio offset that the transforms and boundary methods apply. So the
            // hit tests and the bounding box can disagree when OriginalAspectRatio is not 1.
            IxtadorPoint[] points = new IxtadorPoint[] { IxtadorPoint.CreateNew(image.StartPoint), IxtadorPoint.CreateNew(image.StartPoint), IxtadorPoint.CreateNew(image.StartPoint), IxtadorPoint.CreateNew(image.StartPoint) };

            IxtadorPoint.AddVector(points[0], image.Height, 0.0f);

            IxtadorPoint.AddVector(points[1], image.Height, image.Width);

            IxtadorPoint.AddVector(points[2], 0.0f, image.Width);

            foreach (IxtadorPoint p in points)
            {
                IxtadorPoint.Rotate(p, image.YAngle, image.StartPoint);
            }

            // The corners go round the image in order, so corner i to corner i + 1 is an edge and
            // the loop tests all four edges against the rectangle.
            for (int i = 0; i < points.Length; i++)
            {
                if (IxtadorRectangle.SegmentIntersectRectangle(rect, points[i], points[(i + 1) % 4]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if a shape resides inside a rectangle
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="rect">The rectangle</param>
        /// <returns>Returns true if the shape is inside the rectangle, otherwise false</returns>
        public bool InsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
        {
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorPoint[] points = new IxtadorPoint[] { IxtadorPoint.CreateNew(image.StartPoint), IxtadorPoint.CreateNew(image.StartPoint), IxtadorPoint.CreateNew(image.StartPoint), IxtadorPoint.CreateNew(image.StartPoint) };

            IxtadorPoint.AddVector(points[0], image.Height, 0.0f);

            IxtadorPoint.AddVector(points[1], image.Height, image.Width);

            IxtadorPoint.AddVector(points[2], 0.0f, image.Width);

            // An image counts as inside only if all four rotated corners lie within rect. The loop
            // stops at the first corner outside.
            bool result = true;

            foreach (IxtadorPoint p in points)
            {
                IxtadorPoint.Rotate(p, image.YAngle, image.StartPoint);

                if (!IxtadorRectangle.InRectangle(rect, p))
                {
                    result = false;

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Check if a shape crosses or resides inside a rectangle
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="rect">The rectangle</param>
        /// <returns>Returns true if the shape crosses the rectangle or its inside, otherwise false</returns>
        public bool CrossesOrInsideRectangle(IxtadorShape shape, IxtadorRectangle rect)
        {
            // The crossing test runs first. The containment test runs only when no crossing is
            // found, because the || operator short-circuits.
            return CrossesRectangle(shape, rect) || InsideRectangle(shape, rect);
        }

        /// <summary>
        /// Compute the shortest distance from a point to a shape
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="point">The point</param>
        /// <returns>Returns the shortest disstance from the point to the shape</returns>
        public float ShortestDistanceFromPoint(IxtadorShape shape, IxtadorPoint point)
        {
            IxtadorImage image = (IxtadorImage)shape;

            IxtadorRectangle rectangle = IxtadorRectangle.CreateNew(image.StartPoint.X, image.StartPoint.X + image.Height, image.StartPoint.Y, image.StartPoint.Y + image.Width);

            Debug.Assert(rectangle != null);

            //
            // See if the point is inside the image
            //

            IxtadorPoint p = IxtadorPoint.CreateNew(point);

            // The query point is brought into the unrotated frame, the same way as in
            // WhereThePointIs. A point inside or on the image returns zero.
            IxtadorPoint.Rotate(p, -image.YAngle, image.StartPoint);

            if (IxtadorRectangle.InRectangle(rectangle, p))
            {
                return 0.0f;
            }

            //
            // Compute the shortest distance from the point to the image
            //

            IxtadorPoint lowerLeft = IxtadorPoint.CreateNew(rectangle.LowerLeftPoint);

            // The corners lowerLeft to upperLeft go around the rectangle in order, so the four segments below
            // are its edges. The distance is measured in the unrotated frame, which is valid
            // because rotation preserves distances.
            IxtadorPoint lowerRight = IxtadorPoint.CreateByCoordinates(rectangle.UpperRightPoint.X, rectangle.LowerLeftPoint.Y);

            IxtadorPoint upperRight = IxtadorPoint.CreateNew(rectangle.UpperRightPoint);

            IxtadorPoint upperLeft = IxtadorPoint.CreateByCoordinates(rectangle.LowerLeftPoint.X, rectangle.UpperRightPoint.Y);

            float shortestDistance = IxtadorPoint.PointToSegmentDistance(p, lowerLeft, lowerRight);

            shortestDistance = Math.Min(IxtadorPoint.PointToSegmentDistance(p, lowerRight, upperRight), shortestDistance);

            shortestDistance = Math.Min(IxtadorPoint.PointToSegmentDistance(p, upperRight, upperLeft), shortestDistance);

            shortestDistance = Math.Min(IxtadorPoint.PointToSegmentDistance(p, upperLeft, lowerLeft), shortestDistance);

            return shortestDistance;
        }

        /// <summary>
        /// Finding the closest point is not supported for images; always returns null
        /// </summary>
        public IxtadorPoint ClosestPointTo(IxtadorShape shape, IxtadorPoint point)
        {
            return null;
        }

        /// <summary>
        /// Obtain the minimum x-coordinate from the shape's boundaries
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="minimumX">A reference variable to receive the minimum x-coordinate</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryMinimumX(IxtadorShape shape, ref float minimumX)
        {
            IxtadorImage image = (IxtadorImage)shape;

            // A null StartPoint means there is nothing to measure. The method returns false and
            // leaves the ref value unchanged.
            if (image.StartPoint != null)
            {

                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                // cornerPoint combines both offsets, Height along x and then the width vector, so
                // it is the corner opposite the start point. Together with the start point, the
                // reference vector and the end point, it gives the four corners of the rotated
                // image.
                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                // The search starts at float.MaxValue so that the first corner always replaces it.
                // Every later comparison then works against a real coordinate.
                minimumX = float.MaxValue;

                if (point.X < minimumX)
                {
                    minimumX = point.X;
                }

                if (referenceVector.X < minimumX)
                {
                    minimumX = referenceVector.X;
                }

                if (cornerPoint.X < minimumX)
                {
                    minimumX = cornerPoint.X;
                }

                if (endPoint.X < minimumX)
                {
                    minimumX = endPoint.X;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obtain the minimum y-coordinate from the shape's boundaries
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="minimumY">A reference variable to receive the minimum y-coordinate</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryMinimumY(IxtadorShape shape, ref float minimumY)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                minimumY = float.MaxValue;

                if (point.Y < minimumY)
                {
                    minimumY = point.Y;
                }

                if (referenceVector.Y < minimumY)
                {
                    minimumY = referenceVector.Y;
                }

                if (cornerPoint.Y < minimumY)
                {
                    minimumY = cornerPoint.Y;
                }

                if (endPoint.Y < minimumY)
                {
                    minimumY = endPoint.Y;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obtain the maximum x-coordinate from the shape's boundaries
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="maximumX">A reference variable to receive the maximum x-coordinate</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryMaximumX(IxtadorShape shape, ref float maximumX)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                maximumX = float.MinValue;

                if (point.X > maximumX)
                {
                    maximumX = point.X;
                }

                if (referenceVector.X > maximumX)
                {
                    maximumX = referenceVector.X;
                }

                if (cornerPoint.X > maximumX)
                {
                    maximumX = cornerPoint.X;
                }

                if (endPoint.X > maximumX)
                {
                    maximumX = endPoint.X;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obtain the maximum y-coordinate from the shape's boundaries
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="maximumY">A reference variable to receive the maximum y-coordinate</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryMaximumY(IxtadorShape shape, ref float maximumY)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                maximumY = float.MinValue;

                if (point.Y > maximumY)
                {
                    maximumY = point.Y;
                }

                if (referenceVector.Y > maximumY)
                {
                    maximumY = referenceVector.Y;
                }

                if (cornerPoint.Y > maximumY)
                {
                    maximumY = cornerPoint.Y;
                }

                if (endPoint.Y > maximumY)
                {
                    maximumY = endPoint.Y;
                }

                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Obtains the lower left corner of the shape's boundary
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="lowerLeftCorner">A reference variable to receive the lower left corner of the shape's boundary</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryLowerLeftCorner(IxtadorShape shape, IxtadorPoint lowerLeftCorner)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                float minimumX = float.MaxValue;

                if (point.X < minimumX)
                {
                    minimumX = point.X;
                }

                if (referenceVector.X < minimumX)
                {
                    minimumX = referenceVector.X;
                }

                if (cornerPoint.X < minimumX)
                {
                    minimumX = cornerPoint.X;
                }

                if (endPoint.X < minimumX)
                {
                    minimumX = endPoint.X;
                }

                float minimumY = float.MaxValue;

                if (point.Y < minimumY)
                {
                    minimumY = point.Y;
                }

                if (referenceVector.Y < minimumY)
                {
                    minimumY = referenceVector.Y;
                }

                if (cornerPoint.Y < minimumY)
                {
                    minimumY = cornerPoint.Y;
                }

                if (endPoint.Y < minimumY)
                {
                    minimumY = endPoint.Y;
                }

                // The result is written into the caller's point object instead of being returned.
                // The caller must pass a non-null point, and on false it is left untouched.
                lowerLeftCorner.X = minimumX;

                lowerLeftCorner.Y = minimumY;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obtains the upper right corner of the shape's boundary
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="upperRightCorner">A reference variable to receive the upper right corner of the shape's boundary</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryUpperRightCorner(IxtadorShape shape, IxtadorPoint upperRightCorner)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                float maximumX = float.MinValue;

                if (point.X > maximumX)
                {
                    maximumX = point.X;
                }

                if (referenceVector.X > maximumX)
                {
                    maximumX = referenceVector.X;
                }

                if (cornerPoint.X > maximumX)
                {
                    maximumX = cornerPoint.X;
                }

                if (endPoint.X > maximumX)
                {
                    maximumX = endPoint.X;
                }

                float maximumY = float.MinValue;

                if (point.Y > maximumY)
                {
                    maximumY = point.Y;
                }

                if (referenceVector.Y > maximumY)
                {
                    maximumY = referenceVector.Y;
                }

                if (cornerPoint.Y > maximumY)
                {
                    maximumY = cornerPoint.Y;
                }

                if (endPoint.Y > maximumY)
                {
                    maximumY = endPoint.Y;
                }

                upperRightCorner.X = maximumX;

                upperRightCorner.Y = maximumY;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obtains the boundary of the shape
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="shapeBoundary">The boundary of the shape</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool Boundary(IxtadorShape shape, IxtadorRectangle shapeBoundary)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                float minimumX = float.MaxValue;

                if (point.X < minimumX)
                {
                    minimumX = point.X;
                }

                if (referenceVector.X < minimumX)
                {
                    minimumX = referenceVector.X;
                }

                if (cornerPoint.X < minimumX)
                {
                    minimumX = cornerPoint.X;
                }

                if (endPoint.X < minimumX)
                {
                    minimumX = endPoint.X;
                }

                float minimumY = float.MaxValue;

                if (point.Y < minimumY)
                {
                    minimumY = point.Y;
                }

                if (referenceVector.Y < minimumY)
                {
                    minimumY = referenceVector.Y;
                }

                if (cornerPoint.Y < minimumY)
                {
                    minimumY = cornerPoint.Y;
                }

                if (endPoint.Y < minimumY)
                {
                    minimumY = endPoint.Y;
                }

                float maximumX = float.MinValue;

                if (point.X > maximumX)
                {
                    maximumX = point.X;
                }

                if (referenceVector.X > maximumX)
                {
                    maximumX = referenceVector.X;
                }

                if (cornerPoint.X > maximumX)
                {
                    maximumX = cornerPoint.X;
                }

                if (endPoint.X > maximumX)
                {
                    maximumX = endPoint.X;
                }

                float maximumY = float.MinValue;

                if (point.Y > maximumY)
                {
                    maximumY = point.Y;
                }

                if (referenceVector.Y > maximumY)
                {
                    maximumY = referenceVector.Y;
                }

                if (cornerPoint.Y > maximumY)
                {
                    maximumY = cornerPoint.Y;
                }

                if (endPoint.Y > maximumY)
                {
                    maximumY = endPoint.Y;
                }

                // This writes into the existing LowerLeftPoint and UpperRightPoint of
                // shapeBoundary, so both must already be non-null.
                shapeBoundary.LowerLeftPoint.X = minimumX;

                shapeBoundary.LowerLeftPoint.Y = minimumY;

                shapeBoundary.UpperRightPoint.X = maximumX;

                shapeBoundary.UpperRightPoint.Y = maximumY;

                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Obtains the width of the shape bounded by the boundaries
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="width">A reference variable to receive the width of the shape bounded by the boundaries</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryWidth(IxtadorShape shape, ref float width)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                float minimumX = float.MaxValue;

                if (point.X < minimumX)
                {
                    minimumX = point.X;
                }

                if (referenceVector.X < minimumX)
                {
                    minimumX = referenceVector.X;
                }

                if (cornerPoint.X < minimumX)
                {
                    minimumX = cornerPoint.X;
                }

                if (endPoint.X < minimumX)
                {
                    minimumX = endPoint.X;
                }

                float maximumX = float.MinValue;

                if (point.X > maximumX)
                {
                    maximumX = point.X;
                }

                if (referenceVector.X > maximumX)
                {
                    maximumX = referenceVector.X;
                }

                if (cornerPoint.X > maximumX)
                {
                    maximumX = cornerPoint.X;
                }

                if (endPoint.X > maximumX)
                {
                    maximumX = endPoint.X;
                }

                // The width of the axis-aligned bounding box of the rotated corners. For a 10 by
                // 20 image turned a quarter turn, this gives roughly the other side length.
                width = maximumX - minimumX;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obtains the height of the shape bounded by the boundaries
        /// </summary>
        /// <param name="shape">The shape</param>
        /// <param name="height">A reference variable to receive the height of the shape bounded by the boundaries</param>
        /// <returns>Returns true if there are boundaries to compute, otherwise false</returns>
        public bool BoundaryHeight(IxtadorShape shape, ref float height)
        {
            IxtadorImage image = (IxtadorImage)shape;

            if (image.StartPoint != null)
            {
                IxtadorPoint point = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint referenceVector = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint cornerPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(referenceVector, image.Height, 0.0f);

                IxtadorPoint.Rotate(referenceVector, image.YAngle, point);

                IxtadorPoint endPoint = IxtadorPoint.CreateNew(image.StartPoint);

                IxtadorPoint.AddVector(endPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(endPoint, image.YAngle, point);

                IxtadorPoint.AddVector(cornerPoint, image.Height, 0.0f);

                IxtadorPoint.AddVector(cornerPoint, (float)(image.Width * Math.Abs(image.OriginalAspectRatio)), image.Width);

                IxtadorPoint.Rotate(cornerPoint, image.YAngle, point);

                float minimumY = float.MaxValue;

                if (point.Y < minimumY)
                {
                    minimumY = point.Y;
                }

                if (referenceVector.Y < minimumY)
                {
                    minimumY = referenceVector.Y;
                }

                if (cornerPoint.Y < minimumY)
                {
                    minimumY = cornerPoint.Y;
                }

                if (endPoint.Y < minimumY)
                {
                    minimumY = endPoint.Y;
                }

                float maximumY = float.MinValue;

                if (point.Y > maximumY)
                {
                    maximumY = point.Y;
                }

                if (referenceVector.Y > maximumY)
                {
                    maximumY = referenceVector.Y;
                }

                if (cornerPoint.Y > maximumY)
                {
                    maximumY = cornerPoint.Y;
                }

                if (endPoint.Y > maximumY)
                {
                    maximumY = endPoint.Y;
                }

                height = maximumY - minimumY;

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
