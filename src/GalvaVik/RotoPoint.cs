/*
 * Stores an integer point with two Bezier handles kept as offsets from the point, plus an enabled
 * flag. The Abs properties convert those offsets to and from absolute positions, and the InvAbs
 * properties do the same for the handle mirrored through the point.
 */
namespace GalvaVik {
	public class RotoPoint {
		private int             x;
		private int             y;
		
		/// <summary>
		/// Offsets relative to x and y, so changing X or Y moves both handles along with the point.
		/// </summary>
		private int             b1X;
		private int             b1Y;
		
		private int             b2X;
		private int             b2Y;

		private bool			enabled;

		/// <summary>
		/// Leaves every coordinate at zero and marks the point disabled.
		/// </summary>
		public RotoPoint() {
			enabled = false;
		}
		public RotoPoint(double xVal, double yVal) {
			x = Conversions.Round(xVal);
			y = Conversions.Round(yVal);
			b1X = 0;
			b1Y = 0;
			b2X = 0;
			b2Y = 0;
			enabled = true;
		}
		public RotoPoint(RotoPoint source) {
			x = source.x;
			y = source.y;
			b1X = source.b1X;
			b1Y = source.b1Y;
			b2X = source.b2X;
			b2Y = source.b2Y;
			enabled = source.enabled;
		}
		/// <summary>
		/// All fields are value types, so the shallow copy shares no state with the original.
		/// </summary>
		public object Clone() {
			return this.MemberwiseClone();
		}

		public int X {
			get {
				return x;
			}
			set {
				x = value;
			}
		}
		public int Y {
			get {
				return y;
			}
			set {
				y = value;
			}
		}
		public int B1X {
			get {
				return b1X;
			}
			set {
				b1X = value;
			}
		}
		public int B1Y {
			get {
				return b1Y;
			}
			set {
				b1Y = value;
			}
		}
		/// <summary>
		/// With x = 10, setting 15 stores b1X = 5, and the getter returns 15 again.
		/// </summary>
		public int AbsB1X {
			get {
				return b1X + x;
			}
			set {
				b1X = value - x;
			}
		}
		public int AbsB1Y {
			get {
				return b1Y + y;
			}
			set {
				b1Y = value - y;
			}
		}
		/// <summary>
		/// With x = 10 and b1X = 5, this returns 5, which is the handle reflected through the
		/// point.
		/// </summary>
		public int InvAbsB1X {
			get {
				return x - b1X;
			}
			set {
				b1X = x - value;
			}
		}
		public int InvAbsB1Y {
			get {
				return y - b1Y;
			}
			set {
				b1Y = y - value;
			}
		}
		public int B2X {
			get {
				return b2X;
			}
			set {
				b2X = value;
			}
		}
		public int B2Y {
			get {
				return b2Y;
			}
			set {
				b2Y = value;
			}
		}
		public int AbsB2X {
			get {
				return b2X + x;
			}
			set {
				b2X = value - x;
			}
		}
		public int AbsB2Y {
			get {
				return b2Y +y;
			}
			set {
				b2Y = value - y;
			}
		}
		public int InvAbsB2X {
			get {
				return x - b2X;
			}
			set {
				b2X = x - value;
			}
		}
		public int InvAbsB2Y {
			get {
				return y - b2Y;
			}
			set {
				b2Y = y - value;
			}
		}
		public bool Enabled {
			get {
				return enabled;
			}
			set {
				enabled = value;
			}
		}
		/// <summary>
		/// Makes both handles coincide with the point, leaving the position and enabled flag
		/// unchanged.
		/// </summary>
		public void ResetBezierHandles() {
			b1X = b1Y = b2X = b2Y = 0;
		}
	}
}
