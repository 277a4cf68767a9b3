using System;
using System.Globalization;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Whole number value, written as decimal text.
	/// </summary>
	internal class DCIntegerValueData : DCValueData
	{
		private int value;

		internal DCIntegerValueData(int value)
		{
			this.value = value;
		}

		/// <summary>
		/// Constructor from received text; throws FormatException on text that is no number.
		/// </summary>
		internal DCIntegerValueData(string valueText)
			: this(Int32.Parse(valueText, NumberStyles.Integer, CultureInfo.InvariantCulture))
		{
		}

		public override string ToString()
		{
			return this.value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
