/*
 * Presses the scenes view of the shared main window the way a user does: View reads private fields
 * with StandIn.Get, calls private handlers with StandIn.Call, and answers modal dialogs from a
 * timer while the handler that opened them waits. Each test selects a scene, changes it, and
 * checks what the panel shows and which lines reach the devices. Cleanup in finally mostly stops
 * the scene, clears Modified, selects scene 1 and calls StandIn.Forget, so the next test starts
 * from the same shared state. Dialog answers are lambdas that must end by closing their dialog.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The program's main window on the scenes view, and its private parts the tests press.
	/// </summary>
	internal static class View
	{
		/// <summary>
		/// The tests' main window, switched to the scenes view; use it on the UI thread.
		/// </summary>
		internal static MainWindow Window
		{
			get
			{
				// Every helper goes through here, so the view is switched to scenes when needed
				// and Panel always belongs to that view.
				MainWindow window = StandIn.Window;
				if (window.State != MainWindow.DCUIState.Scenes)
				{
					window.State = MainWindow.DCUIState.Scenes;
				}
				return window;
			}
		}

		/// <summary>
		/// Read again on each use from the window's private field.
		/// </summary>
		internal static ScenesViewPanel Panel { get { return Field<ScenesViewPanel>(Window, "scenesViewPanel"); } }

		internal static T Field<T>(object owner, string name)
		{
			return (T)StandIn.Get(owner, name);
		}

		/// <summary>
		/// Clicks the panel's button of the given field name.
		/// </summary>
		internal static void Press(string button)
		{
			Field<ActionButton>(Panel, button).PerformClick();
		}

		/// <summary>
		/// Clicks the toggle button, of the panel when given a field name.
		/// </summary>
		internal static void Toggle(object button)
		{
			// A ToggleButton argument is used itself; anything else is cast to string and looked
			// up on the panel, so an argument of another type throws InvalidCastException.
			StandIn.Call(button as ToggleButton ?? Field<ToggleButton>(Panel, (string)button), "ToggleButton_MouseClick", null, null);
		}

		/// <summary>
		/// Moves the slider as a drag does.
		/// </summary>
		internal static void Slide(ValueSlider slider, int value)
		{
			StandIn.Call(slider, "SetValue", value, true);
		}

		/// <summary>
		/// Selects the scene as a click on the scenes list does.
		/// </summary>
		internal static void Select(int id)
		{
			// SetSelection is private and called with the flag that the click path passes.
			StandIn.Call(Field<ScenesList>(Panel, "scenesList"), "SetSelection", id, true);
		}

		/// <summary>
		/// Runs the action, which shows a modal dialog of type T, and answers that dialog once it
		/// shows; the answer must close it.
		/// </summary>
		internal static void Answer<T>(Action open, Action<T> answer) where T : Form
		{
			Exception failure = null;
			// A Windows Forms timer ticks on the message loop that the modal dialog keeps running,
			// so the answer runs while open() is still blocked showing the dialog.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Only a visible dialog counts, so a hidden form of the same type among OpenForms
				// is not answered.
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog != null)
				{
					// Stopped before answering, so a slow answer is not entered again by the next
					// tick and one call answers one dialog.
					timer.Stop();
					try
					{
						answer(dialog);
					}
					catch (Exception e)
					{
						// An answer that throws would leave the dialog waiting; closing it lets
						// open() return, and the exception is rethrown afterwards, wrapped, on the
						// caller's side.
						failure = e;
						dialog.Close();
					}
				}
			};
			timer.Start();
			open();
			// Dispose also stops a timer that never found its dialog.
			timer.Dispose();
			if (failure != null)
			{
				throw new Exception("Answering " + typeof(T).Name + " failed", failure);
			}
		}

		/// <summary>
		/// The overview's scene settings of the device: enabled, intensity and colour swatch of
		/// its first segment (or of the given wall washer light).
		/// </summary>
		internal static Tuple<bool, int, Color> Shown(DeviceData device, int segment = 0)
		{
			// The overview device's arrays are read by field name and indexed by segment; 0 serves
			// a device with one light.
			object overviewDevice = StandIn.Call(DeviceOverview.GetInstance(), "FindOverviewDevice", device);
			return Tuple.Create(Field<bool[]>(overviewDevice, "enabledInSceneSetting")[segment],
				Field<int[]>(overviewDevice, "intensitySetting")[segment], Field<Color[]>(overviewDevice, "colourSetting")[segment]);
		}
	}

	/// <summary>
	/// Each job of the scenes view, done through the program's main window as a user does it.
	/// </summary>
	public class ScenesViewTests
	{
		public ScenesViewTests()
		{
			// Made and shown off the UI thread, so its OnShown has run before a test uses it.
			MainWindow window = StandIn.Window;
		}

		[Fact]
		public void ListShowsTheScenesAndSelectingOneShowsItsSettings()
		{
			StandIn.OnUi(() =>
			{
				SceneDatabase scenes = StandIn.Scenes;
				ScenesViewPanel panel = View.Panel;
				Array lines = View.Field<Array>(View.Field<ScenesList>(panel, "scenesList"), "lineArray");
				// Scenes 1 to 15 fill lineArray in order at index id - 1, and those from 11 on are
				// locked.
				for (int id = 1; id <= 15; id++)
				{
					Assert.Equal(scenes.GetSceneData(id).Name, View.Field<string>(lines.GetValue(id - 1), "labelString"));
					Assert.Equal(id >= 11, View.Field<ScenesList.SceneLockedState>(lines.GetValue(id - 1), "lockedState") == ScenesList.SceneLockedState.Locked);
				}

				DeviceData light = StandIn.Find("Test light");
				SceneData scene = scenes.GetSceneData(3);
				scene.Name = "Test list";
				scene.Brightness = 40;
				SceneLightDevice sceneLight = (SceneLightDevice)scene.GetSceneDevice(light);
				sceneLight.Enabled = true;
				sceneLight.Colour = new HSBColour(120, 100, 50);
				try
				{
					View.Select(3);
					Assert.Equal("Test list", View.Field<Label>(panel, "sceneName").Text);
					Assert.Equal(40, View.Field<ValueSlider>(panel, "brightnessSlider").Value);
					// The swatch shows the hue at full brightness, pure green, while the
					// brightness of 50 is kept apart as the intensity.
					Assert.Equal(Tuple.Create(true, 50, Color.FromArgb(0, 255, 0)), View.Shown(light));
					// The fan is not enabled in scene 3, so it shows as off.
					Assert.False(View.Shown(StandIn.Find("Test fan")).Item1);
				}
				finally
				{
					View.Select(1);
					StandIn.Forget(3);
				}
			});
		}

		[Fact]
		public void StaticSceneSendsItsSettingsAndStopSwitchesEverythingOff()
		{
			StandIn.OnUi(() =>
			{
				SceneDatabase scenes = StandIn.Scenes;
				DeviceData light = StandIn.Find("Test light");
				DeviceData fan = StandIn.Find("Test fan");
				SceneData scene = scenes.GetSceneData(5);
				scene.Brightness = 50;
				SceneLightDevice sceneLight = (SceneLightDevice)scene.GetSceneDevice(light);
				sceneLight.Enabled = true;
				sceneLight.Colour = new HSBColour(0, 100, 80);
				SceneFanDevice sceneFan = (SceneFanDevice)scene.GetSceneDevice(fan);
				sceneFan.Enabled = true;
				sceneFan.Intensity = 60;
				try
				{
					View.Select(5);
					// Starting sends each enabled device its setting: the light's 80 scaled by
					// brightness 50 to 40 on red, the fan's 60 unscaled.
					string[] sent = StandIn.Sent(() => View.Toggle("startStopScene"));
					Assert.Equal(StandIn.Rgb(40, 0, 0), StandIn.Last(sent, light));
					Assert.Equal("60", StandIn.Last(sent, fan));
					// Devices not enabled in the scene are stopped.
					foreach (string name in new[] { "Test wash L", "Test wash M", "Test wash R", "Test rumbler" })
					{
						Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find(name)));
					}

					// Moving the slider to 100 while the scene runs resends at once: 80 of 100.
					sent = StandIn.Sent(() => View.Slide(View.Field<ValueSlider>(View.Panel, "brightnessSlider"), 100));
					Assert.Equal(StandIn.Rgb(80, 0, 0), StandIn.Last(sent, light));

					sent = StandIn.Sent(() => View.Toggle("startStopScene"));
					// Stopping stops every registered device; each name is taken from the Name
					// element of a registration script in StandIn.Devices.
					foreach (string registration in StandIn.Devices)
					{
						string name = registration.Split(new[] { "<Name>", "</Name>" }, StringSplitOptions.None)[1];
						Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find(name)));
					}
				}
				finally
				{
					// Cleared before selecting scene 1, since leaving a modified scene opens the
					// save offer, which nobody would answer here.
					scene.Modified = false;
					View.Select(1);
					StandIn.Forget(5);
				}
			});
		}

		[Fact]
		public void AnimatedSceneSweepsTheLightsThereAndBackAndStopsTheRest()
		{
			StandIn.OnUi(() =>
			{
				SceneDatabase scenes = StandIn.Scenes;
				SceneData scene = scenes.GetSceneData(6);
				scene.AnimatedState = ScenesList.SceneAnimatedState.Animated;
				scene.ColourStart = 330;
				scene.ColourEnd = 90;
				scene.IntensityStart = 20;
				scene.IntensityEnd = 60;
				scene.Duration = 2;
				DeviceData light = StandIn.Find("Test light");
				try
				{
					View.Select(6);
					// The line count before starting, so Sweep and the fan and rumbler checks see
					// only this run.
					int before = StandIn.Lines().Length;
					View.Toggle("startStopScene");
					// Over red: 330 to 90 and back, 60 degrees and 20 brightness a second.
					Assert.Equal(new[] { SceneTests.Hsb(30, 100, 40), SceneTests.Hsb(90, 100, 60), SceneTests.Hsb(30, 100, 40), SceneTests.Hsb(330, 100, 20) },
						SceneTests.Sweep(light, SceneTests.Hsb(330, 100, 20), 4, before));
					string[] sent = StandIn.Lines().Skip(before).ToArray();
					// The fan and the rumbler, not enabled in the scene, are stopped when it
					// starts.
					Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find("Test fan")));
					Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find("Test rumbler")));

					Assert.Equal("Stop", StandIn.Last(StandIn.Sent(() => View.Toggle("startStopScene")), light));
					// Waits longer than the one-second step seen above, to show no colour follows
					// the Stop.
					System.Threading.Thread.Sleep(1200);
					Assert.Equal("Stop", StandIn.Last(StandIn.Lines(), light));
				}
				finally
				{
					scenes.StopScene(false);
					View.Select(1);
					StandIn.Forget(6);
				}
			});
		}

		[Fact]
		public void PresetSceneSendsItsScriptAndStopStopsIt()
		{
			StandIn.OnUi(() =>
			{
				try
				{
					// Scene 12 is one of the locked scenes and runs a script from the resources.
					View.Select(12);
					string[] sent = StandIn.Sent(() => View.Toggle("startStopScene"));
					string script = Properties.Resources.velbeLio_script_scene_12;
					// The log line gives the script's length and its full text, so the whole
					// script must have been sent unchanged.
					Assert.Contains("script sent (" + script.Length + "): " + script, sent);

					sent = StandIn.Sent(() => View.Toggle("startStopScene"));
					Assert.Contains("script stopped", sent);
					// Stopping the script also stops the light.
					Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find("Test light")));
				}
				finally
				{
					StandIn.Scenes.StopScene(false);
					View.Select(1);
				}
			});
		}

		[Fact]
		public void DeviceSettingsFollowAtOnceOkKeepsThemCancelRestoresThem()
		{
			StandIn.OnUi(() =>
			{
				SceneDatabase scenes = StandIn.Scenes;
				ScenesViewPanel panel = View.Panel;
				DeviceData light = StandIn.Find("Test light");
				DeviceData fan = StandIn.Find("Test fan");
				WallWasherDeviceData washer = StandIn.Database.VisibleDevices.GetOverviewDevices().OfType<WallWasherDeviceData>().Single();
				SceneData scene = scenes.GetSceneData(4);
				SceneFanDevice sceneFan = (SceneFanDevice)scene.GetSceneDevice(fan);
				sceneFan.Enabled = true;
				sceneFan.Intensity = 50;
				try
				{
					View.Select(4);
					// The scene runs, so dialog changes reach the devices at once, which the
					// WaitFor checks inside the answers rely on.
					View.Toggle("startStopScene");

					// The fan follows its slider; Cancel puts it back.
					string[] sent = StandIn.Sent(() => View.Answer<FanSettingsDialog>(() => StandIn.Call(panel, "deviceOverview_DeviceClicked", fan), dialog =>
					{
						View.Slide(View.Field<ValueSlider>(dialog, "intensitySlider"), 70);
						// Checked inside the answer: the 70 goes out while the dialog is still
						// open, before Cancel.
						Assert.True(StandIn.WaitFor(() => StandIn.Last(StandIn.Lines(), fan) == "70"));
						dialog.cancelButton.PerformClick();
					}));
					// Cancel sends the scene's 50 again and leaves the scene unmodified.
					Assert.Equal("50", StandIn.Last(sent, fan));
					Assert.Equal(50, sceneFan.Intensity);
					Assert.False(scene.Modified);

					// The wall washer's middle light, switched on in the dialog, shows at once; Cancel
					// switches it off again.
					washer.SelectedLight = WallWasherDeviceData.WallWasherLight.Middle;
					DeviceData middle = StandIn.Find("Test wash M");
					sent = StandIn.Sent(() => View.Answer<LightSettingsDialog>(() => StandIn.Call(panel, "deviceOverview_DeviceClicked", washer), dialog =>
					{
						View.Toggle(View.Field<ToggleButton>(dialog, "enabledToggle"));
						// Enabling the middle light sends it a colour while the dialog is still
						// open.
						Assert.True(StandIn.WaitFor(() => StandIn.Last(StandIn.Lines(), middle) == StandIn.Rgb(100, 0, 0)));
						dialog.cancelButton.PerformClick();
					}));
					Assert.Equal("Stop", StandIn.Last(sent, middle));
					Assert.False(((SceneWallWasherDevice)scene.GetSceneDevice(washer)).MiddleEnabled);

					// The light takes a new hue and saturation at once; OK keeps them and marks the scene
					// modified. The saturation handle lies in the hole of the hue wheel, which gets the
					// pointer there under Mono: it is dragged up by 27 pixels.
					sent = StandIn.Sent(() => View.Answer<LightSettingsDialog>(() => StandIn.Call(panel, "deviceOverview_DeviceClicked", light), dialog =>
					{
						View.Toggle(View.Field<ToggleButton>(dialog, "enabledToggle"));
						ColourSelector selector = View.Field<ColourSelector>(dialog, "colourSelector");
						StandIn.Call(selector, "SetHueValue", 120);
						HueWheel wheel = View.Field<HueWheel>(selector, "hueWheel");
						// 125 and 118 are a position in the wheel's parent; subtracting Left and
						// Top gives the wheel's own coordinates, which its mouse handlers take.
						Point handle = new Point(125 - wheel.Left, 118 - wheel.Top);
						StandIn.Call(wheel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, handle.X, handle.Y, 0));
						StandIn.Call(wheel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, handle.X, handle.Y, 0));
						// A move with the left button held after the press makes the drag; 27
						// pixels up take saturation from 100 to 48.
						StandIn.Call(wheel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, handle.X, handle.Y - 27, 0));
						dialog.okButton.PerformClick();
					}));
					// Hue 120 and saturation 48 go out at brightness 100.
					Assert.Equal(SceneTests.Hsb(120, 48, 100), StandIn.Last(sent, light));
					// The overview shows the light enabled at intensity 100 with the new colour.
					Assert.Equal(Tuple.Create(true, 100, ColourConvertor.HSBToColor(120, 48, 100)), View.Shown(light));
					Assert.True(scene.Modified);
					Assert.True(View.Field<ActionButton>(panel, "saveChangesButton").Enabled);
				}
				finally
				{
					scenes.StopScene(false);
					View.Toggle("startStopScene");
					scene.Modified = false;
					View.Select(1);
					StandIn.Forget(4);
				}
			});
		}

		[Fact]
		public void SaveRenameAndUnsavedChangesOnLeavingTheScene()
		{
			StandIn.OnUi(() =>
			{
				SceneDatabase scenes = StandIn.Scenes;
				ScenesViewPanel panel = View.Panel;
				ValueSlider slider = View.Field<ValueSlider>(panel, "brightnessSlider");
				ActionButton save = View.Field<ActionButton>(panel, "saveChangesButton");
				ScenesList list = View.Field<ScenesList>(panel, "scenesList");
				try
				{
					View.Select(7);
					// A slider move marks the scene modified, which enables Save.
					View.Slide(slider, 60);
					Assert.True(save.Enabled);
					// Save asks first; OK writes scene 7, as Load(7) shows.
					View.Answer<SaveChangesDialog>(() => View.Press("saveChangesButton"), dialog => dialog.okButton.PerformClick());
					Assert.False(save.Enabled);
					Assert.Equal(60, SceneData.Load(7).Brightness);

					View.Answer<RenameDialog>(() => View.Press("RenameSceneButton"), dialog =>
					{
						dialog.SceneName = "Test renamed";
						dialog.okButton.PerformClick();
					});
					Assert.Equal("Test renamed", SceneData.Load(7).Name);
					Assert.Equal("Test renamed", View.Field<Label>(panel, "sceneName").Text);
					Assert.Equal("Test renamed", View.Field<string>(View.Field<Array>(list, "lineArray").GetValue(6), "labelString"));

					// Another scene, with a change unsaved: No reloads the saved scene.
					View.Slide(slider, 150);
					// 150 is dropped: the scene in memory is back at the saved 60 and unmodified.
					View.Answer<SaveChangesDialog>(() => View.Select(8), dialog => dialog.cancelButton.PerformClick());
					Assert.Equal(60, scenes.GetSceneData(7).Brightness);
					Assert.False(scenes.GetSceneData(7).Modified);

					// Leaving the view, with a change unsaved: Save saves it.
					View.Select(7);
					View.Slide(slider, 90);
					// Pressing the configuration tab with an unsaved change offers to save as
					// well.
					View.Answer<SaveChangesDialog>(() => View.Press("configurationTabButton"), dialog => dialog.okButton.PerformClick());
					Assert.Equal(90, SceneData.Load(7).Brightness);
					// Back on the view, the saved scene has nothing to save.
					Assert.True(View.Panel.Visible);
					Assert.False(save.Enabled);
				}
				finally
				{
					scenes.GetSceneData(7).Modified = false;
					View.Select(1);
					StandIn.Forget(7);
					// The renamed list line is reset apart from the scene itself.
					list.SetSceneData(7, "");
				}
			});
		}

		[Fact]
		public void AdjustAnimationPreviewsCancelRestoresOkSetsTheScene()
		{
			StandIn.OnUi(() =>
			{
				SceneDatabase scenes = StandIn.Scenes;
				ScenesViewPanel panel = View.Panel;
				ScenesList list = View.Field<ScenesList>(panel, "scenesList");
				SceneData scene = scenes.GetSceneData(2);
				// The saved properties before the dialog, compared after Cancel to show nothing
				// stayed in the scene.
				object original = SceneTests.Saved(scene);
				Func<ScenesList.SceneAnimatedState> listed = () => View.Field<ScenesList.SceneAnimatedState>(View.Field<Array>(list, "lineArray").GetValue(1), "animatedState");
				try
				{
					View.Select(2);
					View.Answer<AdjustAnimationDialog>(() => View.Press("createAnimationButton"), dialog =>
					{
						View.Field<DualSlider>(dialog, "brightnessSlider").BrightnessStart = 100;
						View.Field<TimeSlider>(dialog, "durationSlider").ValueInSeconds = 120;
						View.Toggle(View.Field<ToggleButton>(dialog, "enableButton"));
						// The list marks the scene animated while the dialog is still open.
						Assert.Equal(ScenesList.SceneAnimatedState.Animated, listed());

						// The preview sweeps the hues of 120 s in 60 s: 6 degrees a second.
						int before = StandIn.Lines().Length;
						// The outer timer has already stopped, so the nested Answer's own timer
						// answers the preview dialog.
						View.Answer<SmallDialog>(() => StandIn.Call(dialog, "previewButton_Click", null, EventArgs.Empty), preview =>
						{
							Assert.Equal(new[] { SceneTests.Hsb(6, 100, 100) }, SceneTests.Sweep(StandIn.Find("Test light"), SceneTests.Hsb(0, 100, 100), 1, before));
							preview.okButton.PerformClick();
						});
						dialog.cancelButton.PerformClick();
					});
					// Cancel puts back every saved property, Modified and the list's mark.
					Assert.Equal(original, SceneTests.Saved(scene));
					Assert.False(scene.Modified);
					Assert.Equal(ScenesList.SceneAnimatedState.NotAnimated, listed());

					View.Answer<AdjustAnimationDialog>(() => View.Press("createAnimationButton"), dialog =>
					{
						View.Field<DualSlider>(dialog, "colourSlider").ColourStart = 90;
						View.Field<TimeSlider>(dialog, "durationSlider").ValueInSeconds = 120;
						View.Toggle(View.Field<ToggleButton>(dialog, "enableButton"));
						dialog.okButton.PerformClick();
					});
					// OK stores colour start 90 and duration 120 and marks the scene modified.
					Assert.Equal(new object[] { ScenesList.SceneAnimatedState.Animated, 90, 120, true },
						new object[] { scene.AnimatedState, scene.ColourStart, scene.Duration, scene.Modified });
					Assert.Equal(ScenesList.SceneAnimatedState.Animated, listed());
					Assert.True(View.Field<ActionButton>(panel, "saveChangesButton").Enabled);
					// An animated scene disables the brightness slider, as its brightness does not
					// scale an animation.
					Assert.False(View.Field<ValueSlider>(panel, "brightnessSlider").Enabled);
				}
				finally
				{
					scene.Modified = false;
					View.Select(1);
					StandIn.Forget(2);
					// The list line's mark is reset apart from the scene.
					list.SetSceneData(2, ScenesList.SceneAnimatedState.NotAnimated);
				}
			});
		}

		[Fact]
		public void SuspendingStopsTheSceneAndLocksStartUntilResume()
		{
			StandIn.OnUi(() =>
			{
				ToggleButton start = View.Field<ToggleButton>(View.Panel, "startStopScene");
				// The suspend toggle is the configuration panel's StopButton, reached through the
				// window's field from the scenes view.
				ToggleButton suspend = View.Field<ConfigurationViewPanel>(View.Window, "configurationViewPanel").StopButton;
				try
				{
					View.Toggle(start);
					string[] sent = StandIn.Sent(() => View.Toggle(suspend));
					// Suspending stops the running scene and the light, and deselects and disables
					// start.
					Assert.False(StandIn.Scenes.IsSceneRunning());
					Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find("Test light")));
					Assert.False(start.Selected);
					Assert.False(start.Enabled);

					View.Toggle(suspend);
					// Resuming enables start again but does not restart the scene.
					Assert.True(start.Enabled);
					Assert.False(start.Selected);
				}
				finally
				{
					// Set through the properties rather than the click handler, to leave both
					// buttons off.
					suspend.Selected = false;
					start.Selected = false;
				}
			});
		}
	}
}
