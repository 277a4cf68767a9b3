using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Class to assist in the parsing and retrieval of attribute section information.
	/// </summary>
	internal class DCAttributeSection : DCSection
	{
        /// <summary>
        /// Attribute ValueTypes.
        /// </summary>
        internal enum AttributeType
        {
            Invalid = -1,
            Position = 0,
            Enabled = 1,
            Suspended = 2,
            ScalingFactor = 3,
            NonPersistentScalingFactor = 4,
            Healthy = 5
        }

        /// <summary>
        /// Type of attribute of this instance.
        /// </summary>
        private AttributeType type;
        /// <summary>
        /// Type of attribute of this instance.
        /// </summary>
        internal AttributeType Type { get { return type; } }

		/// <summary>
		/// Value of this instance.
		/// </summary>
        private DCValueData valueData;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">Attribute type</param>
		/// <param name="data">Attribute value instance</param>
		internal DCAttributeSection(AttributeType type, DCValueData data)
			: base(SectionTag.Attribute)
		{
			this.type = type;
            this.valueData = data;
		}

		/// <summary>
		/// Constructor. Makes instance from incoming data.
		/// </summary>
		/// <param name="tag">The section tag. Validated in the base class constructor.</param>
		/// <param name="dataSize">Size of data in instance</param>
		/// <param name="reader">Reader with incoming data</param>
		internal DCAttributeSection(SectionTag tag, ushort dataSize, DCDataReader reader)
			: base(tag)
		{
			// Create only passes an Attribute tag, so this throws only for direct callers.
			if (tag != SectionTag.Attribute)
			{
				throw new Exception(string.Format("Internal error: invalid tag for DCAttributeSection: {0}.", tag));
			}
			try
			{
				type = ReadAttributeType(reader);
				int nValues = reader.ReadUInt16();
				// Exactly one value is accepted. Any other count aborts the section.
				if (nValues != 1)
				{
					throw new Exception(string.Format("invalid NumberOfValues: {0}.", nValues));
				}
                // The value arrives as a length-prefixed UTF-8 string and is interpreted according
                // to the attribute type.
                string valueText = reader.ReadString();
                switch (type)
				{
					case AttributeType.Position:
                        valueData = new DCPositionValueData(valueText);
						break;
					case AttributeType.Enabled:
                    case AttributeType.Suspended:
					case AttributeType.Healthy:
                        valueData = new DCFlagValueData(valueText);
						break;
					case AttributeType.ScalingFactor:
					case AttributeType.NonPersistentScalingFactor:
                        valueData = new DCIntegerValueData(valueText);
						break;
					default:
						throw new Exception("DCAttributeSection: invalid type.");
				}
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Warning, "Invalid Attribute Section received: {0}.", e.Message);
				// The exception propagates to Create, which logs it and returns null.
				throw e;
			}
		}

		/// <summary>
		/// Retrieves and verifies a attribute section type.
		/// </summary>
		/// <param name="reader">Source of the newly created instance's section information</param>
		/// <returns>Consumed attribute type</returns>
		internal AttributeType ReadAttributeType(DCDataReader reader)
		{
            // The type is 32 bits here. An unknown value becomes Invalid, which the constructor's
            // switch then rejects by throwing.
            AttributeType type = (AttributeType)reader.ReadUInt32();
            switch (type)
			{
				case AttributeType.Position:
				case AttributeType.Enabled:
				case AttributeType.Suspended:
				case AttributeType.ScalingFactor:
				case AttributeType.NonPersistentScalingFactor: 
				case AttributeType.Healthy:
					break;
				default:
					DCTools.Log(DCTools.ReportType.Warning, "Invalid type: {0}.", type);
					type = AttributeType.Invalid;
					break;
			}
			return type;
		}

		/// <summary>
		/// Returns the size, including tags and labels, of the data this instance holds.
		/// </summary>
		/// <returns>Size in bytes</returns>
		protected override int GetSize()
		{
            // Without a value the body is just the type and count, 6 bytes. This matches Write,
            // which then skips the value.
            return base.GetSize() +
                4 /* Type */ +
                2 /* #Values */ +
                (this.valueData != null ? this.valueData.GetSize() : 0);
		}

		/// <summary>
		/// Places this instance's data into the specified data writer.
		/// </summary>
		/// <param name="writer">Writer where to place this section's data</param>
		public override void Write(DCDataWriter writer)
		{
			// Needs to write the tag and size first
			base.Write(writer);
			writer.WriteUInt32((uint)type);

            // The count is 1 with a value and 0 without. The reader accepts only 1.
            writer.WriteUInt16((ushort)(this.valueData != null ? 1 : 0));		// # values
			if (this.valueData != null)
			{
				this.valueData.Write(writer);
			}
		}

		/// <summary>
		/// Convenient human-readable representation.
		/// </summary>
		public override string ToString()
		{
			return "[" + type + "=" + valueData + "]";
		}
	}
}
