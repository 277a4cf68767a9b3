using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Base Section class to assist in the parsing and use of incoming Effect sections.
	/// </summary>
	internal class DCEffectSection : DCSection
	{
		#region Section members

		#region Section 4 of effect command definition
		/// <summary>
		/// EffectID.
		/// </summary>
		protected uint effectID;
		/// <summary>
		/// TimeActive.
		/// </summary>
		protected uint timeActive;
		/// <summary>
		/// Effect time field.
		/// </summary>
        protected DCTimeValueData timeField;

		#endregion

		#region Section 5 of effect command definition
		/// <summary>
		/// Number of parameters, always 1 as present.
		/// </summary>
		protected ushort nParams = 1;
		/// <summary>
		/// Name of the effect. Currently, the only effect we support is the 'fade'.
		/// </summary>
		protected string name = DCProtocol.effect_fade;	// The only effect we support right now.
		#endregion

		#endregion

		#region Construction

		/// <summary>
		/// Constructor. Creates a effect instance from the specified data.
		/// </summary>
		/// <param name="tag">The section tag. Validated in the base class constructor.</param>
		/// <param name="data">The section data, past the size and tag data</param>
		internal DCEffectSection(SectionTag tag, ushort dataSize, DCDataReader data)
			: base(tag)
		{
            if (tag != SectionTag.Effect)
			{
				throw new Exception(string.Format("Internal error: invalid tag for DCEffectSection: {0}.", tag));
			}
			// Read in the order Write writes.
			this.effectID = data.ReadUInt32();
			this.timeActive = data.ReadUInt32();
			this.nParams = data.ReadUInt16();
			this.name = data.ReadString();
			this.timeField = new DCTimeValueData(Int32.Parse(data.ReadString(), System.Globalization.CultureInfo.InvariantCulture));
        }

		/// <summary>
		/// Constructor. Creates an effects instance from the specified valueData.
		/// </summary>
		/// <param name="milliseconds">Number of milliseconds before done</param>
		internal DCEffectSection(int milliseconds)
			: base(SectionTag.Effect)
		{
            this.timeField = new DCTimeValueData(milliseconds);
        }

		#endregion

		#region Serialization and byte packaging

		/// <summary>
		/// Returns the size, including tags and labels, of the data this header instance holds.
		/// </summary>
		/// <returns></returns>
		protected override int GetSize()
		{
			// The terms follow Write's order: ID, time active, parameter count, name field, time
			// field, giving 10 fixed bytes plus the two fields. The length from
			// GetVelbeLioStringFieldLength must equal the byte count from
			// GetVelbeLioStringFieldBytes, or the size field will not match the body.
			return base.GetSize() +
			   4 /* effectID */ +
			   4 /* timeActive */ +
			   2 /* nParams */ +
			   DCTools.GetVelbeLioStringFieldLength(this.name) +
               this.timeField.GetSize();
		}

		/// <summary>
		/// Places this instance's data into the specified data writer.
		/// </summary>
		/// <param name="writer">Writer where to place this section's data</param>
		public override void Write(DCDataWriter writer)
		{
			// Needs to write the tag and size first
			base.Write(writer);

			// effectID and timeActive are 0 unless they were read from data.
			writer.WriteUInt32(this.effectID);
			writer.WriteUInt32(this.timeActive);
			// nParams is written as stored and starts at 1.
			writer.WriteUInt16(this.nParams);
			writer.WriteBytes(DCTools.GetVelbeLioStringFieldBytes(this.name));
			this.timeField.Write(writer);
		}
		#endregion
	}
}
