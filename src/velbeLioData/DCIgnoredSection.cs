using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Section class for Pass-Through sections, such as an Object.
	/// </summary>
	internal class DCIgnoredSection : DCSection
	{
		/// <summary>
		/// Constructor.
		/// Reads the raw data of the section so it can be passed through unchanged.
		/// </summary>
		/// <param name="tag">The section tag</param>
		/// <param name="dataSize">Size of the section data</param>
		/// <param name="data">The section data, past the size and tag data</param>
		internal DCIgnoredSection(SectionTag tag, ushort dataSize, DCDataReader data)
			: base(tag)
		{
			try
			{
				// Reading exactly dataSize bytes keeps ReadCount equal to the size field when the
				// data is complete.
				bytes = data.ReadBytes(dataSize);
				DCTools.Log(DCTools.ReportType.Warning, "Discarding valueData for ignored {0} Section.", tag);
			}
			catch (Exception)
			{
				DCTools.Log(DCTools.ReportType.Warning, "Error discarding {0} Section valueData.", tag);
				// The exception is rethrown so that Create returns null for this section.
				throw;
			}
		}

        /// <summary>
        /// Raw section data, past the tag and size.
        /// </summary>
		private byte[] bytes;

		protected override int GetSize()
		{
			// This is the body length only, so a passed-through section keeps its original size
			// field.
			return base.GetSize() + this.bytes.Length;
		}

		public override void Write(DCDataWriter writer)
		{
			// Needs to write the tag and size first
			base.Write(writer);
			// Then the raw section data
			writer.WriteBytes(this.bytes);
		}
	}
}
