/*
 * Keeps a Bezier rotoscoping shape as a set of keyframes, each a RotoFrame stored under its frame
 * index, and exposes the current frame's points for editing. Frames between keyframes are built on
 * demand, either by holding the previous keyframe or by blending the two surrounding keyframes
 * point by point. Keyframes are kept slot-aligned: slot i means the same point in every keyframe,
 * and a point absent from a keyframe stays there as a disabled slot. Editing methods call
 * CreateKeyFrame for the current frame first, so a change made on a generated frame stores it as a
 * new keyframe. Hit tests sample each cubic segment into short chords and measure the cursor's
 * distance to them; splitting uses De Casteljau subdivision.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalvaVik {
    /// <summary>
    /// A keyframed rotoscoping mask made of RotoPoints.
    /// </summary>
    public class RotoMask {
        #region private variables

        /// <summary>
        /// Stored keyframes by frame index. Add, Remove and SplitSegment insert or remove a slot in
        /// every entry at once, which keeps the slot indexes aligned across keyframes.
        /// </summary>
        private Dictionary<int, RotoFrame> rotoFrames = new Dictionary<int, RotoFrame>();

        /// <summary>
        /// Frame shown for the current frame. It is either the stored keyframe object itself, so
        /// edits reach the dictionary, or a generated frame that nothing else references.
        /// </summary>
        private RotoFrame rotoFrame;

        /// <summary>
        /// CreateKeyFrame finds this point by its index in rotoFrame and then re-points it into the
        /// new keyframe. That only works while the selection belongs to rotoFrame.
        /// </summary>
        private RotoPoint selectedRotoPoint = null;
        // side of the hit box around the mouse position
        private double rotoPointCheckSize = 7;
        // check radius around line
        private double lineCheckDistance = 5; 

        // number of curve points used when checking for a line hit
        const double HitCurveSegments = 20.0;
        // number of curve points when checking for an exact line hit
        const double ExactHitCurveSegments = 200.0;

        private bool positive;
        private int frame;

        private RotoMaskType type;
        private RotoMaskMode mode;
        private RotoMaskInterpolation interpolation;

        private decimal blurStdDev;
        private decimal expansion = 0;

        #endregion

        #region public properties

        public RotoFrame RotoFrame {
            get {
                return rotoFrame;
            }
            set {
                rotoFrame = value;
            }
        }

        public Dictionary<int, RotoFrame> RotoFrames {
            get {
                return rotoFrames;
            }
        }

        public bool Positive {
            get {
                return positive;
            }
            set {
                positive = value;
            }
        }

        /// <summary>
        /// The setter rebuilds the current frame from the keyframes. A generated frame is not
        /// stored, and the selection is not moved into it.
        /// </summary>
        public int Frame {
            get {
                return frame;
            }
            set {
                frame = value;
                rotoFrame = KeyFramedFrame(frame);
            }
        }

        /// <summary>
        /// RotoPoint currently selected.
        /// </summary>
        public RotoPoint SelectedRotoPoint {
            get {
                return selectedRotoPoint;
            }
            set {
                selectedRotoPoint = value;
            }
        }

        /// <summary>
        /// Side of the hit box around the mouse position.
        /// </summary>
        public double RotoPointCheckSize {
            get {
                return rotoPointCheckSize;
            }
            set {
                rotoPointCheckSize = value;
            }
        }

        /// <summary>
        /// Check radius around line.
        /// </summary>
        public double LineCheckDistance {
            get {
                return lineCheckDistance;
            }
            set {
                lineCheckDistance = value;
            }
        }

        /// <summary>
        /// The maximum number of rotoscoping points in all frames being kept.
        /// </summary>
        public int MaxCount {
            // Largest slot count over all stored keyframes, disabled slots included. Because the
            // constructor adds keyframe 0, there is at least one entry unless it is removed.
            get {
                int max = 0;
                foreach(KeyValuePair<int, RotoFrame> kvp in rotoFrames)
                    if(kvp.Value.RotoPoints.Count > max)
                        max = kvp.Value.RotoPoints.Count;
                return max;
            }//get
        }//MaxCount

        /// <summary>
        /// The number of rotoscoping points kept for the current frame.
        /// </summary>
        public int Count {
            // Counts the current frame's slots, enabled or not, so it can exceed the number of
            // visible points.
            get {
                return rotoFrame.RotoPoints.Count;
            }
        }

        /// <summary>
        /// Returns the rotoscoping point at the specified index for the current frame.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public RotoPoint this[int index] {
            get {
                // The index is a slot index. It is valid across aligned keyframes and may point to
                // a disabled slot.
                return rotoFrame.RotoPoints[index];
            }
            set {
                rotoFrame.RotoPoints[index] = value;
            }
        }//indexOperator

        public RotoMaskType Type {
            get {
                return type;
            }
            set {
                type = value;
            }
        }

        public RotoMaskMode Mode {
            get {
                return mode;
            }
            set {
                mode = value;
            }
        }

        /// <summary>
        /// Changing this does not rebuild rotoFrame. The new mode takes effect the next time a
        /// frame is generated, for example through Frame or CreateKeyFrame.
        /// </summary>
        public RotoMaskInterpolation Interpolation {
            get {
                return interpolation;
            }
            set {
                interpolation = value;
            }
        }

        /// <summary>
        /// Defines the standard deviation used for blurring the roto mask, in percent of the frame's height.
        /// </summary>
        public decimal BlurStdDev {
            get {
                return blurStdDev;
            }
            set {
                blurStdDev = value;
            }
        }

        /// <summary>
        /// Dilates the roto mask by a diameter in percent of the frame's height.
        /// </summary>
        public decimal Expansion {
            get {
                return expansion;
            }
            set {
                expansion = value;
            }
        }

        #endregion


        /// <summary>
        /// Starts with an empty keyframe 0. PreviousKeyFrameIndex stops its downward search at 0,
        /// so while this entry exists every later frame has a previous keyframe to hold or
        /// interpolate from.
        /// </summary>
        public RotoMask() {
            rotoFrames.Add(0, new RotoFrame());
            rotoFrame = rotoFrames[0];
        }


        #region private methods

        /// <summary>
        /// Evaluates one coordinate pair of a cubic Bezier in polynomial form, a t^3 + b t^2 + c t
        /// + p0. The coefficients come from the four control points. At t = 0 the result is p0, and
        /// at t = 1 it is p0 + c + b + a, which reduces to p3.
        /// </summary>
        private void Bezier(out double xt, out double yt, double p0X, double p0Y,
            double p1X, double p1Y, double p2X, double p2Y, double p3X, double p3Y,
            double t) {
            double ax, bx, cx;
            cx = 3.0 * (p1X - p0X);
            bx = 3.0 * (p2X - p1X) - cx;
            ax = p3X - p0X - cx - bx;
            xt = ax * (t * t * t) + bx * (t * t) + cx * t + p0X;

            double ay, by, cy;
            cy = 3.0 * (p1Y - p0Y);
            by = 3.0 * (p2Y - p1Y) - cy;
            ay = p3Y - p0Y - cy - by;
            yt = ay * (t * t * t) + by * (t * t) + cy * t + p0Y;
        }//Bezier

        /// <summary>
        /// Coarse hit test for the segment from rp1 to rp2. It uses rp1's outgoing handle (B2) and
        /// rp2's incoming handle (B1). The curve is cut into 20 chords, and the first chord closer
        /// than lineCheckDistance wins. hPos is that chord's middle parameter: chord 3 spans t 0.15
        /// to 0.2, giving 0.175. On a miss hPos is NaN.
        /// </summary>
        private bool HitCurve(double x, double y, RotoPoint rp1, RotoPoint rp2, out double hPos) {
            double t1, t2;
            double bx1, by1, bx2, by2;
            for(int i = 0; i < HitCurveSegments; i++) {
                t1 = i * (1.0 / HitCurveSegments);
                t2 = (i + 1) * (1.0 / HitCurveSegments);
                Bezier(out bx1, out by1, rp1.X, rp1.Y, rp1.AbsB2X, rp1.AbsB2Y,
                    rp2.AbsB1X, rp2.AbsB1Y, rp2.X, rp2.Y, t1);
                Bezier(out bx2, out by2, rp1.X, rp1.Y, rp1.AbsB2X, rp1.AbsB2Y,
                    rp2.AbsB1X, rp2.AbsB1Y, rp2.X, rp2.Y, t2);
                if(DistanceToLineSegment(x, y, new RotoPoint(bx1, by1),
                    new RotoPoint(bx2, by2)) < lineCheckDistance) {
                    hPos = (t1 + t2) / 2.0;
                    return true;
                }
            }//for
            hPos = Double.NaN;
            return false;
        }//HitCurve

        /// <summary>
        /// Fine version of HitCurve. It checks all 200 chords and keeps the closest one rather than
        /// the first, so the reported parameter has a resolution of 0.005. It still reports a miss,
        /// with NaN, when even the closest chord is not within lineCheckDistance.
        /// </summary>
        private bool HitCurveExact(double x, double y, RotoPoint rp1, RotoPoint rp2, out double hPos) {
            double t1, t2;
            double bx1, by1, bx2, by2;
            double minDist = double.MaxValue;
            double minPos = double.NaN;
            for(int i = 0; i < ExactHitCurveSegments; i++) {
                t1 = i * (1.0 / ExactHitCurveSegments);
                t2 = (i + 1) * (1.0 / ExactHitCurveSegments);
                Bezier(out bx1, out by1, rp1.X, rp1.Y, rp1.AbsB2X, rp1.AbsB2Y,
                    rp2.AbsB1X, rp2.AbsB1Y, rp2.X, rp2.Y, t1);
                Bezier(out bx2, out by2, rp1.X, rp1.Y, rp1.AbsB2X, rp1.AbsB2Y,
                    rp2.AbsB1X, rp2.AbsB1Y, rp2.X, rp2.Y, t2);
                double d = DistanceToLineSegment(x, y, new RotoPoint(bx1, by1),
                    new RotoPoint(bx2, by2));
                if(d < minDist) {
                    minDist = d;
                    minPos = (t1 + t2) / 2.0;
                }
            }//for
            if(minDist < lineCheckDistance) {
                hPos = minPos;
                return true;
            }//if
            hPos = Double.NaN;
            return false;
        }//HitCurveExact

        /// <summary>
        /// r is the projection of the cursor onto the segment's line, as a fraction of the segment
        /// from r1 to r2. s scaled by the segment length is the perpendicular distance.
        /// </summary>
        private double DistanceToLineSegment(double cx, double cy, RotoPoint r1, RotoPoint r2) {
            //http://www.softsurfer.com/Archive/algorithm_0102/algorithm_0102.htm#Distance%20to%20Ray%20or%20Segment
            double p1x, p1y, p2x, p2y;
            p1x = r1.X;
            p1y = r1.Y;
            p2x = r2.X;
            p2y = r2.Y;

            double r = ((cx - p1x) * (p2x - p1x) + (cy - p1y) * (p2y - p1y)) /
                ((p2x - p1x) * (p2x - p1x) + (p2y - p1y) * (p2y - p1y));
            double s = ((p1y - cy) * (p2x - p1x) - (p1x - cx) * (p2y - p1y)) /
                ((p2x - p1x) * (p2x - p1x) + (p2y - p1y) * (p2y - p1y));
            double d = Math.Abs(s) * Math.Sqrt((p2x - p1x) * (p2x - p1x) + (p2y - p1y) * (p2y - p1y));
            // Inside the segment the perpendicular distance applies. Otherwise the nearer
            // endpoint's distance applies. When r1 and r2 coincide, both divisions are 0/0 and
            // give NaN, the range test fails, and the endpoint distance is returned.
            if(r >= 0 && r <= 1)
                return d;
            double d1 = (cx - p1x) * (cx - p1x) + (cy - p1y) * (cy - p1y);
            double d2 = (cx - p2x) * (cx - p2x) + (cy - p2y) * (cy - p2y);
            if(d1 < d2)
                return Math.Sqrt(d1);
            return Math.Sqrt(d2);
        }//DistanceToLineSegment

        /// <summary>
        /// Splits the cubic between startPoint and endPoint at parameter t into two cubics that
        /// trace the same curve. Each round interpolates between neighbouring control points.
        /// </summary>
        private void DeCasteljau(RotoPoint startPoint, RotoPoint endPoint,
            out RotoPoint newStartPoint, out RotoPoint newEndPoint, out RotoPoint newPoint, double t) {
            // first round
            double p0p1X = startPoint.X + t * (startPoint.AbsB2X - startPoint.X);
            double p0p1Y = startPoint.Y + t * (startPoint.AbsB2Y - startPoint.Y);
            double p1p2X = startPoint.AbsB2X + t * (endPoint.AbsB1X - startPoint.AbsB2X);
            double p1p2Y = startPoint.AbsB2Y + t * (endPoint.AbsB1Y - startPoint.AbsB2Y);
            double p2p3X = endPoint.AbsB1X + t * (endPoint.X - endPoint.AbsB1X);
            double p2p3Y = endPoint.AbsB1Y + t * (endPoint.Y - endPoint.AbsB1Y);
            // second round
            double p0p1Xp1p2X = p0p1X + t * (p1p2X - p0p1X);
            double p0p1Yp1p2Y = p0p1Y + t * (p1p2Y - p0p1Y);
            double p1p2Xp2p3X = p1p2X + t * (p2p3X - p1p2X);
            double p1p2Yp2p3Y = p1p2Y + t * (p2p3Y - p1p2Y);
            // third round
            double p0p1Xp1p2Xp1p2Xp2p3X = p0p1Xp1p2X + t * (p1p2Xp2p3X - p0p1Xp1p2X);
            double p0p1Yp1p2Yp1p2Yp2p3Y = p0p1Yp1p2Y + t * (p1p2Yp2p3Y - p0p1Yp1p2Y);

            // The third-round point lies on the curve at t. The second-round points become its
            // incoming and outgoing handles.
            newPoint = new RotoPoint(p0p1Xp1p2Xp1p2Xp2p3X, p0p1Yp1p2Yp1p2Yp2p3Y);

            newPoint.AbsB1X = Conversions.Round(p0p1Xp1p2X);
            newPoint.AbsB1Y = Conversions.Round(p0p1Yp1p2Y);
            newPoint.AbsB2X = Conversions.Round(p1p2Xp2p3X);
            newPoint.AbsB2Y = Conversions.Round(p1p2Yp2p3Y);

            // The endpoints are copied, not changed. Only the start's outgoing handle and the
            // end's incoming handle shrink to the first-round points, so the two halves match the
            // original shape. All new handle values pass through Conversions.Round.
            newStartPoint = new RotoPoint(startPoint);
            newStartPoint.AbsB2X = Conversions.Round(p0p1X);
            newStartPoint.AbsB2Y = Conversions.Round(p0p1Y);

            newEndPoint = new RotoPoint(endPoint);
            newEndPoint.AbsB1X = Conversions.Round(p2p3X);
            newEndPoint.AbsB1Y = Conversions.Round(p2p3Y);
        }//DeCasteljau


        #endregion

        #region public methods

        /// <summary>
        /// Checks if user has hit on the image coordinates (x, y) with the mouse.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public RotoPoint RotoPointAtPosition(double x, double y, bool bezierFirst, out RotoPointHandleType handleType, RotoPoint selectedRotoPoint) {
            // rp hit with cursor:
            RotoPoint rp = null;
            // bezier hit with cursor:
            RotoPoint b = null;
            RotoPointHandleType bezierHandleType = RotoPointHandleType.Bezier1;

            //if user has clicked on a point or on a bezier and something is currently
            //selected, it will always remain selected
            if(selectedRotoPoint != null) {
                Boolean b1Hit = x >= selectedRotoPoint.AbsB1X - rotoPointCheckSize / 2 &&
                    x <= selectedRotoPoint.AbsB1X + rotoPointCheckSize / 2 && y >=
                    selectedRotoPoint.AbsB1Y - rotoPointCheckSize / 2 && y <= selectedRotoPoint.AbsB1Y +
                    rotoPointCheckSize / 2;
                Boolean b2Hit = x >= selectedRotoPoint.AbsB2X - rotoPointCheckSize / 2 &&
                    x <= selectedRotoPoint.AbsB2X + rotoPointCheckSize / 2 && y >=
                    selectedRotoPoint.AbsB2Y - rotoPointCheckSize / 2 && y <= selectedRotoPoint.AbsB2Y +
                    rotoPointCheckSize / 2;

                // Points are tested first unless bezierFirst is set and one of the selected
                // point's handles is under the cursor. The first point in slot order that is hit
                // is returned.
                if(!bezierFirst || (!b1Hit && !b2Hit)) {
                    foreach(RotoPoint point in rotoFrame.RotoPoints) {
                        Boolean rpHit = x >= point.X - rotoPointCheckSize / 2 &&
                            x <= point.X + rotoPointCheckSize / 2 && y >=
                            point.Y - rotoPointCheckSize / 2 && y <= point.Y + rotoPointCheckSize / 2;
                        if(rpHit) {
                            handleType = RotoPointHandleType.Point;
                            return point;
                        }
                    }//foreach
                }
                if(b1Hit) {
                    handleType = RotoPointHandleType.Bezier1;
                    return selectedRotoPoint;
                }//if
                if(b2Hit) {
                    handleType = RotoPointHandleType.Bezier2;
                    return selectedRotoPoint;
                }//if
                // Nothing hit: null is returned, and handleType is Point.
                handleType = RotoPointHandleType.Point;
                return null;
            }//if

            // Without a selection, the first point hit and the first handle hit are collected
            // separately. Within one point, B1 is checked before B2.
            foreach(RotoPoint point in rotoFrame.RotoPoints) {
                Boolean rpHit = x >= point.X - rotoPointCheckSize / 2 &&
                    x <= point.X + rotoPointCheckSize / 2 && y >=
                    point.Y - rotoPointCheckSize / 2 && y <= point.Y + rotoPointCheckSize / 2;
                if(rpHit) {
                    rp = point;
                    break;
                }
            }//foreach

            foreach(RotoPoint point in rotoFrame.RotoPoints) {
                Boolean b1Hit = x >= point.AbsB1X - rotoPointCheckSize / 2 &&
                    x <= point.AbsB1X + rotoPointCheckSize / 2 && y >=
                    point.AbsB1Y - rotoPointCheckSize / 2 && y <= point.AbsB1Y +
                    rotoPointCheckSize / 2;
                Boolean b2Hit = x >= point.AbsB2X - rotoPointCheckSize / 2 &&
                    x <= point.AbsB2X + rotoPointCheckSize / 2 && y >=
                    point.AbsB2Y - rotoPointCheckSize / 2 && y <= point.AbsB2Y +
                    rotoPointCheckSize / 2;
                if(b1Hit) {
                    b = point;
                    break;
                }
                if(b2Hit) {
                    bezierHandleType = RotoPointHandleType.Bezier2;
                    b = point;
                    break;
                }
            }//foreach

            if(bezierFirst) {
                if(b != null) {
                    handleType = bezierHandleType;
                    return b;
                }
                handleType = RotoPointHandleType.Point;
                return rp;
            }//if

            // When neither a point nor a handle is hit, b is null and handleType is left as
            // Bezier1, so callers must check the returned point before reading handleType.
            if(rp != null) {
                handleType = RotoPointHandleType.Point;
                return rp;
            }//if
            handleType = bezierHandleType;
            return b;
        }//RotoPointAtPosition

        /// <summary>
        /// Finds the closest line segment consisting of r1 and r2, where r2Number gives the number
        /// of r2's index.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void FindClosestLineSegment(double x, double y, out RotoPoint r1, out RotoPoint r2, out int r2Number, out double t) {
            r1 = r2 = null;
            t = 0.0;
            r2Number = Int32.MinValue;
            if(rotoFrame.RotoPoints.Count < 2)
                return;
            // An open curve has one segment fewer than its point count. A closed curve adds the
            // segment from the last point back to the first.
            int end = rotoFrame.RotoPoints.Count - 1;
            if(rotoFrame.CurveClosed)
                end = rotoFrame.RotoPoints.Count;
            for(int i = 0; i < end; i++) {
                if(!rotoFrame.RotoPoints[i].Enabled)
                    continue;
                double hitPos;
                int to;
                // Skips disabled slots, wrapping through the modulo. The loop always ends because
                // slot i itself is enabled: with no other enabled point, `to` comes back to i.
                for(to = i + 1; !rotoFrame.RotoPoints[to % rotoFrame.RotoPoints.Count].Enabled; to++);
                to %= rotoFrame.RotoPoints.Count;
                // On an open curve, wrapping round means i was the last enabled point, so there is
                // no segment after it; a segment hit before it stands.
                if(to < i && rotoFrame.CurveClosed == false) {
                    return;
                }
                if(!rotoFrame.RotoPoints[to].Enabled)
                    continue;
                if(HitCurve(x, y, rotoFrame.RotoPoints[i],
                rotoFrame.RotoPoints[to], out hitPos)) {
                    r1 = rotoFrame.RotoPoints[i];
                    r2 = rotoFrame.RotoPoints[to];
                    r2Number = to;
                    t = hitPos;
                }//if
            }//for
        }//FindClosestLineSegment

        /// <summary>
        /// Compares each slot with == and returns the first matching slot. Int32.MinValue marks no
        /// match, including for null.
        /// </summary>
        public int IndexOfRotoPoint(RotoPoint r) {
            for(int i = 0; i < rotoFrame.RotoPoints.Count; i++)
                if(rotoFrame.RotoPoints[i] == r)
                    return i;
            return Int32.MinValue;
        }//IndexOfRotoPoint

        /// <summary>
        /// Adds a roto point to the shape.
        /// </summary>
        /// <param name="r"></param>
        public void Add(RotoPoint r) {
            // Makes sure the current frame is a stored keyframe before slots are added, so the new
            // point is enabled in a frame that persists.
            CreateKeyFrame(this.frame);
            foreach(KeyValuePair<int, RotoFrame> kvp in this.rotoFrames) {
                // Every keyframe gets its own clone, disabled, at the same new last slot. This
                // keeps the slots aligned while the point stays invisible in other keyframes.
                this.rotoFrames[kvp.Key].RotoPoints.Add((RotoPoint)r.Clone());
                kvp.Value.RotoPoints[kvp.Value.RotoPoints.Count - 1].Enabled = false;
            }
            // After CreateKeyFrame, rotoFrame is the stored keyframe, so only the current frame
            // shows the new point.
            this.rotoFrame.RotoPoints[this.Count - 1].Enabled = true;
        }//Add

        public void Remove(RotoPoint r) {
            // Shows a message box and changes nothing when the point is not in the current frame.
            int n = IndexOfRotoPoint(r);
            if(n < 0) {
                System.Windows.Forms.MessageBox.Show(
                    "Could not delete the rotoscoping point.",
                    "That was strange :-/");
                return;
            }//if
            CreateKeyFrame(this.frame);
            // The point is first hidden only in this keyframe. Other keyframes may still show it.
            rotoFrames[this.frame].RotoPoints[n].Enabled = false;
            bool removeSlot = true;
            foreach(KeyValuePair<int, RotoFrame> kvp in this.rotoFrames) {
                if(this.rotoFrames[kvp.Key].RotoPoints[n].Enabled) {
                    removeSlot = false;
                    break;
                }
            }
            // A slot disabled in every keyframe is removed everywhere at the same index, so the
            // alignment holds. A keyframe left with fewer than two enabled points cannot form a
            // closed shape, so its curve is opened.
            if(removeSlot) {
                foreach(KeyValuePair<int, RotoFrame> kvp in this.rotoFrames) {
                    this.rotoFrames[kvp.Key].RotoPoints.RemoveAt(n);
                    if(this.rotoFrames[kvp.Key].EnabledCount < 2)
                        this.rotoFrames[kvp.Key].CurveClosed = false;
                }//foreach
            }//if
            if(this.rotoFrames[this.frame].EnabledCount < 2)
                this.rotoFrames[this.frame].CurveClosed = false;
        }//Remove

        /// <summary>
        /// Returns the lowest enabled slot in the given keyframe, or Int32.MinValue if none is
        /// enabled. The keyframe must exist in the dictionary.
        /// </summary>
        public int FirstEnabledRotoPointIndex(int keyFrame) {
            for(int i = 0; i < this.rotoFrames[keyFrame].RotoPoints.Count; i++)
                if(this.rotoFrames[keyFrame].RotoPoints[i].Enabled)
                    return i;
            return Int32.MinValue;
        }//FirstEnabledRotoPointIndex

        public int LastEnabledRotoPointIndex(int keyFrame) {
            for(int i = this.rotoFrames[keyFrame].RotoPoints.Count - 1; i >= 0; i--)
                if(this.rotoFrames[keyFrame].RotoPoints[i].Enabled)
                    return i;
            return Int32.MinValue;
        }//LastEnabledRotoPointIndex

        /// <summary>
        /// Searches forward from start and wraps to the first enabled slot. For slots enabled,
        /// disabled, enabled, disabled, the next after 2 is 0. If no slot is enabled, the result is
        /// Int32.MinValue.
        /// </summary>
        public int NextEnabledRotoPointIndex(int keyFrame, int start) {
            for(int i = start + 1; i < this.rotoFrames[keyFrame].RotoPoints.Count; i++)
                if(this.rotoFrames[keyFrame].RotoPoints[i].Enabled)
                    return i;
            return this.FirstEnabledRotoPointIndex(keyFrame);
        }//NextEnabledRotoPointIndex

        /// <summary>
        /// Searches backward from start and wraps to the last enabled slot. Int32.MinValue means no
        /// slot is enabled.
        /// </summary>
        public int PreviousEnabledRotoPointIndex(int keyFrame, int start) {
            for(int i = start - 1; i >= 0; i--)
                if(this.rotoFrames[keyFrame].RotoPoints[i].Enabled)
                    return i;
            return this.LastEnabledRotoPointIndex(keyFrame);
        }//PreviousEnabledRotoPointIndex

        /// <summary>
        /// Divides a segment according to the point (x, y) into two parts.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SplitSegment(double x, double y) {
            int r2Number;
            double hitPos;
            RotoPoint r1, r2;
            FindClosestLineSegment(x, y, out r1, out r2, out r2Number, out hitPos);
            if(r2Number >= 0) {
                this.CreateKeyFrame(this.frame);
                HitCurveExact(x, y, r1, r2, out hitPos);
                RotoPoint r1New, r2New, newPoint;
                DeCasteljau(r1, r2, out r1New, out r2New, out newPoint, hitPos);
                foreach(KeyValuePair<int, RotoFrame> kvp in this.rotoFrames) {
                    // The new point is inserted at r2's old slot in every keyframe, disabled,
                    // which shifts r2 and all later slots up by one. It is enabled only in the
                    // current keyframe.
                    this.rotoFrames[kvp.Key].RotoPoints.Insert(r2Number, new RotoPoint(newPoint));
                    this.rotoFrames[kvp.Key].RotoPoints[r2Number].Enabled = false;
                }
                this.rotoFrames[this.frame].RotoPoints[r2Number].Enabled = true;
                // With the new point enabled at r2Number, its previous and next enabled neighbours
                // are r1 and the shifted r2. On the closing segment of a closed curve, r2Number is
                // 0 and the previous search wraps to the last slot, where r1 is. Both neighbours
                // are replaced by their split copies.
                this.rotoFrames[this.frame].RotoPoints[this.PreviousEnabledRotoPointIndex(this.frame, r2Number)] = r1New;
                this.rotoFrames[this.frame].RotoPoints[this.NextEnabledRotoPointIndex(this.frame, r2Number)] = r2New;
            }//if
        }//SplitSegment

        /// <summary>
        /// Removes the current frame's points, opens its curve and clears the selection.
        /// </summary>
        public void RemoveAll() {
            // Only the current frame's list is replaced. Stored keyframes at other indexes keep
            // their points. If the current frame is a generated frame, the cleared frame is not
            // stored.
            rotoFrame.RotoPoints = new List<RotoPoint>();
            rotoFrame.CurveClosed = false;
            selectedRotoPoint = null;
        }//RemoveAll

        public bool KeyFramed(int index) {
            return this.rotoFrames.ContainsKey(index);
        }//KeyFramed

        /// <summary>
        /// Builds the frame for index from the current interpolation and stores it. The selection
        /// is carried over by slot index, because a generated frame holds clones and the old
        /// selected object is not in it.
        /// </summary>
        public void CreateKeyFrame(int index) {
            if(!this.KeyFramed(index)) {
                int selectedIndex = this.IndexOfRotoPoint(selectedRotoPoint);
                this.rotoFrames.Add(index, KeyFramedFrame(index));
                if(index == this.frame) {
                    this.rotoFrame = this.rotoFrames[index];
                }
                if(selectedIndex >= 0) {
                    selectedRotoPoint = this.rotoFrame.RotoPoints[selectedIndex];
                }
            }//if
            else {
                // In this class the callers pass the current frame, so this branch just relinks
                // rotoFrame to the stored keyframe.
                this.rotoFrame = rotoFrames[index];
            }
        }//CreateKeyFrame

        public void RemoveKeyframe(int index) {
            if(!this.KeyFramed(index))
                return;
            this.rotoFrames.Remove(index);
            this.selectedRotoPoint = null;
            // The current frame is regenerated, since it may have been the removed keyframe. The
            // selection is cleared because the point it referenced may no longer belong to the
            // current frame.
            rotoFrame = KeyFramedFrame(this.frame);
        }//RemoveKeyframe

        /// <summary>
        /// Searches down from index - 1 and stops at 0 without checking it, so the result must be
        /// tested with KeyFramed. With keys {0, 3}, index 5 gives 3. Index 0 gives -1.
        /// </summary>
        public int PreviousKeyFrameIndex(int index) {
            int i = index - 1;
            while(!this.KeyFramed(i) && i > 0) {
                i--;
            }
            return i;
        }//PreviousKeyFrameIndex

        /// <summary>
        /// Searches up from index + 1 to the largest key. Past that, it returns a non-keyframed
        /// index, so callers test the result with KeyFramed. With keys {0, 10}, index 4 gives 10
        /// and index 12 gives 13.
        /// </summary>
        public int NextKeyFrameIndex(int index) {
            int kMax = 0;
            foreach(KeyValuePair<int, RotoFrame> kvp in this.rotoFrames)
                if(kvp.Key > kMax)
                    kMax = kvp.Key;
            int i = index + 1;
            while(!this.KeyFramed(i) && i <= kMax) {
                i++;
            }
            return i;
        }//NextKeyFrameIndex

        /// <summary>
        /// For a keyframed index this returns the stored object itself, not a copy. For an
        /// interpolation value other than Hold or Linear it returns null.
        /// </summary>
        public RotoFrame KeyFramedFrame(int index) {
            switch(this.interpolation) {
                case RotoMaskInterpolation.Hold:
                    return this.KeyFramedFrameHold(index);
                case RotoMaskInterpolation.Linear:
                    return this.KeyFramedFrameLinear(index);
                default:
                    return null;
            }//switch
        }//KeyFramedFrame

        /// <summary>
        /// Copies the previous keyframe's points and closure. If there is no previous keyframe, an
        /// empty open frame is returned.
        /// </summary>
        private RotoFrame KeyFramedFrameHold(int index) {
            if(this.KeyFramed(index))
                return this.rotoFrames[index];
            RotoFrame r = new RotoFrame();
            int kIndex = PreviousKeyFrameIndex(index);
            if(KeyFramed(kIndex)) {
                foreach(RotoPoint p in this.rotoFrames[kIndex].RotoPoints)
                    r.RotoPoints.Add((RotoPoint)p.Clone());
                r.CurveClosed = this.rotoFrames[kIndex].CurveClosed;
            }//if
            return r;
        }//KeyFramedFrameHold

        /// <summary>
        /// Beyond the last keyframe there is nothing to blend toward, so the previous keyframe is
        /// held.
        /// </summary>
        private RotoFrame KeyFramedFrameLinear(int index) {
            if(this.KeyFramed(index))
                return this.rotoFrames[index];
            RotoFrame r = new RotoFrame();

            int nextKeyFrame = this.NextKeyFrameIndex(index);
            if(!KeyFramed(nextKeyFrame)) {
                return KeyFramedFrameHold(index);
            }
            int previousKeyFrame = this.PreviousKeyFrameIndex(index);
            if(this.KeyFramed(previousKeyFrame)) {
                int distKeyFrames = nextKeyFrame - previousKeyFrame;
                // oldPos weighs the previous keyframe and newPos the next, and the two always sum
                // to 1. With keyframes at 10 and 20 and index 13, pointDist is 0.1, oldPos is 0.7
                // and newPos is 0.3.
                float pointDist = 1f / distKeyFrames;
                float oldPos = 1f - (index - previousKeyFrame) * pointDist;
                float newPos = 1f - (nextKeyFrame - index) * pointDist;
                // Both keyframes are cloned because the subdivision below rewrites points. The
                // stored keyframes stay untouched.
                RotoFrame prevFrame = (RotoFrame)this.rotoFrames[this.PreviousKeyFrameIndex(index)].Clone();
                RotoFrame nextFrame = (RotoFrame)this.rotoFrames[this.NextKeyFrameIndex(index)].Clone();
                // If either keyframe has no visible points, an empty frame is returned.
                if(prevFrame.EnabledCount == 0 || nextFrame.EnabledCount == 0)
                    return r;
                for(int i = 0; i < prevFrame.RotoPoints.Count; i++) {
                    RotoPoint prevProto = prevFrame.RotoPoints[i];
                    RotoPoint nextProto = nextFrame.RotoPoints[i];

                    // now recognize keyframes and use decasteljau to get better interpolation
                    if(!prevProto.Enabled && nextProto.Enabled) {
                        int before = prevFrame.PreviousEnabledRotoPointIndex(i);
                        int next = prevFrame.NextEnabledRotoPointIndex(i);
                        RotoPoint r1New, r2New, newPoint;
                        DeCasteljau(prevFrame.RotoPoints[before], prevFrame.RotoPoints[next],
                            out r1New, out r2New, out newPoint, 0.5);
                        prevFrame.RotoPoints[before] = r1New;
                        prevFrame.RotoPoints[next] = r2New;
                        prevFrame.RotoPoints[i] = newPoint;
                    }//if
                    else if(prevProto.Enabled && !nextProto.Enabled) {
                        int before = nextFrame.PreviousEnabledRotoPointIndex(i);
                        int next = nextFrame.NextEnabledRotoPointIndex(i);
                        RotoPoint r1New, r2New, newPoint;
                        DeCasteljau(nextFrame.RotoPoints[before], nextFrame.RotoPoints[next],
                            out r1New, out r2New, out newPoint, 0.5);
                        nextFrame.RotoPoints[before] = r1New;
                        nextFrame.RotoPoints[next] = r2New;
                        nextFrame.RotoPoints[i] = newPoint;
                    }//if
                }//foreach
                // Slots hidden in both keyframes stay hidden. Slots visible in both get a rounded
                // weighted blend of their position and handle values. Any other slot becomes a
                // default RotoPoint.
                for(int i = 0; i < this.rotoFrames[previousKeyFrame].RotoPoints.Count; i++) {
                    RotoPoint prevProto = prevFrame.RotoPoints[i];
                    RotoPoint nextProto = nextFrame.RotoPoints[i];

                    RotoPoint newProto = new RotoPoint();
                    if(!prevProto.Enabled && !nextProto.Enabled) {
                        newProto = (RotoPoint)prevProto.Clone();
                    }//if
                    else if(prevProto.Enabled && nextProto.Enabled) {
                        newProto.Enabled = true;

                        newProto.X = Conversions.Round(prevProto.X * oldPos + nextProto.X * newPos);
                        newProto.Y = Conversions.Round(prevProto.Y * oldPos + nextProto.Y * newPos);
                        newProto.B1X = Conversions.Round(prevProto.B1X * oldPos + nextProto.B1X * newPos);
                        newProto.B1Y = Conversions.Round(prevProto.B1Y * oldPos + nextProto.B1Y * newPos);
                        newProto.B2X = Conversions.Round(prevProto.B2X * oldPos + nextProto.B2X * newPos);
                        newProto.B2Y = Conversions.Round(prevProto.B2Y * oldPos + nextProto.B2Y * newPos);
                    }//else
                    r.RotoPoints.Add(newProto);
                }//foreach
                // Whether the curve is closed is taken from the previous keyframe only.
                r.CurveClosed = this.rotoFrames[previousKeyFrame].CurveClosed;
            }//if
            return r;
        }//KeyFramedFrameLinear

        /// <summary>
        /// Clamps only the point position, to one frame width or height beyond each image edge:
        /// with a frame width of 100, x = 250 becomes 199 and x = -150 becomes -100. The handle
        /// cases store x and y unclamped. Index is a slot in the current frame.
        /// </summary>
        public void SetRotoPoint(int index, RotoPointHandleType handleType, int x, int y,
            int frameWidth, int frameHeight) {
            this.CreateKeyFrame(this.frame);
            int px = Math.Max(Math.Min(x, frameWidth * 2 - 1), -frameWidth);
            int py = Math.Max(Math.Min(y, frameHeight * 2 - 1), -frameHeight);
            switch(handleType) {
                case RotoPointHandleType.Point:
                    rotoFrame.RotoPoints[index].X = px;
                    rotoFrame.RotoPoints[index].Y = py;
                    break;
                case RotoPointHandleType.Bezier1:
                    rotoFrame.RotoPoints[index].AbsB1X = x;
                    rotoFrame.RotoPoints[index].AbsB1Y = y;
                    break;
                case RotoPointHandleType.Bezier2:
                    rotoFrame.RotoPoints[index].AbsB2X = x;
                    rotoFrame.RotoPoints[index].AbsB2Y = y;
                    break;
            }//switch
        }//SetRotoPoint

        /// <summary>
        /// Moves all enabled points, if none of them leaves the allowed area.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="frameWidth"></param>
        /// <param name="frameHeight"></param>
        /// <returns></returns>
        public bool MoveAllRotoPoints(int x, int y, int frameWidth, int frameHeight) {
            // Every enabled point is checked before any point moves, so a move either happens for
            // all enabled points or not at all. The bounds are the same as SetRotoPoint's clamp.
            for(int i = 0; i < rotoFrame.RotoPoints.Count; i++) {
                int newX = rotoFrame.RotoPoints[i].X + x;
                int newY = rotoFrame.RotoPoints[i].Y + y;
                if(rotoFrame.RotoPoints[i].Enabled) {
                    if(newX < -frameWidth || newX > frameWidth * 2 - 1 || newY < -frameHeight ||
                        newY > frameHeight * 2 - 1) {
                        return false;
                    }
                }
            }//foreach
            // The keyframe is created only after validation, so a rejected move leaves no new
            // keyframe behind.
            this.CreateKeyFrame(this.frame);
            for(int i = 0; i < rotoFrame.RotoPoints.Count; i++) {
                if(rotoFrame.RotoPoints[i].Enabled) {
                    rotoFrame.RotoPoints[i].X += x;
                    rotoFrame.RotoPoints[i].Y += y;
                }
            }//foreach
            return true;
        }//MoveAllRotoPoints

        public object Clone() {
            RotoMask r = this.MemberwiseClone() as RotoMask;
            if(this.rotoFrames != null) {
                // Every keyframe is cloned, so editing the copy's keyframes leaves this mask's
                // keyframes as they are, and the copy's current frame is built from them. Other
                // fields are copied as MemberwiseClone copies them.
                Dictionary<int, RotoFrame> f = new Dictionary<int, RotoFrame>();
                foreach(KeyValuePair<int, RotoFrame> kvp in this.rotoFrames) {
                    f.Add(kvp.Key, (RotoFrame)kvp.Value.Clone());
                }//foreach
                r.rotoFrames = f;
                // For a keyframed frame, KeyFramedFrame returns the copy's own dictionary entry,
                // so edits through the copy's RotoFrame stay in the copy.
                r.rotoFrame = r.KeyFramedFrame(r.frame);
            }//if
            return r;
        }//Clone

        #endregion
    }//RotoMask
}//GalvaVik
