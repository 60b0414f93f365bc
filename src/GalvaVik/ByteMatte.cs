using System;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// Summary description for ByteMatte.
	/// </summary>
	public class ByteMatte
	{
		/// <summary>
		/// Row-major buffer of Width*Height bytes; element (x, y) is at x + y*Width, with no bounds
		/// checks in the accessors.
		/// </summary>
		public byte[] matte;
		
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
		
		public byte GetElement(int indexX, int indexY)
		{
			return matte[indexX+indexY*width];
		}
		
		public void SetElement(int indexX, int indexY, byte value)
		{
			matte[indexX+indexY*width] = value;
		}
		
		public ByteMatte(int bmpWidth, int bmpHeight)
		{
			width = bmpWidth;
			height = bmpHeight;
			matte = new byte[width*height];
		}
		
		/// <summary>
		/// The clone gets its own copy of the matte array, so blurring one leaves the other.
		/// </summary>
		public object Clone()
		{
			ByteMatte newMatte = MemberwiseClone() as ByteMatte;
			newMatte.matte = (byte[])matte.Clone();
			return newMatte;
		}
		
		/// <summary>
		/// 3x3 erosion
		/// </summary>
		public void Erode()
		{
			// Pixels outside the region of interest stay zero in the new buffer, which is correct
			// because the region holds every non-zero pixel.
			byte [] newMatte = new byte[width*height];
			int i, j;
			int x1, y1, x2, y2;
			// this function uses an efficient method to 
			// locate the region of interest within the bitmap.  
			LocateRegionOfInterest(out x1, out y1, out x2, out y2, 2);
			byte minimum = 0;
			for (i=y1;i<=y2;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					// Only pixels inside the padded region are eroded; its border rows and
					// columns are copied unchanged, so neighbour reads never leave it.
					if (i>y1 && i<y2 && j>x1 && j<x2)
					{
						minimum = GetElement(j, i);
						byte k = GetElement(j, i-1);
						byte m = GetElement(j, i+1);
						byte n = GetElement(j-1, i);
						byte q = GetElement(j+1, i);
					
						if (k<minimum) minimum = k;
						if (m<minimum) minimum = m;
						if (n<minimum) minimum = n;
						if (q<minimum) minimum = q;
					
						newMatte[i*width+j] = minimum;
					}
					else
					{
						newMatte[i*width+j] = matte[i*width+j];
					}
				}
			}
			matte = newMatte;
		}

		private double GaussianDistribution(int x, double stdDev)
		{
			/* Returns a 1D Gaussian distribution value for the given
				* x offset (symmetric about zero). */

			return (1.0 / (Math.Sqrt(2 * System.Math.PI) * stdDev)) 
				* Math.Pow(Math.E, -((x * x) / (2.0 * stdDev * stdDev)));
		}
		
		/// <summary>
		/// Builds a normalised kernel from the samples in -60..60 that reach 0.004; with stdDev 1
		/// the values at 0, 1, 2 and 3 pass, giving 7 taps.
		/// </summary>
		private float[] GetGaussianKernel(double stdDev)
		{
			// Larger deviations would need samples beyond the fixed -60..60 scan.
			if (stdDev <= 0 || stdDev > 50)
				throw new System.ArgumentOutOfRangeException();

			float total = 0.0f;

			// Compute the required width for the kernel based on the standard deviation
			int kernelWidth = 0;
			float val;
			for (int i=-60; i<=60; ++i)
			{
				val = (float)GaussianDistribution(i, stdDev);
				if (val < 0.004f)  // significant contribution?
					val = 0.0f;
				else
					++kernelWidth;

				total += val;  // track for following normalization
			}

			// Renormalize to ensure the kernel adds up to 1.0
			float normCorrection = 0.999f / total;
			
			float[] kernel = new float[kernelWidth];
			// Store the kernel, correcting for normalization
			for (int i=-(kernelWidth/2); i<=(kernelWidth/2); ++i)
			{
				float temp = (float)GaussianDistribution(i, stdDev);
				if (temp < 0.004f)  // significant contribution?
					temp = 0.0f;

				temp *= normCorrection;
				kernel[i+(kernelWidth/2)] = temp;
			}
			return kernel;
		}
		
		public void Gaussian1DBlur(double stdDev)
		{
			float[] kernel = GetGaussianKernel(stdDev);
			int fullWidth = kernel.Length;
			// With an odd kernel length 2h+1, halfWidth is h and the taps cover offsets -h..h.
			int halfWidth = fullWidth/2;
			int i, j;
			int x1, y1, x2, y2;
			// this function uses an efficient method to 
			// locate the region of interest within the bitmap.  
			LocateRegionOfInterest(out x1, out y1, out x2, out y2, halfWidth);

			byte[] tempMatte = new byte[width*height];
			int iWidth = 0;
			// Blur the horizontal lines
			iWidth = y1*width;
			for (i=y1;i<=y2;i++)
			{
				for (j=x1;j<x1+halfWidth;j++)
				{
					float val = 0.0f;
					for (int dx=-halfWidth;dx<=halfWidth;dx++)
					{
						// Near the region edges, samples that fall outside are replaced by the
						// centre pixel, so edge pixels are not darkened by missing data.
						if (j+dx >= x1 && j+dx <= x2)
							val += matte[iWidth+j+dx]*kernel[dx+halfWidth];
						else
							val += matte[iWidth+j]*kernel[dx+halfWidth];
					}
					// Truncation toward zero; the 0.999 normalisation keeps the sum of a full 255
					// neighbourhood within byte range.
					tempMatte[iWidth+j] = (byte)val;
				}
				
				for (j=x1+halfWidth;j<x2-halfWidth;j++)
				{
					float val = 0.0f;
					for (int dx=-halfWidth;dx<=halfWidth;dx++)
					{
						val += matte[iWidth+j+dx]*kernel[dx+halfWidth];
					}
					tempMatte[iWidth+j] = (byte)val;
				}
				for (j=x2-halfWidth;j<=x2;j++)
				{
					float val = 0.0f;
					for (int dx=-halfWidth;dx<=halfWidth;dx++)
					{
						if (j+dx >= x1 && j+dx <= x2)
							val += matte[iWidth+j+dx]*kernel[dx+halfWidth];
						else
							val += matte[iWidth+j]*kernel[dx+halfWidth];
					}
					tempMatte[iWidth+j] = (byte)val;
				}
				iWidth+=width;
			}
			// Horizontal results go to tempMatte and the vertical pass reads only from it, so the
			// two passes do not feed into each other.
			iWidth = y1*width;
			// Blur the vertical lines
			for (i=y1;i<y1+halfWidth;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					float val = 0.0f;
					for (int dy=-halfWidth;dy<=halfWidth;dy++)
					{
						if (i+dy >= y1 && i+dy <= y2)
							val += tempMatte[iWidth+(dy*width)+j]*kernel[dy+halfWidth];
						else
							val += tempMatte[iWidth+j]*kernel[dy+halfWidth];
					}
					matte[iWidth+j] = (byte)val;
				}

				iWidth += width;
			}
			iWidth = (y1+halfWidth)*width;
			for (i=y1+halfWidth;i<=y2-halfWidth;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					float val = 0.0f;
					for (int dy=-halfWidth;dy<=halfWidth;dy++)
					{
						val += tempMatte[iWidth+(dy*width)+j]*kernel[dy+halfWidth];
					}
					matte[iWidth+j] = (byte)val;
				}
				iWidth += width;
			}
			iWidth = (y2-halfWidth)*width;
			for (i=y2-halfWidth;i<=y2;i++)
			{
				for (j=x1;j<=x2;j++)
				{
					float val = 0.0f;
					for (int dy=-halfWidth;dy<=halfWidth;dy++)
					{
						if (i+dy >= y1 && i+dy <= y2)
							val += tempMatte[iWidth+(dy*width)+j]*kernel[dy+halfWidth];
						else
							val += tempMatte[iWidth+j]*kernel[dy+halfWidth];
					}
					matte[iWidth+j] = (byte)val;
				}
				iWidth += width;
			}
		}


		
		/// <summary>
		/// Exponential smoothing run forward then backward along each row, then each column; the
		/// weight is the smoothing factor, between 0 and 1.
		/// </summary>
		public void RecursiveBlur(double weight, int iterations)
		{
			// Function adapted from G'MIC library
			float a = (float)weight;
			int x1, y1, x2, y2;
			// No padding: the blur stays inside the bounding box of non-zero pixels and cannot
			// grow the mask.
			LocateRegionOfInterest(out x1, out y1, out x2, out y2, 0);

			for (int k=0;k<iterations;k++)
			{
				float val = 0.0f;
				int rowStart = y1*width;
				for (int y=y1;y<=y2;y++)
				{
					val = matte[rowStart+x1];
					for (int x=x1;x<=x2;x++)
					{
						// Each pixel moves a fraction a toward the running value; with a = 0.5, a
						// 200 step after 0 becomes 100, then 150.
						val += a*(matte[rowStart+x] - val);
						matte[rowStart+x] = (byte)val;
					}
					val = matte[rowStart+x2];
					for (int x=x2;x>=x1;x--)
					{
						val += a*(matte[rowStart+x] - val);
						matte[rowStart+x] = (byte)val;
					}
					rowStart+=width;
				}
				
				for (int x=x1;x<=x2;x++)
				{
					val = matte[y1*width+x];
					for (int y=y1;y<=y2;y++)
					{
						val+=a*(matte[x+y*width]-val);
						matte[x+y*width]=(byte)val;
					}
					val = matte[y2*width+x];
					for (int y=y2; y>=y1;y--)
					{
						val+=a*(matte[x+y*width]-val);
						matte[x+y*width]=(byte)val;
					}
				}
			}
		}
		
		/// <summary>
		/// Running-sum box blur with a fractional radius: r is rad rounded up, and r2 weights the
		/// outermost taps, so rad 2.5 gives r 3 with the edge taps at 0.5.
		/// </summary>
		public void FastBoxBlur(float rad, int iterations)
		{
			int tempVal = 0;
			int index=0;
			int r = (int)Math.Ceiling(rad);
			float r2 = rad - (int)rad;
			// A whole radius has no fractional part, so its edge taps get full weight.
			if (r2 == 0)
				r2=1.0f;
			
			byte [] tempMatte = new byte[height*width]; 
			
			for (int j=0;j<iterations;j++)
			{
				tempVal = 0;
				index=0;

				int i;
				int f;
				int val;
				int l1;
				int lastOne;
				for (int y=0;y<height;y++)
				{
					tempVal=0;
					for (i=0;i<r-1;i++)
					{
						tempVal+=matte[index+i];
					}
					f = matte[index+r-1];
					lastOne = matte[index+Math.Max(r-2, 0)];
					tempVal += (int)(f*r2);
					tempVal += matte[index]*r;
					val = matte[index];
					l1 = matte[index];
					tempVal += (int)(val*r2);
					// do left hand side
					for (i=-1;i<r;i++)
					{
						tempVal += (int)(matte[index+i+r+1]*r2-matte[index]*r2);
						// Divides by the full window size 2r+1 even though the edge taps carry
						// only the weight r2.
						tempMatte[index+i+1] = (byte)(tempVal/(r*2+1));
					}
					// do middle
					for (i=r;i<width-r-1;i++)
					{
						tempVal += (int)(matte[index+i+r+1]*r2-matte[index+i-r]*r2);
						tempMatte[index+i+1] = (byte)(tempVal/(r*2+1));
					}
					for (i=width-r-1;i<width-1;i++)
					{
						tempVal += (int)(matte[index+width-1]*r2-matte[index+i-r]*r2);
						tempMatte[index+i+1] = (byte)(tempVal/(r*2+1));
					}
					
					for (i=0;i<width;i++)
					{
						matte[index+i]=tempMatte[index+i];
					}
					index+=width;
				}
			}
		}
		
		/// <summary>
		/// Finds the bounding box of non-zero elements, grows it by padding and clamps it to the
		/// image. An all-zero matte yields the last row and column with no further scan.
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
					if (GetElement(x, y) != 0)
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

			// Starts at y1 and stops above it, so a single non-zero row leaves y2 just past y1
			// before padding, or at y1 when that row is the last.
			y2 = y1;
			for (int y=height-1;y>y1;y--)
			{
				y2 = y;
				bool match = false;
				for (int x=0;x<width;x++)
				{
					if (GetElement(x, y) != 0)
					{
						match = true;
						break;
					}
				}
				if (match) break;
			}
			y2 = y2+padding;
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
					if (GetElement(x, y) != 0)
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

			x2 = x1;
			for (int x=width-1;x>x1;x--)
			{
				x2 = x;
				bool match = false;
				for (int y=0;y<height;y++)
				{
					if (GetElement(x, y) != 0)
					{
						match = true;
						break;
					}
				}
				if (match) break;
			}
			x2 = x2+padding;
			if (x2 >= width)
				x2 = width-1;
		}
	}
}
