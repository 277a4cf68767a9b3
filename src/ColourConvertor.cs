using System;
using System.Drawing;

namespace Zentevik.velbeLio.DirectControlUI
{

	#region HSBColour Structure
	
	/// <summary>
	/// Represents an HSB (Hue, Saturation and Brightness) colour. This structure is limited between the
	/// arguments for the Hue (0 - 360), Saturation (0 - 100) and Brightness (0 - 100).
	/// </summary>
	public struct HSBColour
	{
		private int hue;
		private int saturation;
		private int brightness;

		/// <summary>
		/// Gets or sets the Hue value (0 - 360).
		/// </summary>
		public int Hue
		{
			get
			{
				return hue;
			}
			set
			{
				// Setters clamp silently rather than throw. 360 is accepted even though it is the
				// same colour as 0.
				hue = Math.Max( 0, Math.Min( 360, value ) );
			}
		}

		/// <summary>
		/// Gets or sets the Saturation value (0 - 100).
		/// </summary>
		public int Saturation
		{
			get
			{
				return saturation;
			}
			set
			{
				saturation = Math.Max( 0, Math.Min( 100, value ) );
			}
		}

		/// <summary>
		/// Gets or sets the Brightness value (0 - 100).
		/// </summary>
		public int Brightness
		{
			get
			{
				return brightness;
			}
	        set
			{
				brightness = Math.Max( 0, Math.Min( 100, value ) );
			}
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="Zentevik.velbeLio.DirectControlUI.HSBColour"/> struct. This is limited between the
		/// arguments for the Hue (0 - 360), Saturation (0 - 100) and Brightness (0 - 100).
		/// </summary>
		/// <param name="H">H.</param>
		/// <param name="S">S.</param>
		/// <param name="B">B.</param>
		public HSBColour( int H, int S, int B )
		{
			hue			= Math.Max( 0, Math.Min( 360, H ) );
			saturation	= Math.Max( 0, Math.Min( 100, S ) );
			brightness	= Math.Max( 0, Math.Min( 100, B ) );
		}

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		/// <returns>String representation of this object.</returns>
		public override string ToString()
		{
			return string.Format( "HSBColour[{0}, {1}, {2}]", hue.ToString(), saturation.ToString(), brightness.ToString() );
		}
	}

	#endregion

	#region class ColourConvertor
	
	/// <summary>
	/// Provides a helper class for converting betweeen HSB, RGB and System Drawing colours.
	/// </summary>
	public class ColourConvertor
	{
		/// <summary>
		/// Channels on a 0-1 scale; the public methods scale them to 0-255 or 0-100 and round.
		/// </summary>
		private struct NormalisedRGB
		{
			public float Red;
			public float Green;
			public float Blue;
		}

		private struct NormalisedHSB
		{
			public float Hue;
			public float Saturation;
			public float Brightness;
		}

		#region Normalised RGB (which is passed around in the file)

		/// <summary>
		/// Converts  HSB (0-360, 0-100, 0-100) to Normalised RGB (0-1.0,0-1.0,0-1.0).
		/// </summary>
		/// <param name="H">Hue [0-360].</param>
		/// <param name="S">Saturation [0-100].</param>
		/// <param name="B">Brightness [0-100].</param>
		/// <returns>NormalisedRGB.</returns>
		private static NormalisedRGB HSBToNormalisedRGB( int H, int S, int B )
		{
			NormalisedRGB rgbColour;
			float hueVal		= H / (float) 360;
			float saturationVal = S / (float) 100;
			float brightnessVal = B / (float) 100;

			// Hue 360 is the same colour as hue 0. Folding it here keeps the sector index below 6;
			// otherwise 360 would reach the last branch with a zero fraction and give magenta
			// instead of red.
			if( hueVal == 1.0f )
				hueVal = 0f;

			// With zero saturation the colour is a grey set by brightness alone, and hue is
			// ignored.
			if( saturationVal > 0 )
			{
				hueVal		= hueVal * 6;
								
				// The hue circle is split into six 60-degree sectors. varI picks the sector and
				// hueVal - varI is the position within it. Example: H=30, S=100, B=100 gives
				// hueVal 0.5, sector 0 and varT 0.5, so red 1, green 0.5, blue 0.
				int varI	= (int)hueVal;
				float varR  = brightnessVal * ( 1 - saturationVal );
				float varQ  = brightnessVal * ( 1 - saturationVal *  (hueVal - varI) );
				float varT  = brightnessVal * ( 1 - saturationVal * (1 - (hueVal - varI)) );
				

				if (varI == 0) 
				{
					rgbColour.Red	= brightnessVal;
					rgbColour.Green = varT;
					rgbColour.Blue	= varR;
				}
				else if (varI == 1) 
				{
					rgbColour.Red	= varQ;
					rgbColour.Green = brightnessVal;
					rgbColour.Blue	= varR;
				}
				else if (varI == 2) 
				{
					rgbColour.Red	= varR;
					rgbColour.Green = brightnessVal;
					rgbColour.Blue	= varT;
				}
				else if (varI == 3) 
				{
					rgbColour.Red	= varR;
					rgbColour.Green = varQ;
					rgbColour.Blue	= brightnessVal;
				}
				else if (varI == 4) 
				{
					rgbColour.Red	= varT;
					rgbColour.Green = varR;
					rgbColour.Blue	= brightnessVal;
				} 
				else 
				{
					rgbColour.Red	= brightnessVal;
					rgbColour.Green = varR;
					rgbColour.Blue	= varQ;
				}
               
			} 
			else 
			{
				rgbColour.Red	= brightnessVal;
				rgbColour.Green = brightnessVal;
				rgbColour.Blue	= brightnessVal;				
			}
			return rgbColour;
		}		

		#endregion

		#region HSB to System.Drawing

		///<summary>
		///Converts HSB (0-360, 0-100, 0-100) to RGB (0-255,0-255,0-255).
		///</summary>
		///<param name="H">Hue [0-360].</param>
		///<param name="S">Saturation [0-100].</param>
		///<param name="B">Brightness [0-100].</param>
		///<returns>Color [0-255,0-255,0-255].</returns>
		public static Color HSBToColor( int H, int S, int B )
		{
			NormalisedRGB rgbColour = HSBToNormalisedRGB( H, S, B );
			rgbColour.Red	= rgbColour.Red	  * 255;
			rgbColour.Green = rgbColour.Green * 255;
			rgbColour.Blue	= rgbColour.Blue  * 255;

			// Out-of-range arguments can push a channel outside 0-255, which makes Color.FromArgb
			// throw; the HSBColour overload clamps first. Math.Round sends a midpoint to the even
			// value, so 127.5 becomes 128.
			return Color.FromArgb( 255, (int)Math.Round( rgbColour.Red ), (int)Math.Round( rgbColour.Green ), (int)Math.Round( rgbColour.Blue ) );
		}

		///<summary>
		///Converts HSB to RGB.
		///</summary>
		///<param name="hsbColour">HSBColour.</param>
		public static Color HSBToColor( HSBColour hsbColour )
		{
			return HSBToColor( hsbColour.Hue, hsbColour.Saturation, hsbColour.Brightness );
		}

		#endregion

		#region HSB to velbeLio RGBColour

		///<summary>
		///Converts  HSB (0-360, 0-100, 0-100) to RGB (0-100,0-100,0-100).
		///</summary>
		///<param name="H">Hue [0-360].</param>
		///<param name="S">Saturation [0-100].</param>
		///<param name="B">Brightness [0-100].</param>
		///<returns>RGBColour [0-100,0-100,0-100].</returns>
		public static RGBColour HSBToRGBColour( int H, int S, int B )
		{
			NormalisedRGB rgbColour = HSBToNormalisedRGB( H, S, B );
			rgbColour.Red	= rgbColour.Red   * 100;
			rgbColour.Green = rgbColour.Green * 100;
			rgbColour.Blue	= rgbColour.Blue  * 100;

			return new RGBColour( (int)Math.Round( rgbColour.Red ), (int)Math.Round( rgbColour.Green ), (int)Math.Round( rgbColour.Blue ) );
		}
		/// <summary>
		/// Converts HSB to RGB.
		/// </summary>
		/// <param name="hsbColour">HSBColour.</param>
		public static RGBColour HSBToRGBColour( HSBColour hsbColour )
		{
			return HSBToRGBColour( hsbColour.Hue, hsbColour.Saturation, hsbColour.Brightness );
		}
		#endregion
	
		#region RGB to System Drawing

		///<summary>
		///Converts  RGB colour to a Colour structure
		///</summary>
		///<param name="R">Red [0-100].</param>
		///<param name="G">Green [0-100].</param>
		///<param name="B">Blue [0-100].</param>
		///<returns>Colour.</returns>
		public static Color RGBToColor( int R, int G, int B )
		{
			// Percentages scale to 0-255, so 50 gives 127.5 and rounds to 128. Values outside
			// 0-100 give a channel that Color.FromArgb rejects with an exception.
			float red   = ( R * 255f / 100f);
			float green = (G * 255f / 100f);
			float blue  = ( B * 255f / 100f);
			return Color.FromArgb( 255, (int)Math.Round(red), (int)Math.Round(green), (int)Math.Round(blue) );			
		}
		///<summary>
		///Converts RGB to System Drawing colour
		///</summary>
		///<param name="rgbColour">RGBColour.</param>
		public static Color RGBToColor( RGBColour rgbColour )
		{
			return RGBToColor( rgbColour.Red, rgbColour.Green, rgbColour.Blue );
		}

		#endregion

		#region RGB to HSB
		///<summary>
		///Converts RGB to HSB.
		///</summary>
		///<param name="R">R.</param>
		///<param name="G">G.</param>
		///<param name="B">B.</param>
		///<returns>HSBColour.</returns>
		public static HSBColour RGBToHSBColour( int R, int G, int B )
		{
			NormalisedHSB hsbColour;
			float red		= R / (float) 100;
			float green		= G / (float) 100;
			float blue		= B / (float) 100;

			float min		= Math.Min( red, Math.Min( green, blue ) );
			float max		= Math.Max( red, Math.Max( green, blue ) );
			float delta		= max - min;

			hsbColour.Brightness = max;

			// Equal channels are a grey, including black. Hue and saturation become 0, and the
			// divisions by delta and max below are never reached with a zero delta.
			if( delta == 0 )
			{
				hsbColour.Hue = 0;
				hsbColour.Saturation = 0;
			} 
			else 
			{
				hsbColour.Saturation = delta / max;
				// Example: R=100, G=50, B=0 gives max 1 and delta 1, dGreen 0.5833 and dBlue
				// 0.6667. Red is largest, so hue is 0.0833, or 30 degrees.
				float dRed			 = ( ( max - red) / 6 + max / 2) / delta;
				float dGreen		 = ( ( max - green)/ 6 + max / 2) / delta;
				float dBlue			 = ( ( max - blue) / 6 + max / 2) / delta;

				// Hue is measured from the largest channel, offset by a third of the circle for
				// green and two thirds for blue. On a tie red wins, then green.
				if( red == max ) 
					hsbColour.Hue = dBlue - dGreen;

				else if( green == max ) 
					hsbColour.Hue = (((float) 1.0 / (float) 3.0)) + dRed - dBlue;

				else 
					hsbColour.Hue = (((float) 2.0 / (float) 3.0)) + dGreen - dRed;
				
				// The result can fall just outside 0-1, and one wrap brings it back. For example,
				// R=100, G=0, B=50 gives -0.0833, which becomes 0.9167 (330 degrees).
				if( hsbColour.Hue < 0 ) 
					hsbColour.Hue++;

				else if( hsbColour.Hue > 1 ) 
					hsbColour.Hue--;
			}

			hsbColour.Hue		*= 360;
			hsbColour.Saturation *= 100;
			hsbColour.Brightness *= 100;

			// Rounding can give hue 360. HSBColour keeps it, and HSBToNormalisedRGB treats it as
			// 0.
			return new HSBColour( (int)Math.Round( hsbColour.Hue ), (int)Math.Round( hsbColour.Saturation ), (int)Math.Round( hsbColour.Brightness ) );
		}

		///<summary>
		///Converts RGB to HSB.
		///</summary>
		///<param name="rgbColour">RGBColour.</param>
		public static HSBColour RGBToHSBColour( RGBColour rgbColour )
		{
			return RGBToHSBColour( rgbColour.Red, rgbColour.Green, rgbColour.Blue );
		}
		#endregion
	}

	#endregion
}
