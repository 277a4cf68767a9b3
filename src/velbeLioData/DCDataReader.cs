using System;
using System.IO;
using System.Text;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Class to assist in reading information received from the velbeLio system.
	/// </summary>
	internal class DCDataReader
	{
		/// <summary>Data source</summary>
		protected System.IO.BinaryReader reader;

		/// <summary>
		/// Number of bytes read by this instance.
		/// </summary>
		private int readCount;
		/// <summary>
		/// Number of bytes read by this instance.
		/// </summary>
		public int ReadCount
		{
			get { return readCount; }
			set { readCount = value; }
		}

		/// <summary>
		/// Constructor. Parses the specified array of bytes, retrieving data.
		/// </summary>
		/// <param name="dataBytes">Data source</param>
		internal DCDataReader(byte[] dataBytes)
		{
			// The UTF-8 encoding affects no read here. ReadString decodes its own bytes.
			reader = new BinaryReader(new MemoryStream(dataBytes), System.Text.Encoding.UTF8);
		}

		/// <summary>
		/// Returns true if there is more data available for reading.
		/// </summary>
		/// <returns></returns>
		internal bool HasData()
		{
			bool more = false;
			try
			{
				// Any byte left is data, whether or not it starts a valid character. Any exception
				// is logged and reported as no more data.
				more = reader.BaseStream.Position < reader.BaseStream.Length;
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Info, "out of data: {0}", e.Message);
			}
			return more;
		}

		/// <summary>
		/// Read a double-octed (i.e. 16-bit) unsigned valueData from the source.
		/// </summary>
		/// <returns>Value read</returns>
		internal ushort ReadUInt16()
		{
			// The count is advanced before the read, so it still grows if the read throws at end
			// of stream. Values are read little-endian.
			this.ReadCount += 2;
			return reader.ReadUInt16();
		}

		/// <summary>
		/// Read a quad-octed (i.e. 32-bit) unsigned valueData from the source.
		/// </summary>
		/// <returns>Value read</returns>
		internal uint ReadUInt32()
		{
			this.ReadCount += 4;
			return reader.ReadUInt32();
		}

		/// <summary>
		/// Read a string.
		/// </summary>
		/// <returns>The string read, in unicode format</returns>
		internal string ReadString()
		{
			// The length prefix counts bytes, not characters. ReadUInt16 has already counted its
			// own 2 bytes, so reading "fade" adds 2 + 4 = 6.
			int Len = this.ReadUInt16();
			this.ReadCount += Len;
			byte[] ValueBytes = reader.ReadBytes(Len);
			return System.Text.Encoding.UTF8.GetString(ValueBytes);
		}

		/// <summary>
		/// Peeks a double-octed (i.e. 16-bit) unsigned value without advancing the reader.
		/// </summary>
		/// <returns>Value peeked</returns>
		internal ushort PeekUInt16()
		{
			// This leaves ReadCount alone. It throws before seeking back if fewer than 2 bytes
			// remain.
			ushort val = reader.ReadUInt16();
			reader.BaseStream.Seek(-2, SeekOrigin.Current);
			return val;
		}

		/// <summary>
		/// Discards the specified number of bytes, advancing the reader past them.
		/// </summary>
		/// <param name="nBytes">Bytes to skip</param>
		internal void DiscardBytes(int nBytes)
		{
			reader.BaseStream.Seek(nBytes, SeekOrigin.Current);
			this.ReadCount += nBytes;
		}

		/// <summary>
		/// Reads the specified number of bytes, returning their valueData as byte array.
		/// </summary>
		/// <param name="nBytes">Bytes read</param>
		internal byte[] ReadBytes(int nBytes)
		{
			// The count grows by the requested number of bytes even when the stream returns fewer.
			this.ReadCount += nBytes;
			return reader.ReadBytes(nBytes);
		}
	}
}
