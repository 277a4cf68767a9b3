using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Helpers of the velbeLio protocol: the log, the maps between protocol texts and device
	/// values, registration script reading and string field encoding.
	/// </summary>
	internal static class DCTools
	{
		#region Log
		/// <summary>
		/// Kinds of log line.
		/// </summary>
		internal enum ReportType
		{
			DLL,
			DLLError,
			Error,
			Important,
			Info,
			Major,
			Minor,
			Other,
			Progress,
			VelbeLioInfo,
			Warning
		}

		/// <summary>
		/// Writes one line to the standard output: the report type and the formatted text.
		/// </summary>
		internal static void Log(ReportType type, string format, params object[] args)
		{
			WriteLogLine(type.ToString(), format, args);
		}

		/// <summary>
		/// Writes one line "[tag] text" to the standard output. Without args the format is written
		/// as it is; a format that does not fit its args is written with the args appended.
		/// </summary>
		internal static void WriteLogLine(string tag, string format, object[] args)
		{
			string text = format;
			if (args != null && args.Length > 0)
			{
				try
				{
					text = String.Format(format, args);
				}
				catch (FormatException)
				{
					text = format + " " + String.Join(", ", args);
				}
			}
			Console.Out.WriteLine("[{0}] {1}", tag, text);
		}

		/// <summary>
		/// Logs a function text received from a server.
		/// </summary>
		internal static void TEST_PrintFunction(int serverId, string text)
		{
			Log(ReportType.VelbeLioInfo, "Function from server {0}: {1}", serverId, text);
		}

		/// <summary>
		/// Hex text of the bytes, for the log.
		/// </summary>
		internal static string TEST_PrintDataBytes(byte[] data)
		{
			if (data == null)
			{
				return "null";
			}
			return BitConverter.ToString(data).Replace('-', ' ');
		}

		/// <summary>
		/// A script on one line, for the log.
		/// </summary>
		internal static string VelbeLioScriptToString(string script)
		{
			if (script == null)
			{
				return "null";
			}
			return String.Join(" ", script.Split(new char[] { '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>
		/// Text of an error code returned by the velbeLio library.
		/// </summary>
		internal static string GetAmBXAPIError(int code)
		{
			string name = Enum.IsDefined(typeof(velbeLioSystem.DLL_CallStatus), code)
				? ((velbeLioSystem.DLL_CallStatus)code).ToString()
				: "unknown error";
			return String.Format("{0} ({1})", code, name);
		}
		#endregion

		#region Protocol maps
		/// <summary>
		/// Device kind of each registered description.
		/// </summary>
		internal static readonly Dictionary<string, PADeviceType> DeviceDescriptions = new Dictionary<string, PADeviceType>(StringComparer.OrdinalIgnoreCase)
		{
			{ DCProtocol.description_light_l, PADeviceType.SpeakerLight },
			{ DCProtocol.description_light_r, PADeviceType.SpeakerLight },
			{ DCProtocol.description_wallwasher_l, PADeviceType.WallWasher_L },
			{ DCProtocol.description_wallwasher_m, PADeviceType.WallWasher_M },
			{ DCProtocol.description_wallwasher_r, PADeviceType.WallWasher_R },
			{ DCProtocol.description_fan_l, PADeviceType.Fan },
			{ DCProtocol.description_fan_r, PADeviceType.Fan },
			{ DCProtocol.description_rumbler, PADeviceType.Rumbler }
		};

		/// <summary>
		/// Capability type text that each device kind must register.
		/// </summary>
		internal static readonly Dictionary<PADeviceType, string> DeviceTypes = new Dictionary<PADeviceType, string>
		{
			{ PADeviceType.Light, DCProtocol.type_rgb_light },
			{ PADeviceType.SpeakerLight, DCProtocol.type_rgb_light },
			{ PADeviceType.WallWasher_L, DCProtocol.type_rgb_light },
			{ PADeviceType.WallWasher_M, DCProtocol.type_rgb_light },
			{ PADeviceType.WallWasher_R, DCProtocol.type_rgb_light },
			{ PADeviceType.Fan, DCProtocol.type_fan },
			{ PADeviceType.Rumbler, DCProtocol.type_rumbler }
		};

		/// <summary>
		/// Zone of each location text.
		/// </summary>
		internal static readonly Dictionary<string, DeviceLocation> DeviceLocations = new Dictionary<string, DeviceLocation>(StringComparer.OrdinalIgnoreCase)
		{
			{ DCProtocol.location_n, DeviceLocation.North },
			{ DCProtocol.location_ne, DeviceLocation.NorthEast },
			{ DCProtocol.location_e, DeviceLocation.East },
			{ DCProtocol.location_se, DeviceLocation.SouthEast },
			{ DCProtocol.location_s, DeviceLocation.South },
			{ DCProtocol.location_sw, DeviceLocation.SouthWest },
			{ DCProtocol.location_w, DeviceLocation.West },
			{ DCProtocol.location_nw, DeviceLocation.NorthWest },
			{ DCProtocol.location_c, DeviceLocation.Center }
		};

		/// <summary>
		/// Height of each height text.
		/// </summary>
		internal static readonly Dictionary<string, DeviceHeight> DeviceHeights = new Dictionary<string, DeviceHeight>(StringComparer.OrdinalIgnoreCase)
		{
			{ DCProtocol.height_none, DeviceHeight.None },
			{ DCProtocol.height_bottom, DeviceHeight.Bottom },
			{ DCProtocol.height_middle, DeviceHeight.Middle },
			{ DCProtocol.height_top, DeviceHeight.Top }
		};

		/// <summary>
		/// Returns the key of the given value in the map (the protocol text of a location or height).
		/// </summary>
		internal static string GetProtocolText<T>(Dictionary<string, T> map, T value)
		{
			foreach (KeyValuePair<string, T> pair in map)
			{
				if (EqualityComparer<T>.Default.Equals(pair.Value, value))
				{
					return pair.Key;
				}
			}
			return null;
		}
		#endregion

		#region Value ranges
		/// <summary>
		/// Clamps a fan or rumbler intensity to 0..100.
		/// </summary>
		internal static int CorrectIntensity(int intensity)
		{
			return Math.Max(0, Math.Min(100, intensity));
		}

		/// <summary>
		/// Clamps a scaling factor to the range of the intensity slider, 10..100.
		/// </summary>
		internal static int CorrectScalingFactor(int scalingFactor)
		{
			return Math.Max(10, Math.Min(100, scalingFactor));
		}
		#endregion

		#region Scripts
		/// <summary>
		/// Protocol identifiers compare without regard to case.
		/// </summary>
		internal static bool IdentifierEquals(string first, string second)
		{
			return String.Equals(first, second, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True when the node is an element with the given tag.
		/// </summary>
		internal static bool ElementTagEquals(XmlNode node, string tag)
		{
			return node is XmlElement && IdentifierEquals(node.Name, tag);
		}

		/// <summary>
		/// The node's own text, without the text of its child elements, trimmed; null for no node.
		/// </summary>
		internal static string GetNodeText(XmlNode node)
		{
			if (node == null)
			{
				return null;
			}
			StringBuilder text = new StringBuilder();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
				{
					text.Append(child.Value);
				}
			}
			return text.ToString().Trim();
		}

		/// <summary>
		/// The text of the node's child element with the given tag, or a default text when it is
		/// missing or empty.
		/// </summary>
		internal static string GetVelbeLioStyleText(XmlNode node, string tag)
		{
			string text = GetNodeText(node[tag]);
			return String.IsNullOrEmpty(text) ? "unknown" : text;
		}

		/// <summary>
		/// Returns the device element under existingParent with the same name and device controller
		/// as the candidate, or null.
		/// </summary>
		internal static XmlNode GetExistingMatchingNode(XmlNode candidate, XmlNode existingParent)
		{
			string name = GetVelbeLioStyleText(candidate, DCProtocol.tag_name);
			string controller = GetVelbeLioStyleText(candidate, DCProtocol.tag_device_controller);
			foreach (XmlNode existing in existingParent.ChildNodes)
			{
				if (ElementTagEquals(existing, DCProtocol.tag_device) &&
					IdentifierEquals(GetVelbeLioStyleText(existing, DCProtocol.tag_name), name) &&
					IdentifierEquals(GetVelbeLioStyleText(existing, DCProtocol.tag_device_controller), controller))
				{
					return existing;
				}
			}
			return null;
		}

		/// <summary>
		/// Throws unless the root element is a velbeLio root of the supported version.
		/// </summary>
		internal static void CheckVelbeLioRoot(XmlDocument document)
		{
			XmlElement root = document.DocumentElement;
			if (root == null || !IdentifierEquals(root.Name, DCProtocol.tag_root))
			{
				throw new XmlException(String.Format("Script root is not '{0}'.", DCProtocol.tag_root));
			}
			string version = null;
			foreach (XmlAttribute attribute in root.Attributes)
			{
				if (IdentifierEquals(attribute.Name, DCProtocol.tag_version))
				{
					version = attribute.Value;
				}
			}
			if (!IdentifierEquals(version, DCProtocol.root_version))
			{
				throw new XmlException(String.Format("Script version '{0}' is not '{1}'.", version, DCProtocol.root_version));
			}
		}

		/// <summary>
		/// Reads a protocol boolean text.
		/// </summary>
		internal static bool TryGetVelbeLioBoolean(string text, out bool value)
		{
			value = IdentifierEquals(text, DCProtocol.bool_true);
			return value || IdentifierEquals(text, DCProtocol.bool_false);
		}
		#endregion

		#region Data fields
		/// <summary>
		/// Size of a string field: the 16-bit byte count and the UTF-8 bytes.
		/// </summary>
		internal static int GetVelbeLioStringFieldLength(string text)
		{
			return 2 + Encoding.UTF8.GetByteCount(text);
		}

		/// <summary>
		/// A string field as DCDataReader.ReadString reads it: the 16-bit little-endian byte count,
		/// then the UTF-8 bytes.
		/// </summary>
		internal static byte[] GetVelbeLioStringFieldBytes(string text)
		{
			byte[] textBytes = Encoding.UTF8.GetBytes(text);
			byte[] field = new byte[2 + textBytes.Length];
			field[0] = (byte)(textBytes.Length & 0xFF);
			field[1] = (byte)(textBytes.Length >> 8);
			Array.Copy(textBytes, 0, field, 2, textBytes.Length);
			return field;
		}

		/// <summary>
		/// Copies native data into a managed array.
		/// </summary>
		internal static byte[] CopyToLocalByteArray(IntPtr data, int length)
		{
			byte[] bytes = new byte[length];
			if (length > 0)
			{
				Marshal.Copy(data, bytes, 0, length);
			}
			return bytes;
		}
		#endregion
	}
}
