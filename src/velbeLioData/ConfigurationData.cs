using System;
using System.IO;
using System.Xml;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The user's configuration that outlives the program: the global brightness, kept in the
	/// file Properties.Resources.configuration_data_file in the program's folder.
	/// </summary>
	internal static class ConfigurationData
	{
		private const int DEFAULT_BRIGHTNESS = 100;
		private const string ROOT_TAG = "Configuration";
		private const string BRIGHTNESS_TAG = "Brightness";

		private static string FileName
		{
			get
			{
				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Resources.configuration_data_file);
			}
		}

		/// <summary>
		/// Returns the saved global brightness, or 100 when none is saved.
		/// </summary>
		internal static int GetBrightness()
		{
			int brightness = DEFAULT_BRIGHTNESS;
			try
			{
				if (File.Exists(FileName))
				{
					XmlDocument document = new XmlDocument();
					document.Load(FileName);
					XmlNode node = document.DocumentElement[BRIGHTNESS_TAG];
					if (node == null || !Int32.TryParse(node.InnerText, out brightness))
					{
						brightness = DEFAULT_BRIGHTNESS;
					}
				}
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Warning, "Could not read the configuration: {0}", e.Message);
			}
			return brightness;
		}

		/// <summary>
		/// Saves the current global brightness.
		/// </summary>
		internal static void Save()
		{
			try
			{
				XmlDocument document = new XmlDocument();
				XmlElement root = document.CreateElement(ROOT_TAG);
				XmlElement brightness = document.CreateElement(BRIGHTNESS_TAG);
				brightness.InnerText = DeviceDatabase.GetInstance().GlobalBrightness.ToString();
				root.AppendChild(brightness);
				document.AppendChild(root);
				document.Save(FileName);
			}
			catch (Exception e)
			{
				DCTools.Log(DCTools.ReportType.Warning, "Could not save the configuration: {0}", e.Message);
			}
		}
	}
}
