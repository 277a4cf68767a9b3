using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Boolean value, written as the protocol's true/false text.
	/// </summary>
	internal class DCFlagValueData : DCValueData
	{
		private bool value;

		internal DCFlagValueData(bool value)
		{
			this.value = value;
		}

		/// <summary>
		/// Constructor from received text; throws FormatException on any other text.
		/// </summary>
		internal DCFlagValueData(string valueText)
		{
			if (!DCTools.TryGetVelbeLioBoolean(valueText, out this.value))
			{
				throw new FormatException(String.Format("'{0}' is not a flag.", valueText));
			}
		}

		public override string ToString()
		{
			return this.value ? DCProtocol.bool_true : DCProtocol.bool_false;
		}
	}
}
