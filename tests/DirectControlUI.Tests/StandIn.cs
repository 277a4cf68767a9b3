using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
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
		internal static readonly string DevicesFile = Path.Combine(Folder, "devices.txt");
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
					File.WriteAllLines(DevicesFile, Devices);
					Environment.SetEnvironmentVariable("VELBELIO_STUB_DEVICES", DevicesFile);
					Environment.SetEnvironmentVariable("VELBELIO_STUB_LOG", LogFile);
					Fail(0);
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
		/// Makes the stand-in answer sends, script sends and script stops with the status (a
		/// DLL_CallStatus number), or succeed again for 0.
		/// </summary>
		internal static void Fail(int status)
		{
			Environment.SetEnvironmentVariable("VELBELIO_STUB_FAIL", status.ToString());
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
			byte[] bytes = Bytes(parts);
			return Encoding.ASCII.GetString(bytes, 22, bytes[20] | (bytes[21] << 8));
		}

		/// <summary>
		/// The bytes of a stand-in line "server id type hex...", split into its words.
		/// </summary>
		private static byte[] Bytes(string[] words)
		{
			return words.Skip(3).Select(b => Convert.ToByte(b, 16)).ToArray();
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
		/// The commands the stand-in got since the log had <paramref name="mark"/> lines, as
		/// "server text": the command read back by DCCommand.FetchCommand, or as the stand-in
		/// printed it ("type hex") when that does not read it (a fan's intensity, a reset).
		/// </summary>
		internal static List<string> Sent(int mark)
		{
			List<string> sent = new List<string>();
			foreach (string line in Lines().Skip(mark).Where(l => l.StartsWith("server ")))
			{
				string[] words = line.Split(' ');
				DCCommand command = DCCommand.FetchCommand(new DCDataReader(Bytes(words)), false);
				sent.Add(words[1] + " " + (command != null ? command.ToString() : string.Join(" ", words.Skip(2))));
			}
			return sent;
		}

		/// <summary>
		/// The number of lines in the stand-in's log, to pass to Sent later.
		/// </summary>
		internal static int Mark()
		{
			DeviceDatabase devices = Database; // the stand-in, and its log, start with it
			return Lines().Length;
		}

		/// <summary>
		/// Connects to the stand-in again after a test closed the program's window (which shuts
		/// the connection down), and waits for its devices.
		/// </summary>
		internal static void Reconnect()
		{
			Database.Closing = false;
			velbeLioSystem.Startup();
			Assert.True(WaitFor(() => StandInDevices().Count == Devices.Length));
		}

		/// <summary>
		/// The visible devices (each wall washer light on its own) that the stand-in registers.
		/// </summary>
		internal static List<DeviceData> StandInDevices()
		{
			return Database.VisibleDevices.GetVelbeLioDevices().Where(v => Devices.Any(d => d.Contains("<Name>" + v.Name + "<"))).ToList();
		}

		/// <summary>
		/// Writes the program's configuration file (or deletes it, for null) and returns what it
		/// held before (null for none), so that a test can put it back.
		/// </summary>
		internal static string SetConfigurationFile(string text)
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Resources.configuration_data_file);
			string before = File.Exists(file) ? File.ReadAllText(file) : null;
			if (text == null)
			{
				File.Delete(file);
			}
			else
			{
				File.WriteAllText(file, text);
			}
			return before;
		}

		private static Form ui;
		private static MainWindow window;
		private static Exception uiError;

		/// <summary>
		/// Runs the action on the tests' UI thread, which pumps messages as the program's main
		/// thread does, and throws what it or an event handler on that thread threw.
		/// </summary>
		internal static void OnUi(Action action)
		{
			if (ui == null)
			{
				ManualResetEvent ready = new ManualResetEvent(false);
				Thread thread = new Thread(() =>
				{
					Application.ThreadException += (sender, e) => uiError = e.Exception;
					ui = new Form();
					IntPtr handle = ui.Handle;
					ready.Set();
					Application.Run();
				});
				thread.IsBackground = true;
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				ready.WaitOne();
			}
			ui.Invoke(new MethodInvoker(() =>
			{
				try { action(); }
				catch (Exception e) { uiError = e; }
			}));
			Exception error = uiError;
			uiError = null;
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
		}

		/// <summary>
		/// The program's main window, made once per test run as Program.Main makes it, on the UI
		/// thread. It is shown off screen, away from the pointer, so that no hover tests a device.
		/// </summary>
		internal static MainWindow Window
		{
			get
			{
				if (window == null)
				{
					SceneDatabase scenes = Scenes; // first, with the tests' devices and scenes folder
					OnUi(() =>
					{
						window = new MainWindow(TextAssets.ID.None);
						window.StartPosition = FormStartPosition.Manual;
						window.Location = new Point(-2000, -2000);
						window.Show();
					});
					OnUi(() => { }); // after OnShown, which Show posts
				}
				return window;
			}
		}

		/// <summary>
		/// On the UI thread: calls handle with the next modal form that opens, which handle
		/// closes (or the form is closed when handle throws). Dispose the timer if none is to come.
		/// </summary>
		internal static System.Windows.Forms.Timer OnNextModal(Action<Form> handle)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += (sender, e) =>
			{
				Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (modal != null)
				{
					timer.Dispose();
					try { handle(modal); }
					catch (Exception error)
					{
						uiError = error;
						modal.Close();
					}
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// The value of a field or property of any visibility.
		/// </summary>
		internal static object Get(object target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo field = type.GetField(name, all);
				if (field != null)
				{
					return field.GetValue(target);
				}
				PropertyInfo property = type.GetProperty(name, all);
				if (property != null)
				{
					return property.GetValue(target);
				}
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		/// <summary>
		/// Calls a method of any visibility, as the program's events would.
		/// </summary>
		internal static object Call(object target, string name, params object[] args)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				if (method != null)
				{
					try { return method.Invoke(target, args); }
					catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				}
			}
			throw new MissingMethodException(target.GetType().Name, name);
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
