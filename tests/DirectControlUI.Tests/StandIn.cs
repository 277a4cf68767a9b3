using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// Starts the program's DeviceDatabase once per test run against the velbeLio system stand-in,
	/// with a devices file and a log file of the tests' own.
	/// </summary>
	internal static class StandIn
	{
		internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "dcui-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
		internal static readonly string LogFile = Path.Combine(Folder, "stand-in.log");
		private static DeviceDatabase database;

		/// <summary>
		/// One line of the devices file: a registration script.
		/// </summary>
		internal static string Registration(string name, string description, string type, string location = "w",
			string height = "middle", string enabled = "true", string vendor = "Zentevik", int scalingFactor = 100, string healthy = "true")
		{
			return "<velbeLio version=\"4\"><Device><Vendor>" + vendor + "</Vendor><Name>" + name + "</Name>" +
				"<DeviceController>" + name + "-ctl</DeviceController><Description>" + description + "</Description>" +
				"<DeviceCommandVersion>3.00</DeviceCommandVersion><Fragment><Capability><Enabled>" + enabled + "</Enabled>" +
				"<Suspended>false</Suspended><Healthy>" + healthy + "</Healthy><ScalingFactor>" + scalingFactor + "</ScalingFactor>" +
				"<Type>" + type + "</Type><Location>" + location + "<Height>" + height + "</Height></Location></Capability></Fragment></Device></velbeLio>";
		}

		/// <summary>
		/// The stand-in's devices, as the tests know them.
		/// </summary>
		internal static readonly string[] Devices = {
			Registration("Test light", "light_l", "rgb_light", "nw"),
			Registration("Test fan", "fan_r", "fan", "e", "bottom", scalingFactor: 80),
			Registration("Test wash L", "wallwasher_l", "rgb_light", "n", "top"),
			Registration("Test wash M", "wallwasher_m", "rgb_light", "n", "top"),
			Registration("Test wash R", "wallwasher_r", "rgb_light", "n", "top"),
			Registration("Test rumbler", "Rumbler", "rumbler", "c", "bottom", healthy: "false")
		};

		internal static DeviceDatabase Database
		{
			get
			{
				if (database == null)
				{
					Directory.CreateDirectory(Folder);
					string devicesFile = Path.Combine(Folder, "devices.txt");
					File.WriteAllLines(devicesFile, Devices);
					Environment.SetEnvironmentVariable("VELBELIO_STUB_DEVICES", devicesFile);
					Environment.SetEnvironmentVariable("VELBELIO_STUB_LOG", LogFile);
					database = DeviceDatabase.GetInstance();
					WaitFor(() => database.VisibleDevices.GetOverviewDevices().Count >= 4);
				}
				return database;
			}
		}

		/// <summary>
		/// The program's SceneDatabase, saving its scenes in the tests' folder.
		/// </summary>
		internal static SceneDatabase Scenes
		{
			get
			{
				DeviceDatabase devices = Database;
				SceneDatabase scenes = SceneDatabase.GetInstance();
				SceneData.SetFileDirectory(Folder);
				return scenes;
			}
		}

		/// <summary>
		/// Deletes the saved file of the scene and reloads it, so it is a default scene again.
		/// </summary>
		internal static void Forget(int id)
		{
			File.Delete(Path.Combine(Folder, String.Format("Scene{0:00}.xml", id)));
			Scenes.ReloadScene(id);
		}

		/// <summary>
		/// The stand-in's lines so far.
		/// </summary>
		internal static string[] Lines()
		{
			return File.Exists(LogFile) ? File.ReadAllLines(LogFile) : new string[0];
		}

		/// <summary>
		/// Runs the action and returns the stand-in's lines after it, once no line has come for 300 ms.
		/// </summary>
		internal static string[] Sent(Action action)
		{
			int before = Lines().Length;
			action();
			int count = -1;
			DateTime end = DateTime.Now.AddSeconds(10);
			while (Lines().Length != count && DateTime.Now < end)
			{
				count = Lines().Length;
				System.Threading.Thread.Sleep(300);
			}
			return Lines().Skip(before).ToArray();
		}

		/// <summary>
		/// What the lines sent the device last: "Stop", the text of a Play_V1 value (a colour as
		/// the decimal of 0xRRGGBB, an intensity), or null.
		/// </summary>
		internal static string Last(string[] lines, DeviceData device)
		{
			return lines.Where(l => l.StartsWith("server " + device.ServerId + " ")).Select(Value).LastOrDefault();
		}

		internal static string Value(string line)
		{
			string[] parts = line.Split(' ');
			if (parts[2] != "Play_V1")
			{
				return parts[2];
			}
			byte[] bytes = parts.Skip(3).Select(p => Convert.ToByte(p, 16)).ToArray();
			return Encoding.ASCII.GetString(bytes, 22, bytes[20] | (bytes[21] << 8));
		}

		/// <summary>
		/// A colour as the stand-in prints it, each channel 0..100.
		/// </summary>
		internal static string Rgb(int red, int green, int blue)
		{
			return ((red << 16) | (green << 8) | blue).ToString();
		}

		/// <summary>
		/// Waits up to ten seconds for the condition, which the velbeLio threads make true.
		/// </summary>
		internal static bool WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
			{
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}

		/// <summary>
		/// The visible device with the given description, or null.
		/// </summary>
		internal static DeviceData Find(string name)
		{
			foreach (DeviceData device in Database.VisibleDevices.GetVelbeLioDevices())
			{
				if (device.Name == name)
				{
					return device;
				}
			}
			return null;
		}
	}
}
