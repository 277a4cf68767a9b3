/*
 * Checks SceneDatabase and SceneData against the devices StandIn provides, comparing the lines it
 * records as sent to each device with expected colours. Hsb turns an HSB colour into the same text
 * StandIn.Rgb makes, so expected and sent values compare as strings. Tests that change a numbered
 * scene stop any scene they started and call StandIn.Forget for that number, since SceneDatabase
 * is one instance for all tests. Sweep waits for an animation's values and drops its start colour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The rules the scene jobs rest on: SceneDatabase, SceneData and the animation against the
	/// velbeLio system stand-in.
	/// </summary>
	public class SceneTests
	{
		internal static string Hsb(int hue, int saturation, int brightness)
		{
			// Converted to RGB first, so an expected HSB value compares with the RGB text of a
			// Play_V1 line.
			RGBColour colour = ColourConvertor.HSBToRGBColour(new HSBColour(hue, saturation, brightness));
			return StandIn.Rgb(colour.Red, colour.Green, colour.Blue);
		}

		/// <summary>
		/// The Play_V1 values the light gets from the animation after the line count given, after
		/// its start colour, up to the given number. The start colour goes out together with the
		/// first step, which then supersedes it in the server's queue when that has not been sent.
		/// </summary>
		internal static string[] Sweep(DeviceData light, string startColour, int count, int before)
		{
			// Recomputed on each poll from the lines after before, so values sent earlier or to
			// other devices never count; SkipWhile drops the start colour only at the head, not a
			// later return to it.
			Func<string[]> values = () => StandIn.Lines().Skip(before).Where(l => l.StartsWith("server " + light.ServerId + " Play_V1"))
				.Select(StandIn.Value).SkipWhile(v => v == startColour).ToArray();
			// WaitFor polls until enough values have arrived; Take keeps exactly count of them,
			// since the animation goes on sending.
			StandIn.WaitFor(() => values().Length >= count);
			return values().Take(count).ToArray();
		}

		[Fact]
		public void SceneBrightnessScalesStaticScenesOnly()
		{
			SceneDatabase scenes = StandIn.Scenes;
			DeviceData light = StandIn.Find("Test light");
			SceneData scene = scenes.GetSceneData(9);
			try
			{
				scenes.RunScene(9, 50);
				// Scene brightness 50 halves the light's setting: brightness 60 at hue 0 goes out
				// as 30 on red.
				Assert.Equal(StandIn.Rgb(30, 0, 0), StandIn.Last(StandIn.Sent(() => scenes.SendDeviceSetting(light, new HSBColour(0, 100, 60))), light));
				scenes.StopScene(false);

				// An animation that sends black once and then stays.
				scene.AnimatedState = ScenesList.SceneAnimatedState.Animated;
				scene.ColourEnd = 0;
				scene.IntensityEnd = 0;
				StandIn.Sent(() => scenes.RunScene(9, 50));
				// In an animated scene the same setting goes out unscaled, as 60.
				Assert.Equal(StandIn.Rgb(60, 0, 0), StandIn.Last(StandIn.Sent(() => scenes.SendDeviceSetting(light, new HSBColour(0, 100, 60))), light));
			}
			finally
			{
				scenes.StopScene(false);
				StandIn.Forget(9);
			}
		}

		[Fact]
		public void LightsOffInTheSceneAreSwitchedOffEachOnItsOwn()
		{
			SceneDatabase scenes = StandIn.Scenes;
			SceneData scene = scenes.GetSceneData(10);
			// Single: the devices hold exactly one wall washer among the overview devices.
			WallWasherDeviceData washer = StandIn.Database.VisibleDevices.GetOverviewDevices().OfType<WallWasherDeviceData>().Single();
			SceneWallWasherDevice sceneWasher = (SceneWallWasherDevice)scene.GetSceneDevice(washer);
			sceneWasher.MiddleEnabled = true;
			sceneWasher.MiddleColour = new HSBColour(240, 100, 100);
			// The light gets an entry in the scene but is not enabled, so running the scene must
			// stop it.
			scene.GetSceneDevice(StandIn.Find("Test light"));
			try
			{
				string[] sent = StandIn.Sent(() => scenes.RunScene(10, 100));
				Assert.Equal(StandIn.Rgb(0, 0, 100), StandIn.Last(sent, StandIn.Find("Test wash M")));
				foreach (string name in new[] { "Test wash L", "Test wash R", "Test light" })
				{
					// The washer's left and right lights, off in the scene, each get their own
					// Stop while the middle one is blue.
					Assert.Equal("Stop", StandIn.Last(sent, StandIn.Find(name)));
				}
			}
			finally
			{
				scenes.StopScene(false);
				StandIn.Forget(10);
			}
		}

		[Fact]
		public void SavedDevicesRebindExactLocationFirstThenTypeAndDescription()
		{
			DeviceData light = StandIn.Find("Test light");
			DeviceData fan = StandIn.Find("Test fan");
			// Four saved devices: the light's type and description at another location, the same
			// at the light's exact location, a fan saved at West, and a description no device has.
			SceneLightDevice elsewhere = new SceneLightDevice { Type = light.Type, Description = "light_l", Location = DeviceLocation.South };
			SceneLightDevice exact = new SceneLightDevice { Type = light.Type, Description = "light_l", Location = DeviceLocation.NorthWest };
			SceneFanDevice moved = new SceneFanDevice { Description = "fan_r", Location = DeviceLocation.West };
			SceneLightDevice gone = new SceneLightDevice { Type = light.Type, Description = "light_r" };
			SceneData scene = new SceneData();
			scene.DeviceData = new SceneDevice[] { elsewhere, exact, moved, gone };
			SceneData.SetFileDirectory(StandIn.Folder);
			try
			{
				// The exact-location entry takes the light although the other entry with the same
				// type and description comes first; the fan is found by type and description, away
				// from its saved location.
				scene.ValidateScene();
				Assert.Null(elsewhere.ActualDevice);
				Assert.Same(light, exact.ActualDevice);
				Assert.Same(fan, moved.ActualDevice);
				Assert.Null(gone.ActualDevice);

				// Saving drops what found no device and keeps where the rest were found.
				scene.Save();
				SceneDevice[] saved = SceneData.Load(0).DeviceData;
				// The light keeps NorthWest, and the fan is saved at East, where it was found,
				// instead of its stored West.
				Assert.Equal(new[] { DeviceLocation.NorthWest, DeviceLocation.East }, saved.Select(d => d.Location).ToArray());
			}
			finally
			{
				// Save with no number wrote scene 0, as Load(0) shows, so its file is removed
				// here.
				File.Delete(Path.Combine(StandIn.Folder, "Scene00.xml"));
			}
		}

		/// <summary>
		/// The saved properties of a scene or a scene device, by name.
		/// </summary>
		internal static Dictionary<string, object> Saved(object data)
		{
			// Writable properties without XmlIgnore; DeviceData is left out and compared by the
			// caller entry by entry.
			return data.GetType().GetProperties()
				.Where(p => p.CanWrite && p.GetCustomAttribute<XmlIgnoreAttribute>() == null && p.Name != "DeviceData")
				.ToDictionary(p => p.Name, p => p.GetValue(data));
		}

		[Fact]
		public void SaveAndLoadKeepEveryField()
		{
			SceneDatabase scenes = StandIn.Scenes;
			// Every field is then set to its own value, so a field not written or not read back
			// shows as a difference.
			SceneData scene = SceneData.Load(8);
			scene.Name = "Test fields";
			scene.Brightness = 150;
			scene.AnimatedState = ScenesList.SceneAnimatedState.Animated;
			scene.IntensityStart = 10;
			scene.IntensityEnd = 90;
			scene.IntensityDirection = DualSlider.DirectionMode.Decreasing;
			scene.ColourStart = 30;
			scene.ColourEnd = 300;
			scene.ColourDirection = DualSlider.DirectionMode.Decreasing;
			scene.Duration = 3600;
			scene.DeviceData = new SceneDevice[] {
				new SceneLightDevice { Type = DeviceType.SpeakerLight, Location = DeviceLocation.SouthEast, Enabled = true, Description = "light_r", Colour = new HSBColour(10, 20, 30) },
				new SceneWallWasherDevice { Location = DeviceLocation.South, LeftEnabled = true, LeftDescription = "wl", LeftColour = new HSBColour(1, 2, 3),
					MiddleDescription = "wm", MiddleColour = new HSBColour(4, 5, 6), RightEnabled = true, RightDescription = "wr", RightColour = new HSBColour(7, 8, 9) },
				new SceneFanDevice { Location = DeviceLocation.West, Enabled = true, Description = "fan_l", Intensity = 40 } };
			try
			{
				scene.Save(false);
				SceneData loaded = SceneData.Load(8);
				Assert.Equal(Saved(scene), Saved(loaded));
				// Types are compared first, so a device loaded as the wrong scene device type
				// fails before its fields are compared.
				Assert.Equal(scene.DeviceData.Select(d => d.GetType()), loaded.DeviceData.Select(d => d.GetType()));
				Assert.Equal(scene.DeviceData.Select(Saved), loaded.DeviceData.Select(Saved));
			}
			finally
			{
				StandIn.Forget(8);
			}
		}

		[Fact]
		public void AnimationKeepsBrightnessWithinItsRange()
		{
			// The brightness direction against the order of the ends overshoots both ends.
			SceneData scene = new SceneData();
			scene.AnimatedState = ScenesList.SceneAnimatedState.Animated;
			scene.ColourEnd = 0;
			scene.IntensityStart = 90;
			scene.IntensityEnd = 10;
			scene.Duration = 2;
			try
			{
				// The line count before the run, so Sweep sees only this run's values.
				int before = StandIn.Lines().Length;
				scene.Run(false);
				// 90 + 80 and 10 - 80 stop at the bounds; nothing is sent while it stays there.
				Assert.Equal(new[] { Hsb(0, 100, 100), Hsb(0, 100, 0) }, Sweep(StandIn.Find("Test light"), Hsb(0, 100, 90), 2, before));
			}
			finally
			{
				// Run(false) leaves the animation sending after the checks, so it is stopped here.
				scene.Stop();
			}
		}
	}
}
