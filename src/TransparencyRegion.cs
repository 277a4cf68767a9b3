using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Builds the shape of a control or form from an image: the region covers every pixel of the
	/// image that is not fully transparent, so the transparent parts can be cut away.
	/// </summary>
	internal static class TransparencyRegion
	{
		#region Region Construction

		/// <summary>
		/// Bytes per pixel in Format32bppArgb.
		/// </summary>
		private const int BYTES_PER_PIXEL = 4;
		/// <summary>
		/// Offset of the alpha byte within a Format32bppArgb pixel (stored as B, G, R, A).
		/// </summary>
		private const int ALPHA_OFFSET = 3;

		/// <summary>
		/// Creates the region made of the pixels of the image whose alpha is not 0, in image
		/// coordinates (the top left pixel of the image is at 0,0).
		/// </summary>
		/// <param name="image">Image to take the shape from; it is only read, never changed or
		/// disposed.</param>
		/// <returns>The new region, empty for a fully transparent image, or null when image is
		/// null. The caller owns the region.</returns>
		internal static Region CreateFrom(Image image)
		{
			if (image == null)
			{
				return null;
			}

			Region region = new Region();
			region.MakeEmpty();

			// The pixels are read from a 32 bpp ARGB copy, which also covers indexed and
			// alpha-less formats and leaves the caller's image unlocked.
			using (Bitmap bitmap = new Bitmap(image))
			{
				int width = bitmap.Width;
				int height = bitmap.Height;
				if (width == 0 || height == 0)
				{
					return region;
				}

				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height),
					ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				try
				{
					byte[] row = new byte[width * BYTES_PER_PIXEL];
					long scan0 = data.Scan0.ToInt64();

					// Runs of the previous row that are still growing downwards, keyed by their
					// left edge. A run that has the same left and right edge as a run of the row
					// above extends that rectangle instead of adding a new one, which keeps the
					// number of Union calls low for shapes with straight sides.
					Dictionary<int, Rectangle> open = new Dictionary<int, Rectangle>();
					Dictionary<int, Rectangle> next = new Dictionary<int, Rectangle>();

					for (int y = 0; y < height; y++)
					{
						Marshal.Copy(new IntPtr(scan0 + (long)y * data.Stride), row, 0, row.Length);

						int x = 0;
						while (x < width)
						{
							// Skip transparent pixels up to the start of a run.
							while (x < width && row[x * BYTES_PER_PIXEL + ALPHA_OFFSET] == 0)
							{
								x++;
							}
							if (x >= width)
							{
								break;
							}
							int start = x;
							while (x < width && row[x * BYTES_PER_PIXEL + ALPHA_OFFSET] != 0)
							{
								x++;
							}

							Rectangle run;
							if (open.TryGetValue(start, out run) && run.Right == x)
							{
								open.Remove(start);
								run.Height++;
							}
							else
							{
								run = new Rectangle(start, y, x - start, 1);
							}
							next.Add(start, run);
						}

						// Runs that did not continue in this row are complete.
						foreach (Rectangle done in open.Values)
						{
							region.Union(done);
						}
						open.Clear();
						Dictionary<int, Rectangle> swap = open;
						open = next;
						next = swap;
					}

					foreach (Rectangle done in open.Values)
					{
						region.Union(done);
					}
				}
				finally
				{
					bitmap.UnlockBits(data);
				}
			}

			return region;
		}

		#endregion
	}
}
