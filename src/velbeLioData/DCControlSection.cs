using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Class to assist in the parsing and use of incoming control commands.
	/// </summary>
	internal class DCControlSection : DCSection
	{
        /// <summary>
        /// Control Types.
        /// </summary>
        internal enum ControlType
        {
            Invalid = -1,
            Stop = 0,
            Play_V1 = 1,
            Set = 2,
            Get = 3,
            ResetToDefaults = 4,
            GetRegistration = 5
        }

        /// <summary>
        /// Control type of this instance.
        /// </summary>
        private ControlType controlType;
        /// <summary>
        /// Control type of this instance.
        /// </summary>
        internal ControlType Type 
        { 
            get { return controlType; } 
            set { controlType = value; }
        }

		/// <summary>
		/// Constructor. Creates a control instance of the specified type.
		/// </summary>
		/// <param name="type">The control type</param>
		internal DCControlSection(ControlType type)
			: base(SectionTag.Control)
		{
			this.controlType = type;
		}

		/// <summary>
		/// Constructor. Creates a control instance from the specified data.
		/// </summary>
		/// <param name="tag">The section tag. Validated in the base class constructor.</param>
		/// <param name="data">The section data, past the size and tag data</param>
		internal DCControlSection(SectionTag tag, ushort dataSize, DCDataReader data)
			: base(tag)
		{
			if (tag != SectionTag.Control)
			{
				// Create only passes a Control tag, so this throws only for direct callers.
				throw new Exception(string.Format("Internal error: invalid tag for DCControlSection: {0}.", tag));
			}
			try
			{
				this.controlType = ReadControlType(data);
			}
			catch (Exception)
			{
				DCTools.Log(DCTools.ReportType.Warning, "Invalid Control Section received, cannot read control type.");
				throw;
			}
		}

		/// <summary>
		/// Retrieves and verifies a control section type.
		/// </summary>
		/// <param name="reader">Source of the newly created instance's section information</param>
		/// <returns>Consumed control type</returns>
		internal ControlType ReadControlType(DCDataReader reader)
		{
            // The control type is 16 bits, unlike the 32-bit attribute type.
            ControlType type = (ControlType)reader.ReadUInt16();
            switch (type)
			{
				// ResetToDefaults and GetRegistration are not listed here, so incoming values 4
				// and 5 become Invalid. The constructor keeps Invalid instead of throwing.
				case ControlType.Stop:
				case ControlType.Play_V1:
				case ControlType.Set:
				case ControlType.Get:
					break;
				default:
					DCTools.Log(DCTools.ReportType.Warning, "Invalid type: {0}.", type);
                    type = ControlType.Invalid;
					break;
			}
            return type;
		}

		/// <summary>
		/// Returns the size of the data contained by this instance.
		/// </summary>
		/// <returns>Size in bytes</returns>
		protected override int GetSize()
		{
			// The body is the 2-byte control type. The header is written but not counted.
			return base.GetSize() + 2 /* ValueOfControl */;
		}

		/// <summary>
		/// Places this instance's data into the specified data writer.
		/// </summary>
		/// <param name="writer">Writer where to place this section's data</param>
		public override void Write(DCDataWriter writer)
		{
			// Needs to write the tag and size first
			base.Write(writer);
			// A type of Invalid (-1) would go out as 0xFFFF.
			writer.WriteUInt16((ushort)Type);
		}
	}
}
