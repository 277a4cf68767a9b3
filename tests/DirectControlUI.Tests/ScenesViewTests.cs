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
		private static MainWindow window;

		internal static MainWindow Window
		{
			get
			{
				if (window == null)
				{
					SceneDatabase scenes = StandIn.Scenes;
					window = new MainWindow(TextAssets.ID.None);
					window.Show();
					window.State = MainWindow.DCUIState.Scenes;
				}
				return window;
			}
		}

		internal static ScenesViewPanel Panel { get { return Field<ScenesViewPanel>(Window, "scenesViewPanel"); } }

		internal static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
				{
					return (T)field.GetValue(owner);
				}
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		internal static object Call(object owner, string name, params object[] args)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				if (method != null)
				{
					return method.Invoke(owner, args);
				}
			}
			throw new MissingMethodException(owner.GetType().Name, name);
		}

		/// <summary>
		/// Clicks the panel's button of the given field name.
		/// </summary>
		internal static void Press(string button)
		{
			Field<ActionButton>(Panel, button).PerformClick();
		}

		/// <summary>
		/// Selects the scene as a click on the scenes list does.
		/// </summary>
		internal static void Select(int id)
		{
			Call(Field<ScenesList>(Panel, "scenesList"), "SetSelection", id, true);
		}

		/// <summary>
		/// Runs the action, which shows a modal dialog of type T, and answers that dialog once it
		/// shows; the answer must close it.
		/// </summary>
		internal static void Answer<T>(Action open, Action<T> answer) where T : Form
		{
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog != null)
				{
					timer.Stop();
					try
					{
						answer(dialog);
					}
					catch (Exception e)
					{
						failure = e;
						dialog.Close();
					}
				}
			};
			timer.Start();
			open();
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
			object overviewDevice = Call(DeviceOverview.GetInstance(), "FindOverviewDevice", device);
			return Tuple.Create(Field<bool[]>(overviewDevice, "enabledInSceneSetting")[segment],
				Field<int[]>(overviewDevice, "intensitySetting")[segment], Field<Color[]>(overviewDevice, "colourSetting")[segment]);
		}
	}

	/// <summary>
	/// Each job of the scenes view, done through the program's main window as a user does it.
	/// </summary>
	public class ScenesViewTests
	{
		[Fact]
		public void ListShowsTheScenesAndSelectingOneShowsItsSettings()
		{
			SceneDatabase scenes = StandIn.Scenes;
			ScenesViewPanel panel = View.Panel;
			Array lines = View.Field<Array>(View.Field<ScenesList>(panel, "scenesList"), "lineArray");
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
				Assert.Equal(Tuple.Create(true, 50, Color.FromArgb(0, 255, 0)), View.Shown(light));
				Assert.False(View.Shown(StandIn.Find("Test fan")).Item1);
			}
			finally
			{
				View.Select(1);
				StandIn.Forget(3);
			}
		}
	}
}
