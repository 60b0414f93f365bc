using System;

namespace GalvaVik
{
	/// <summary>
	/// Rounding and colour space helpers shared by the keyer modules and the preview.
	/// </summary>
	public static class Conversions
	{
		/// <summary>
		/// Rounds to the nearest whole number; halves go away from zero, so 2.5 gives 3 and -2.5
		/// gives -3.
		/// </summary>
		public static int Round(double value)
		{
			return (int)Math.Round(value, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Converts r, g, b (0..255) to HSL: h in degrees 0..360 (red 0, green 120, blue 240),
		/// s and l 0..1. Greys get hue and saturation 0.
		/// </summary>
		public static void RgbToHsl(int r, int g, int b, out float h, out float s, out float l)
		{
			float red = r / 255.0F;
			float green = g / 255.0F;
			float blue = b / 255.0F;

			float max = Math.Max(red, Math.Max(green, blue));
			float min = Math.Min(red, Math.Min(green, blue));
			float delta = max - min;

			l = (max + min) / 2.0F;

			if (delta == 0.0F)
			{
				h = 0.0F;
				s = 0.0F;
				return;
			}

			if (l <= 0.5F)
				s = delta / (max + min);
			else
				s = delta / (2.0F - max - min);

			if (max == red)
				h = (green - blue) / delta;
			else if (max == green)
				h = (blue - red) / delta + 2.0F;
			else
				h = (red - green) / delta + 4.0F;

			h *= 60.0F;
			if (h < 0.0F)
				h += 360.0F;
		}

		/// <summary>
		/// Inverse of RgbToHsl: h in degrees (360 is the same as 0), s and l 0..1; r, g, b are
		/// rounded and clamped to 0..255.
		/// </summary>
		public static void HslToRgb(float h, float s, float l, out int r, out int g, out int b)
		{
			if (s <= 0.0F)
			{
				r = g = b = ToByte(l);
				return;
			}

			float q = l < 0.5F ? l * (1.0F + s) : l + s - l * s;
			float p = 2.0F * l - q;
			float hue = h / 360.0F;

			r = ToByte(HueToChannel(p, q, hue + 1.0F / 3.0F));
			g = ToByte(HueToChannel(p, q, hue));
			b = ToByte(HueToChannel(p, q, hue - 1.0F / 3.0F));
		}

		/// <summary>
		/// The HSL lightness of r, g, b (0..255) alone, 0..1.
		/// </summary>
		public static float RgbToL(int r, int g, int b)
		{
			int max = Math.Max(r, Math.Max(g, b));
			int min = Math.Min(r, Math.Min(g, b));
			return (max + min) / 2.0F / 255.0F;
		}

		// t is a hue in turns, brought into 0..1 first.
		private static float HueToChannel(float p, float q, float t)
		{
			t -= (float)Math.Floor(t);

			if (t < 1.0F / 6.0F)
				return p + (q - p) * 6.0F * t;
			if (t < 0.5F)
				return q;
			if (t < 2.0F / 3.0F)
				return p + (q - p) * (2.0F / 3.0F - t) * 6.0F;
			return p;
		}

		private static int ToByte(float value)
		{
			int result = Round(value * 255.0);
			if (result < 0)
				return 0;
			if (result > 255)
				return 255;
			return result;
		}
	}
}
