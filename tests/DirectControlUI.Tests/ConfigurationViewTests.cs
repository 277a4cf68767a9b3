/*
 * Drives the main window's configuration view through its private handlers and fields, reached by
 * name with StandIn.Get and StandIn.Call, and checks both what the view shows and the command
 * lines StandIn records for each device. Every test takes StandIn.Mark before acting, and SentTo
 * then reads only the lines sent after that mark to one device's server. Work on controls runs
 * inside StandIn.OnUi, while waits on sent commands run outside it with StandIn.WaitFor. A dialog
 * is handled by a callback registered with StandIn.OnNextModal before the call that opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The configuration view of the main window with the stand-in's devices: the overview, the
	/// buttons and the configuration dialog, as the user works them.
	/// </summary>
	public class ConfigurationViewTests
	{
		/// <summary>
		/// Each access looks the panel up again from the window's field; it is never cached.
		/// </summary>
		private static ConfigurationViewPanel Panel
		{
			get { return (ConfigurationViewPanel)StandIn.Get(StandIn.Window, "configurationViewPanel"); }
		}

		private static DeviceOverview Overview
		{
			get { return (DeviceOverview)StandIn.Get(Panel, "deviceOverview"); }
		}

		/// <summary>
		/// The overview's entries: device and centre point.
		/// </summary>
		private static Dictionary<DeviceData, Point> Entries()
		{
			// ToDictionary throws on a repeated key, so every device must have exactly one
			// overview entry. A wall washer is therefore keyed once, not by its three lights.
			return ((ArrayList)StandIn.Get(Overview, "deviceArray")).Cast<object>().ToDictionary(
				e => (DeviceData)StandIn.Get(e, "deviceData"), e => (Point)StandIn.Get(e, "CentrePoint"));
		}

		/// <summary>
		/// A mouse event on the overview, through its own handler.
		/// </summary>
		private static void Mouse(string handler, Point at, MouseButtons button = MouseButtons.None)
		{
			// The handler is named by suffix, such as "MouseMove", "MouseDown", "MouseUp" or
			// "MouseClick". The click count is 1 and the wheel delta 0.
			StandIn.Call(Overview, "DeviceOverview_" + handler, Overview, new MouseEventArgs(button, 1, at.X, at.Y, 0));
		}

		private static List<string> SentTo(DeviceData device, int mark)
		{
			// Each recorded line starts with the server ID and a space. For server 7, "7
			// DCStopCommand" becomes "DCStopCommand", and lines for other servers are dropped.
			string server = device.ServerId + " ";
			return StandIn.Sent(mark).Where(l => l.StartsWith(server)).Select(l => l.Substring(server.Length)).ToList();
		}

		/// <summary>
		/// The entry count must equal the visible pool's overview count, so a wall washer counts
		/// once. Each entry's centre point must map back to its device's zone through
		/// FindCompassPosition.
		/// </summary>
		[Fact]
		public void EachDeviceShowsAtItsLocationAndTheWallWasherOnce()
		{
			DeviceOverview overview = Overview;
			StandIn.OnUi(() =>
			{
				Dictionary<DeviceData, Point> entries = Entries();
				Assert.Equal(StandIn.Database.VisibleDevices.GetOverviewDevices().Count, entries.Count);
				foreach (KeyValuePair<DeviceData, Point> entry in entries)
				{
					Assert.Equal(entry.Key.Location, StandIn.Call(overview, "FindCompassPosition", entry.Value));
				}
				WallWasherDeviceData wallWasher = entries.Keys.OfType<WallWasherDeviceData>().Single();
				// The order is left, middle, right, as Assemble builds the lights from the l, m
				// and r descriptions.
				Assert.Equal(new[] { "Test wash L", "Test wash M", "Test wash R" }, wallWasher.Lights.Select(l => l.Name));
			});
		}

		[Fact]
		public void RestingOnADeviceShowsAndTestsItUntilThePointerLeaves()
		{
			// Hovering over an entry shows the device and starts its test. Moving to (0, 0), where
			// the test expects no entry, stops it, so the device gets exactly the test command
			// followed by DCStopCommand.
			ConfigurationViewPanel panel = Panel;
			// A light lights up full white (0x646464), a fan runs at full strength ("100").
			foreach (string[] test in new[] {
				new[] { "Test light", Properties.Resources.s107_description_light_l, "DCPlayV1Command[6579300]" },
				new[] { "Test fan", Properties.Resources.s106_description_fan_r, "Play_V1 00 00 02 00 01 00 03 00 0f 00 00 00 00 00 00 00 00 00 01 00 03 00 31 30 30" } })
			{
				DeviceData device = StandIn.Find(test[0]);
				// A fresh mark per device keeps the light's lines out of the fan's check.
				int mark = StandIn.Mark();
				StandIn.OnUi(() =>
				{
					Mouse("MouseMove", Entries()[device]);
					// The name label is compared with a description resource, not with the
					// registered name in test[0].
					Assert.Equal(test[1], ((Label)StandIn.Get(panel, "deviceName")).Text);
					Assert.Equal(TextAssets.GetString(TextAssets.ID.id078_CT_t_StatusEnabled), ((Label)StandIn.Get(panel, "deviceStatus")).Text);
				});
				// Each step waits for the stand-in: a server drops a command that the next one overrides.
				Assert.True(StandIn.WaitFor(() => SentTo(device, mark).SequenceEqual(new[] { test[2] })), string.Join(", ", SentTo(device, mark)));
				StandIn.OnUi(() => Mouse("MouseMove", new Point(0, 0)));
				Assert.True(StandIn.WaitFor(() => SentTo(device, mark).SequenceEqual(new[] { test[2], "DCStopCommand" })));
			}
		}

		[Fact]
		public void TestAllTestsEachEnabledDeviceInTurnEachWallWasherLightOnItsOwn()
		{
			ConfigurationViewPanel panel = Panel;
			ToggleButton testButton = (ToggleButton)StandIn.Get(panel, "testButton");
			System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)StandIn.Get(panel, "testAllTimer");
			List<string> tested = new List<string>();
			bool running = true;
			// One mark serves the whole run, because SentTo filters the lines by each device's
			// server.
			int mark = StandIn.Mark();
			StandIn.OnUi(() =>
			{
				// Pressed: the first device at once, then one every two seconds. The ticks are
				// called here instead, each once the stand-in has the last test.
				testButton.Selected = true;
				Assert.True(timer.Enabled);
				Assert.Equal(2000, timer.Interval);
				// With the timer stopped, the only ticks are the calls made below. Each device is
				// read from deviceUnderTest, its Play command is awaited, and then one tick moves
				// on.
				timer.Stop();
			});
			while (running)
			{
				DeviceData device = null;
				StandIn.OnUi(() => device = (DeviceData)StandIn.Get(panel, "deviceUnderTest"));
				// deviceUnderTest holds a single light of a wall washer, so each of its lights is
				// listed under its own name.
				tested.Add(device.Name);
				Assert.True(StandIn.WaitFor(() => SentTo(device, mark).Any(c => c.Contains("Play"))), device.Name);
				StandIn.OnUi(() =>
				{
					StandIn.Call(panel, "testAll_Tick", timer, EventArgs.Empty);
					// The run ends when the button deselects itself after the last device.
					running = testButton.Selected;
				});
			}
			// Clockwise from the north-west; "Reg fan" (south-west) is disabled and left out.
			Assert.Equal(new[] { "Test light", "Test wash L", "Test wash M", "Test wash R", "Test fan", "Test rumbler" }, tested);

			// It stops when pressed again, and when the view is left.
			foreach (Action stop in new Action[] { () => testButton.Selected = false, () => StandIn.Window.State = MainWindow.DCUIState.Scenes })
			{
				DeviceData first = null;
				mark = StandIn.Mark();
				StandIn.OnUi(() =>
				{
					testButton.Selected = true;
					first = (DeviceData)StandIn.Get(panel, "deviceUnderTest");
				});
				// Waiting for exactly one line means the first test command has arrived before the
				// stop is issued.
				Assert.True(StandIn.WaitFor(() => SentTo(first, mark).Count == 1));
				StandIn.OnUi(() =>
				{
					stop();
					Assert.False(timer.Enabled);
					Assert.False(testButton.Selected);
					Assert.Null(StandIn.Get(panel, "deviceUnderTest"));
					// Returning to the configuration state lets the second pass, and later tests,
					// start in this view.
					StandIn.Window.State = MainWindow.DCUIState.Configuration;
				});
				// The stop must reach the first device after its test command.
				Assert.True(StandIn.WaitFor(() => SentTo(first, mark).Last() == "DCStopCommand"));
			}
		}

		[Fact]
		public void StopSuspendsEveryDeviceAndTheTrayItemFollowsUntilResume()
		{
			ConfigurationViewPanel panel = Panel;
			ToolStripItem trayItem = (ToolStripItem)StandIn.Get(StandIn.Window, "enableAllToolStripMenuItem");
			// Suspending comes first and resuming second, so the database ends the test
			// unsuspended.
			foreach (bool suspend in new[] { true, false })
			{
				int mark = StandIn.Mark();
				StandIn.OnUi(() =>
				{
					// Stop from the tray menu, Resume with the view's button.
					if (suspend)
					{
						StandIn.Call(StandIn.Window, "enableAllToolStripMenuItem_Click", trayItem, EventArgs.Empty);
					}
					else
					{
						panel.StopButton.Selected = false;
					}
					Assert.Equal(suspend, panel.StopButton.Selected);
					Assert.Equal(suspend, StandIn.Database.Suspended);
					Assert.Equal(suspend ? "Restart" : "Stop", trayItem.Text);
				});
				// bool.ToString gives "True" or "False", so ToLower yields, for example,
				// "DCGetSetCommand[Suspended=true]".
				string sent = "DCGetSetCommand[Suspended=" + suspend.ToString().ToLower() + "]";
				foreach (DeviceData device in StandIn.StandInDevices())
				{
					Assert.True(StandIn.WaitFor(() => SentTo(device, mark).Contains(sent)), device.Name);
				}
			}
		}

		[Fact]
		public void ResetToDefaultGoesToEveryDevice()
		{
			int mark = StandIn.Mark();
			// The reset handler is called with its sender only.
			StandIn.OnUi(() => StandIn.Call(Panel, "resetButton_Clicked", StandIn.Get(Panel, "resetButton")));
			foreach (DeviceData device in StandIn.StandInDevices())
			{
				Assert.True(StandIn.WaitFor(() => SentTo(device, mark).Any(c => c.StartsWith("ResetToDefaults"))), device.Name);
			}
		}

		[Fact]
		public void BrightnessGoesToEachLightAndIsTheValueAtTheNextStart()
		{
			ConfigurationViewPanel panel = Panel;
			int before = StandIn.Database.GlobalBrightness;
			// The previous configuration file is kept in saved and restored in the finally block.
			string saved = StandIn.SetConfigurationFile(null);
			int mark = StandIn.Mark();
			try
			{
				StandIn.OnUi(() => StandIn.Call(panel, "brightnessSlider_Changed", StandIn.Get(panel, "brightnessSlider"), 150));
				foreach (DeviceData device in StandIn.StandInDevices())
				{
					bool light = device is LightDeviceData;
					// For a device that is not a light, the condition holds as soon as the line is
					// absent, so that wait returns at once.
					Assert.True(StandIn.WaitFor(() => SentTo(device, mark).Contains("DCGetSetCommand[NonPersistentScalingFactor=150]") == light), device.Name);
				}
				// Saved on Exit; the next start reads it.
				ConfigurationData.Save();
				Assert.Equal(150, ConfigurationData.GetBrightness());
			}
			finally
			{
				// Restoring the old brightness also sends it to each light again, as the change
				// above did.
				StandIn.OnUi(() => StandIn.Call(panel, "brightnessSlider_Changed", StandIn.Get(panel, "brightnessSlider"), before));
				StandIn.SetConfigurationFile(saved);
			}
		}

		[Fact]
		public void ClickingADeviceOpensItsDialogWhoseChangesGoAtOnceAndCancelRestores()
		{
			ConfigurationViewPanel panel = Panel;
			DeviceData fan = StandIn.Find("Test fan");
			List<string> expected = new List<string>();
			int mark = StandIn.Mark();
			StandIn.OnUi(() =>
			{
				using (StandIn.OnNextModal(dialog =>
				{
					// Each change is awaited before the next, so the expected list stays in
					// sending order.
					foreach (object[] change in new[] {
						new object[] { "intensitySlider_Changed", 40, "DCGetSetCommand[ScalingFactor=40]" },
						new object[] { "heightSlider_Changed", (int)DeviceHeight.Top, "DCGetSetCommand[Position=e top]" },
						new object[] { "disableButton_Toggled", true, "DCGetSetCommand[Enabled=false]" } })
					{
						StandIn.Call(dialog, (string)change[0], dialog, change[1]);
						expected.Add((string)change[2]);
						Assert.True(StandIn.WaitFor(() => SentTo(fan, mark).SequenceEqual(expected)), string.Join(", ", SentTo(fan, mark)));
					}
					// Cancel sends the values from before the dialog opened, in the same order.
					// The fan's own fields hold them afterwards as well.
					StandIn.Call(dialog, "cancelButton_Clicked", dialog);
					dialog.Close();
				}))
				{
					StandIn.Call(panel, "deviceOverview_DeviceClicked", fan);
				}
			});
			// These are the fan's values from before the changes: scaling 80, height bottom and
			// enabled.
			expected.AddRange(new[] { "DCGetSetCommand[ScalingFactor=80]", "DCGetSetCommand[Position=e bottom]", "DCGetSetCommand[Enabled=true]" });
			Assert.True(StandIn.WaitFor(() => SentTo(fan, mark).SequenceEqual(expected)), string.Join(", ", SentTo(fan, mark)));
			Assert.Equal(new object[] { 80, DeviceHeight.Bottom, true }, new object[] { fan.ScalingFactor, fan.Height, fan.Enabled });

			// A device registered as not healthy: faulty-device title, no enable/disable.
			DeviceData rumbler = StandIn.Find("Test rumbler");
			string title = null;
			bool toggle = true;
			StandIn.OnUi(() =>
			{
				using (StandIn.OnNextModal(dialog =>
				{
					title = ((ConfigurationDialog)dialog).TitleText;
					// For a device registered as not healthy, the enable/disable toggle is greyed
					// out, so the rumbler stays enabled.
					toggle = ((Control)StandIn.Get(dialog, "disableButton")).Enabled;
					StandIn.Call(dialog, "cancelButton_Clicked", dialog);
					dialog.Close();
				}))
				{
					StandIn.Call(panel, "deviceOverview_DeviceClicked", rumbler);
				}
			});
			Assert.Equal(TextAssets.GetString(TextAssets.ID.id088_CP_t_faultyDevice), title);
			Assert.False(toggle);
			Assert.True(rumbler.Enabled);
		}

		[Fact]
		public void ClickingTheTopmostOfTwoOverlappingDevicesOpensItsDialog()
		{
			ConfigurationViewPanel panel = Panel;
			DeviceData top = null;
			DeviceData clicked = null;
			StandIn.OnUi(() =>
			{
				// The later of the two in the list is painted on top; it is moved onto the other.
				ArrayList entries = (ArrayList)StandIn.Get(Overview, "deviceArray");
				object[] pair = entries.Cast<object>().Where(e => new[] { "Test light", "Test fan" }.Contains(((DeviceData)StandIn.Get(e, "deviceData")).Name)).ToArray();
				top = (DeviceData)StandIn.Get(pair[1], "deviceData");
				// CentrePoint is set through reflection to place the later entry exactly on the
				// earlier one, and it is put back in the finally block.
				PropertyInfo centre = pair[1].GetType().GetProperty("CentrePoint");
				Point at = (Point)centre.GetValue(pair[0]);
				Point was = (Point)centre.GetValue(pair[1]);
				centre.SetValue(pair[1], at);
				try
				{
					using (StandIn.OnNextModal(dialog =>
					{
						clicked = (DeviceData)StandIn.Get(dialog, "actualDeviceData");
						StandIn.Call(dialog, "cancelButton_Clicked", dialog);
						dialog.Close();
					}))
					{
						// The move comes before the click so the hover settles on the entry at
						// that point before it is clicked.
						Mouse("MouseMove", at);
						Mouse("MouseClick", at, MouseButtons.Left);
					}
				}
				finally
				{
					// Moving away ends the hover test before the entry is moved back.
					Mouse("MouseMove", new Point(0, 0));
					centre.SetValue(pair[1], was);
				}
			});
			Assert.Same(top, clicked);
			// The hover's Stop arrives here, not in the next test.
			StandIn.Sent(() => { });
		}

		[Fact]
		public void DraggingADeviceToAnotherZoneSendsItsNewPositionAndSwapsTheDeviceThere()
		{
			DeviceData fan = StandIn.Find("Test fan");
			DeviceData light = StandIn.Find("Test light");
			// The fan (east) onto the light (north-west), then back: the light takes each vacated zone.
			foreach (object[] drop in new[] { new object[] { DeviceLocation.NorthWest, "nw", DeviceLocation.East, "e" }, new object[] { DeviceLocation.East, "e", DeviceLocation.NorthWest, "nw" } })
			{
				int mark = StandIn.Mark();
				StandIn.OnUi(() =>
				{
					Point from = Entries()[fan];
					Point to = Entries()[light];
					// Move, press, move with the left button held, release, then move away: a
					// complete drag that ends with no device under the pointer.
					Mouse("MouseMove", from);
					Mouse("MouseDown", from, MouseButtons.Left);
					Mouse("MouseMove", to, MouseButtons.Left);
					Mouse("MouseUp", to, MouseButtons.Left);
					Mouse("MouseMove", new Point(0, 0));
					Assert.Equal(drop[0], fan.Location);
					Assert.Equal(drop[2], light.Location);
					// The swapped light's entry is also redrawn in its new zone.
					Assert.Equal(drop[2], StandIn.Call(Overview, "FindCompassPosition", Entries()[light]));
				});
				// The position line carries the zone and the device's height. On the first pass
				// the fan gets "nw bottom" and the light gets "e middle".
				Assert.True(StandIn.WaitFor(() => SentTo(fan, mark).Contains("DCGetSetCommand[Position=" + drop[1] + " bottom]")));
				Assert.True(StandIn.WaitFor(() => SentTo(light, mark).Contains("DCGetSetCommand[Position=" + drop[3] + " middle]")));
			}
		}

		[Fact]
		public void ADeviceWhoseServerIsLostLeavesTheOverviewAndClosesItsDialog()
		{
			ConfigurationViewPanel panel = Panel;
			// Adding a registration line makes a new fan appear, first in the database and then as
			// an overview entry.
			WriteDevices(StandIn.Devices.Concat(new[] { StandIn.Registration("Lost fan", "fan_l", "fan", "s") }));
			Assert.True(StandIn.WaitFor(() => StandIn.Find("Lost fan") != null));
			DeviceData lost = StandIn.Find("Lost fan");
			// Entries is read on the UI thread even while polling, since the overview belongs to
			// it.
			Assert.True(StandIn.WaitFor(() => { bool shown = false; StandIn.OnUi(() => shown = Entries().ContainsKey(lost)); return shown; }));
			bool stayedOpen = false;
			StandIn.OnUi(() =>
			{
				// The callback starts a thread so that the dialog's modal loop keeps running while
				// the devices file is rewritten without the new fan.
				using (StandIn.OnNextModal(dialog => new Thread(() =>
				{
					// Unplugged: the stand-in reports the loss on its own thread.
					WriteDevices(StandIn.Devices);
					if (!StandIn.WaitFor(() => !dialog.Visible))
					{
						stayedOpen = true;
						// If the dialog is still shown, the thread closes it through Invoke, since
						// the dialog belongs to the UI thread, and records stayedOpen for the
						// assertion.
						dialog.Invoke(new MethodInvoker(dialog.Close));
					}
				}).Start()))
				{
					StandIn.Call(panel, "deviceOverview_DeviceClicked", lost);
				}
				Assert.False(stayedOpen);
				// Closing clears the panel's configurationDialog field, as well as removing the
				// lost fan's entry.
				Assert.Null(StandIn.Get(panel, "configurationDialog"));
				Assert.DoesNotContain(lost, Entries().Keys);
			});
		}

		/// <summary>
		/// Replaces the devices file at once, so the stand-in never reads half of it.
		/// </summary>
		private static void WriteDevices(IEnumerable<string> lines)
		{
			// File.Move throws when the target exists, so the old file is deleted first, leaving
			// it briefly absent rather than half written.
			File.WriteAllLines(StandIn.DevicesFile + ".new", lines);
			File.Delete(StandIn.DevicesFile);
			File.Move(StandIn.DevicesFile + ".new", StandIn.DevicesFile);
		}
	}
}
