using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Effect time value: the duration in milliseconds.
	/// </summary>
	internal class DCTimeValueData : DCIntegerValueData
	{
		internal DCTimeValueData(int milliseconds)
			: base(milliseconds)
		{
		}
	}
}
