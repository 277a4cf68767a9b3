using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Section class to assist in the parsing and use of incoming Asset sections.
	/// </summary>
	internal class DCAssetSection : DCSection
	{
        /// <summary>
        /// Asset data.
        /// </summary>
        private DCValueData valueData;

		/// <summary>
		/// Constructor. Creates an Asset instance from the specified data.
		/// </summary>
		/// <param name="tag">The section tag. Validated in the base class constructor.</param>
		/// <param name="data">The section data, past the size and tag data</param>
		internal DCAssetSection(SectionTag tag, ushort dataSize, DCDataReader data)
			: base(tag)
		{
            if (tag != SectionTag.Asset)
			{
				throw new Exception(string.Format("Internal error: invalid tag for DCAssetSection: {0}.", tag));
			}
			// Read in the order Write writes: the two reserved fields, the value count, the value.
			data.ReadUInt32();
			data.ReadUInt32();
			data.ReadUInt16();
			this.valueData = new DCIntegerValueData(data.ReadString());
        }

		/// <summary>
		/// Constructor. Creates an Asset instance from the specified valueData.
		/// </summary>
		/// <param name="data">The asset value</param>
		internal DCAssetSection(DCValueData data)
			: base(SectionTag.Asset)
		{
			if (data != null)
			{
				this.valueData = data;
			}
		}

		/// <summary>
		/// Returns the size of this instance.
		/// </summary>
		/// <returns>Size in bytes</returns>
		protected override int GetSize()
		{
            // The body is 10 fixed bytes plus the value. The terms here must stay in the same
            // order and widths as Write.
            return base.GetSize() +
                4 /* first reserved field */ +
                4 /* second reserved field */ +
                2 /* # values */ +
                this.valueData.GetSize();
        }

		/// <summary>
		/// Places this instance's data into the specified data writer.
		/// </summary>
		/// <param name="writer">Writer where to place this section's data</param>
		public override void Write(DCDataWriter writer)
		{
			// Needs to write the tag and size first
			base.Write(writer);
			// The two 4-byte fields are written as zero.
			writer.WriteUInt32((uint)0);
			writer.WriteUInt32((uint)0);
            // The value count is fixed at 1.
            writer.WriteUInt16(1);			// # values
			this.valueData.Write(writer);
		}

		/// <summary>
		/// Convenient human-readable representation.
		/// </summary>
		public override string ToString()
		{
            return "[" + valueData.ToString() + "]";
        }
	}
}
