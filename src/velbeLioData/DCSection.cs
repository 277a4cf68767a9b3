using System;
using System.IO;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Abstract base Section class.
	/// Concrete child classes are used to store and retrieve information to/from the velbeLio system.
	/// </summary>
	internal abstract class DCSection
	{
		/// <summary>
		/// The valid section tags for Section instances.
		/// </summary>
		internal enum SectionTag
		{
			Invalid = -1,
			Control = 0,
			Device = 1,
			Object = 2,
			Asset = 3,
			Effect = 4,
			/// <summary>
			/// 0x8000 fits in the 16-bit tag field. On the wire it arrives as the bytes 00 80.
			/// </summary>
			Attribute = 0x8000
		};

		/// <summary>
		/// Tag indicating the contents of this instance.
		/// </summary>
		private SectionTag tag;
		/// <summary>
		/// Tag indicating the contents of this instance.
		/// </summary>
		internal SectionTag Tag { get { return tag; } }

		/// <summary>
		/// Returns a parsed and packaged Section instance containing, if possible,
		/// the valid tag and size information, providing enough for child classes
		/// to parse the raw data appropriately, if necessary.
		/// </summary>
		/// <param name="reader">Data to package into a new Section instance, if possible</param>
		/// <returns>New Section instance, or null if the raw data was not a valid Section</returns>
		internal static DCSection Create(DCDataReader reader)
		{
			DCSection section = null;
			try
			{
				// An invalid tag consumes its 2 bytes but no size, so the next attempt starts
				// right after it.
				SectionTag tag = ReadTag(reader);
				if (tag != SectionTag.Invalid)
				{
					ushort size = reader.ReadUInt16();
					// The count is reset after the 4-byte header so that ReadCount measures only
					// the body, which is what the size field counts.
					reader.ReadCount = 0;
					switch (tag)
					{
						case SectionTag.Control:
							section = new DCControlSection(tag, size, reader);
							break;
						case SectionTag.Device:
							// Ignored
							section = new DCIgnoredSection(tag, size, reader);
							break;
						case SectionTag.Object:
							// Ignored
							section = new DCIgnoredSection(tag, size, reader);
							break;
						case SectionTag.Asset:
							section = new DCAssetSection(tag, size, reader);
							break;
						case SectionTag.Effect:
							section = new DCEffectSection(tag, size, reader);
							break;
						case SectionTag.Attribute:
							section = new DCAttributeSection(tag, size, reader);
							break;
						// This branch is not reachable from ParseTag, which only returns the tags
						// handled above or Invalid.
						default:
							DCTools.Log(DCTools.ReportType.Error, "Internal error, unrecognized SectionTag '{0}'.", tag);
							break;
					}
					// We're done the Section. Make sure we read all the info we wanted.
					if (reader.ReadCount != size)
					{
						// A mismatch is only logged. The reader is not moved to the section end,
						// so the next section is parsed from wherever this one stopped.
						DCTools.Log(DCTools.ReportType.Warning, "Section parser read {0} bytes instead of the specified {1}.", reader.ReadCount, size);
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions thrown by section constructors land here, so a malformed section
				// yields null instead of an exception.
				DCTools.Log(DCTools.ReportType.Warning, "Error reading Section valueData: {0}.", e.Message);
			}
			return section;
		}

		/// <summary>
		/// Fetches a Section of the specified type from the specified reader.
		/// It will ignore a section if 'forever' is false and the Section does not match the specified type,
		/// otherwise it'll loop through the available data looking for one that matches.
		/// If what it finds is not valid Section data, then an error is logged.
		/// </summary>
		/// <param name="tag">Type of Section to find</param>
		/// <param name="reader">Reader with data from incoming command</param>
		/// <param name="forever">If true, keeps looking through remaining data after encountering a 'false'</param>
		/// <returns></returns>
		internal static DCSection FetchSection(SectionTag tag, DCDataReader reader, bool forever)
		{
			DCSection section = null;
			// Every pass consumes at least a tag. With forever false, a non-matching section is
			// already consumed when the loop stops. Null sections are skipped in both modes.
			while (section == null && reader.HasData())
			{
				DCSection fetched = DCSection.Create(reader);
				if (fetched != null)
				{
					if (fetched.Tag == tag)
					{
						section = fetched;
					}
					else
					{
						// This section didn't match our type. Keep looking (forever) or bail.
						if (!forever)
						{
							// Not found this time around. We're outta here.
							break;
						}
						DCTools.Log(DCTools.ReportType.Warning, "Ignored unexpected '{0}' Section while looking for '{1}' Section. Continuing to look.", fetched.Tag, tag);
					}
				}
				else
				{
					DCTools.Log(DCTools.ReportType.Warning, "Out-of-section valueData ignored.");
				}
			}
			return section;
		}

		/// <summary>
		/// Constructor. Specifies the tag for this Section.
		/// </summary>
		/// <param name="tag">Tag specifier</param>
		protected DCSection(SectionTag tag)
		{
			this.tag = tag;
		}

		/// <summary>
		/// Reads and validates an velbeLio section tag.
		/// </summary>
		/// <returns>Read tag, or Invalid if there is no valid data to read</returns>
		internal static SectionTag ReadTag(DCDataReader reader)
		{
			return ParseTag(reader.ReadUInt16());
		}

		/// <summary>
		/// Peeks, and validates, an velbeLio section tag.
		/// </summary>
		/// <returns>Peeked tag, or Invalid if there is no valid data to read</returns>
		internal static SectionTag PeekTag(DCDataReader reader)
		{
			return ParseTag(reader.PeekUInt16());
		}

		/// <summary>
		/// Returns a validated SectionTag value for the specified raw value data,
		/// or Invalid if the specified data doesn't contain a valid tag.
		/// </summary>
		/// <param name="tagData"></param>
		/// <returns></returns>
		private static SectionTag ParseTag(ushort tagData)
		{
			// A ushort can never become -1, so Invalid only comes from the default branch.
			SectionTag tag = (SectionTag)tagData;
			switch (tag)
			{
				case SectionTag.Control:
				case SectionTag.Device:
				case SectionTag.Object:
				case SectionTag.Asset:
				case SectionTag.Effect:
				case SectionTag.Attribute:
					break;
				default:
					DCTools.Log(DCTools.ReportType.Warning, "Invalid tag valueData: {0}.", tag);
					tag = SectionTag.Invalid;
					break;
			}
			return tag;
		}

		/// <summary>
		/// Places this instance's data into the specified data writer.
		/// This method must be called by overriding child methods before anything else is done.
		/// </summary>
		/// <param name="writer">Writer where to place this section's data</param>
		public virtual void Write(DCDataWriter writer)
		{
			// Write the Section tag (bytes 0-1), then the size (bytes 2-3)
			writer.WriteUInt16((ushort)Tag);
			// The base size is 0 and subclasses add only their body, so the size written excludes
			// the 4-byte header. Example: a Stop control goes out as 00 00 02 00 00 00.
			int size = GetSize();
			if (size <= 0xFFFF)
			{
				writer.WriteUInt16((ushort)size);
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Warning, "Size is too big: {0}! Aborting WriteUInt16.", size);
			}
		}

		/// <summary>
		/// Returns the entire size of this instance, including its size and tag data.
		/// </summary>
		/// <returns>The bytes this Section will contain</returns>
		protected virtual int GetSize()
		{
			// Header bytes are not counted here, because Write emits them outside the size.
			return 0;
		}
	}
}
