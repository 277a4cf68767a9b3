using System;
using System.IO;
using System.Text;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// class to assist in the writing of outgoing DC Command data.
	/// </summary>
	internal class DCDataWriter
	{
		/// <summary>Data byte array holder</summary>
		protected System.IO.BinaryWriter writer;
		/// <summary>Resulting data</summary>
		protected System.IO.MemoryStream dataMemory;
		
		/// <summary>
		/// Constructor. Used internally by our own constructor.
		/// </summary>
		internal DCDataWriter()
		{
			dataMemory = new MemoryStream();
			// The encoding only matters for char and string writes, which this class never makes.
			writer = new BinaryWriter(dataMemory, System.Text.Encoding.UTF8);
		}

		/// <summary>
		/// Constructor.
		/// Places the specified command data into the resulting array.
		/// This method should be called once per instance.
		/// </summary>
		/// <param name="command">Command to place in the output data</param>
		internal DCDataWriter(DCCommand command)
			: this()
		{
			WriteCommand(command);
		}

		/// <summary>
		/// Places the specified command data into the resulting array.
		/// This method should be called once per instance.
		/// </summary>
		/// <param name="command">Command to place in the output data</param>
		internal void WriteCommand(DCCommand command)
		{
			// Each call appends to the same stream. Calling it twice makes GetBytes return both
			// commands back to back.
			command.Write(this);
		}

		/// <summary>
		/// Returns the bytes that represent our data configuration.
		/// </summary>
		/// <returns></returns>
		internal byte[] GetBytes()
		{
			// ToArray copies everything written so far, so later writes do not change an array
			// already returned.
			return dataMemory.ToArray();
		}

		/// <summary>
		/// Write a double-octed (i.e. 16-bit) value into the resulting data.
		/// </summary>
		/// <param name="uint16">Value to store</param>
		internal bool WriteUInt16(ushort uint16)
		{
			// Failures are logged and reported through the return value instead of being thrown.
			// Values are written little-endian.
			bool success = false;
			try
			{
				writer.Write(uint16);
				success = true;
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Error, "Error writing data '{0}': {1}", uint16, e.Message);
			}
			return success;
		}

		/// <summary>
		/// Write a quad-octed (i.e. 32-bit) value into the resulting data.
		/// </summary>
		/// <param name="uint32">Value to store</param>
		internal bool WriteUInt32(uint uint32)
		{
			bool success = false;
			try
			{
				writer.Write(uint32);
				success = true;
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Error, "Error writing data '{0}': {1}", uint32, e.Message);
			}
			return success;
		}

		/// <summary>
		/// Write a byte array into the resulting data.
		/// </summary>
		/// <param name="bytes">Bytes</param>
		internal bool WriteBytes(byte[] bytes)
		{
			bool success = false;
			try
			{
				writer.Write(bytes);
				success = true;
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Error, "Error writing '{0}' bytes of data: {1}", bytes.Length, e.Message);
			}
			return success;
		}
	}
}
