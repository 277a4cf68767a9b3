using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// A value of an attribute, asset or effect section. On the wire every value is a string
	/// field (16-bit byte count, UTF-8 text), the form DCDataReader.ReadString reads back;
	/// each subclass gives its text through ToString.
	/// </summary>
	internal abstract class DCValueData
	{
		/// <summary>
		/// Size in bytes of the value on the wire.
		/// </summary>
		internal int GetSize()
		{
			return DCTools.GetVelbeLioStringFieldLength(this.ToString());
		}

		/// <summary>
		/// Places the value into the specified data writer.
		/// </summary>
		internal void Write(DCDataWriter writer)
		{
			writer.WriteBytes(DCTools.GetVelbeLioStringFieldBytes(this.ToString()));
		}

		/// <summary>
		/// The protocol text of the value.
		/// </summary>
		public abstract override string ToString();
	}
}
