/*
 * Holds a greyscale matte as a flat array of floats and changes it in place with 4-neighbour
 * erosion and dilation, fractional growing or shrinking, and a separable Gaussian blur. Each
 * operation first calls LocateRegionOfInterest to find the bounding box of the non-zero pixels,
 * padded by the operation's reach, and works only inside that box. Erode and Dilate build a new
 * array and swap it in. The blur passes a temporary array between its horizontal and vertical
 * passes.
 */
using System;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// Summary description for Matte.
	/// </summary>
	public class Matte
	{		
		/// <summary>
		/// Row-major, with pixel (x, y) at x + y*width. Erode and Dilate replace this reference, so
		/// a caller holding the old array will not see later changes.
		/// </summary>
		public float[] matte;
		
		private int width;
		private int height;
		
		public int Width 
		{ 
			get { return width; } 
		}
		public int Height 
		{ 
			get { return height; } 
		}
		
		public float GetElement(int indexX, int indexY)
		{
			return matte[indexX+indexY*width];
		}
		
		public void SetElement(int indexX, int indexY, float value)
		{
			matte[indexX+indexY*width] = value;
		}
		
		public Matte(int bmpWidth, int bmpHeight)
		{
			width = bmpWidth;
			height = bmpHeight;
			matte = new float[width*height];
		}
		
		/// <summary>
		/// The float array is copied, so changes to the clone leave this matte alone.
		/// </summary>
		public object Clone()
		{
			Matte newMatte = MemberwiseClone() as Matte;
			newMatte.matte = (float[])matte.Clone();
			return newMatte;
		}
		
		/// <summary>
		/// The whole part of |amount| gives full passes and the rest is blended. For amount 1.3:
		/// one Dilate, then 130 &gt; 100, so a second Dilate is blended as 0.7*once + 0.3*twice. A
		/// fraction under 0.005 is ignored.
		/// </summary>
		public void Expand(float amount)
		{
			int num = Math.Abs((int)amount);
			bool expand = false;
			if (amount > 0)
				expand = true;
			
			float magnitude = Math.Abs(amount);
			for (int i=0;i<num;i++)
			{
				if (expand)
					Dilate();
				else
					Erode();
			}
			// if the fraction is > 1%, do partial change.
			// Simulate it by weighted averaging 
			if ((int)(magnitude*100+0.5) > num*100)
			{
				// This snapshot of the state before the extra pass is the other side of the blend.
				float [] oldMatte = new float[width*height];
				int i;
				for (i=0;i<width*height;i++)
				{
					oldMatte[i] = matte[i];
				}
				if (expand)
					Dilate();
				else
					Erode();

				float factor1 = magnitude-num;
				float factor2 = 1.0f-factor1;

				for (i=0;i<width*height;i++)
				{
					matte[i] = (oldMatte[i]*factor2)+(matte[i]*factor1);
				}
			}
		}
		
		/// <summary>
		/// 3x3 erosion
		/// </summary>
		public void Erode()
		{
			float [] newMatte = new float[width*height];
			int i, j;
			int x1, y1, x2, y2;
			// The new array starts at zero, so pixels outside the region come out zero.
			LocateRegionOfInterest(out x1, out y1, out x2, out y2, 0);

			float minimum = 0.0f;
			for (i=y1;i<=y2;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					minimum = GetElement(j, i);
					float k = 0.0f, m = 0.0f, n = 0.0f, q = 0.0f;
					// At the image border the pixel itself stands in for the missing neighbour, so
					// the edge does not erode from outside the image.
					if (i>0) 
						k = GetElement(j, i-1);
					else
						k = minimum;

					if (i<height-1) 
						m = GetElement(j, i+1);
					else
						m = minimum;
					
					if (j>0) 
						n = GetElement(j-1, i);
					else
						n = minimum;

					if (j<width-1) 
						q = GetElement(j+1, i);
					else
						q = minimum;
					
					if (k<minimum) minimum = k;
					if (m<minimum) minimum = m;
					if (n<minimum) minimum = n;
					if (q<minimum) minimum = q;
					
					newMatte[i*width+j] = minimum;
				}
			}
			matte = newMatte;
		}
		public void Dilate()
		{
			float [] newMatte = new float[width*height];
			int i, j;
			int x1, y1, x2, y2;
			// A padding of 2 keeps the pixels that this pass turns non-zero inside the region.
			LocateRegionOfInterest(out x1, out y1, out x2, out y2, 2);

			float maximum = 0.0f;
			for (i=y1;i<=y2;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					maximum = GetElement(j, i);
					if (i>0)
					{
						float k = GetElement(j, i-1);
					 	if (k>maximum) maximum = k;
					}
					if (i<height-1)
					{
						float m = GetElement(j, i+1);
						if (m>maximum) maximum = m;
					}
					if (j>0)
					{
						float n = GetElement(j-1, i);
						if (n>maximum) maximum = n;
					}
					if (j<width-1)
					{
						float q = GetElement(j+1, i);
						if (q>maximum) maximum = q;
					}
					newMatte[i*width+j] = maximum;
				}
			}		
			matte = newMatte;
		}
		
		/// <summary>
		/// Example, 10x10 with only (3,4) non-zero and padding 2: y1=2, y2=4+2+1=7, x1=1,
		/// x2=3+2+1=6. Each bound is clamped to the image.
		/// </summary>
		public void LocateRegionOfInterest(out int x1, out int y1, out int x2, out int y2, int padding)
		{
			y1 = 0;
			for (int y=0;y<height;y++)
			{
				y1 = y;
				bool match = false;
				for (int x=0;x<width;x++)
				{
					if (GetElement(x, y) != 0.0f)
					{
						match = true;
						break;
					}
				}
				if (match) break;
			}
			y1 = y1-padding;
			if (y1<0)
				y1 = 0;

			y2 = 0;
			// The bottom-up scan stops just below the padded y1, so rows already covered by the
			// top scan are not searched again.
			for (int y=height-1;y>y1;y--)
			{
				y2 = y;
				bool match = false;
				for (int x=0;x<width;x++)
				{
					if (GetElement(x, y) != 0.0f)
					{
						match = true;
						break;
					}
				}
				if (match) break;
			}
			y2 = y2+padding+1;
			if (y2 >= height)
				y2 = height-1;
			
			x1 = 0;
			// Locate X1
			for (int x=0;x<width;x++)
			{
				x1 = x;
				bool match = false;
				for (int y=0;y<height;y++)
				{
					if (GetElement(x, y) != 0.0f)
					{
						match = true;
						break;
					}
				}
				if (match) break;
			}
			x1 = x1-padding;
			if (x1<0)
				x1 = 0;

			x2 = 0;
			for (int x=width-1;x>x1;x--)
			{
				x2 = x;
				bool match = false;
				for (int y=0;y<height;y++)
				{
					if (GetElement(x, y) != 0.0f)
					{
						match = true;
						break;
					}
				}
				if (match) break;
			}
			x2 = x2+padding+1;
			if (x2 >= width)
				x2 = width-1;
		}
		
		/// <summary>
		/// Normal density with mean zero: exp(-x²/2σ²)/(σ√(2π)).
		/// </summary>
		private double GaussianDistribution(int x, double stdDev)
		{
			/* Returns a 1D Gaussian distribution value for the given
				* x offset (symmetric about zero). */

			return (1.0 / (Math.Sqrt(2 * System.Math.PI) * stdDev)) 
				* Math.Pow(Math.E, -((x * x) / (2.0 * stdDev * stdDev)));
		}
		
		private double [] GetGaussianKernel(double stdDev)
		{
			if (stdDev <= 0 || stdDev > 50)
				throw new System.ArgumentOutOfRangeException();

			double total = 0.0;

			// Compute the required width for the kernel based on the standard deviation
			int kernelWidth = 0;
			double val;
			// Only offsets whose density is at least 0.004 count. For σ=1 these are -3..3, so
			// kernelWidth=7 and the total is about 0.9998.
			for (int i=-60; i<=60; ++i)
			{
				val = GaussianDistribution(i, stdDev);
				if (val < 0.004)  // significant contribution?
					val = 0.0;
				else
					++kernelWidth;

				total += val;  // track for following normalization
			}

			// Renormalize to ensure the kernel adds up to 1.0
			double normCorrection = 0.999 / total;
			
			// The kept offsets are symmetric and contiguous, so kernelWidth is odd and -(w/2)..w/2
			// fills every slot. The weights sum to about 0.999.
			double [] kernel = new double[kernelWidth];
			// Store the kernel, correcting for normalization
			for (int i=-(kernelWidth/2); i<=(kernelWidth/2); ++i)
			{
				double temp = GaussianDistribution(i, stdDev);
				if (temp < 0.004)  // significant contribution?
					temp = 0.0;

				temp *= normCorrection;
				kernel[i+(kernelWidth/2)] = temp;
			}
			return kernel;
		}
		
		public void Gaussian1DBlur(double stdDev)
		{
			double [] kernel = GetGaussianKernel(stdDev);
			int fullWidth = kernel.Length;
			int halfWidth = fullWidth/2;
			int iWidth = 0;

			float [] tempMatte = new float[width*height];
			int i, j;
			int x1, y1, x2, y2;
			// Padding by halfWidth keeps the blur's spread inside the region.
			LocateRegionOfInterest(out x1, out y1, out x2, out y2, halfWidth);
			// Blur the horizontal lines
			iWidth = y1*width;
			for (i=y1;i<=y2;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					float val = 0.0f;
					for (int dx=-halfWidth;dx<=halfWidth;dx++)
					{
						// Taps that fall outside the image reuse the centre sample, which keeps
						// the weights summing to the same total.
						if (j+dx >= 0 && j+dx < width)
							val += (float)(matte[iWidth+j+dx]*kernel[dx+halfWidth]);
						else
							val += (float)(matte[iWidth+j]*kernel[dx+halfWidth]);
					}
					tempMatte[iWidth+j] = val;
				}
				iWidth+=width;
			}
			
			// Blur the vertical lines
			iWidth = y1*width;
			// The vertical pass reads the horizontally blurred values and writes the final result
			// back into matte.
			for (i=y1;i<=y2;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					float val = 0.0f;
					for (int dy=-halfWidth;dy<=halfWidth;dy++)
					{
						if (i+dy >= 0 && i+dy < height)
							val += (float)(tempMatte[iWidth+(dy*width)+j]*kernel[dy+halfWidth]);
						else
							val += (float)(tempMatte[iWidth+j]*kernel[dy+halfWidth]);
					}
					matte[iWidth+j] = val;
				}
				iWidth+=width;
			}
		}
	}
}
