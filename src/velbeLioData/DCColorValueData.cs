using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Colour asset value: red, green and blue (0..100 each) packed into one number, 0xRRGGBB.
	/// </summary>
	internal class DCColorValueData : DCIntegerValueData
	{
		internal DCColorValueData(RGBColour color)
			: base((color.Red << 16) | (color.Green << 8) | color.Blue)
		{
		}
	}
}
