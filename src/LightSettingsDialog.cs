/*
 * A dialog that edits the colour and on/off state of one light in a scene, applying each change
 * live. The device is either a plain light or one of a wall washer's three lights.
 * InitializeDialogFor must run first: it picks the device and snapshots the starting colour and
 * state. Each control change updates the scene device and raises a settings-changed event. While
 * the scene runs, the change is also sent to the hardware. OK marks the scene modified if anything
 * differs from the snapshot, while Cancel restores the snapshot both live and in the scene device.
 */
using System;
using System.Windows.Forms;

using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI
{
	public partial class LightSettingsDialog : SettingsDialog
	{
		/**
		 * Access to the super class' sceneDevice would only result in conversion exceptions,
		 * since it hold the device as its super class, so they are directly hold here:
		 */
		private HSBColour		   colourHistory;
		/// <summary>
		/// After InitializeDialogFor, at most one of lightDevice and wallWasherDevice is non-null,
		/// and every getter and setter below branches on which one is set.
		/// </summary>
		private SceneLightDevice   lightDevice;
		private SceneWallWasherDevice wallWasherDevice;
		/// <summary>
		/// Selects which of the wall washer's three lights this dialog edits; it is read from the
		/// device data's SelectedLight when the dialog is initialised.
		/// </summary>
		private WallWasherDeviceData.WallWasherLight wallWasherLight;
		
		public LightSettingsDialog(DeviceData deviceData)
		{
			InitializeComponent();
			colourHistory		= new HSBColour();
			lightDevice			= null;
			wallWasherDevice	= null;
		}

		/// <summary>
		/// Forwards to the base overload with the typed device; if neither device is set, no event
		/// is raised.
		/// </summary>
		private void SendSettingsChangedEvent()
		{
			if (lightDevice != null)
			{
				SendSettingsChangedEvent(lightDevice);
			}
			else if (wallWasherDevice != null)
			{
				SendSettingsChangedEvent(wallWasherDevice);
			}
		}

		private HSBColour GetSceneDeviceColour()
		{
			if (lightDevice != null)
			{
				return lightDevice.Colour;
			}
			else if (wallWasherDevice != null)
			{
				switch (wallWasherLight)
				{
					case WallWasherDeviceData.WallWasherLight.Left:
						return wallWasherDevice.LeftColour;
					case WallWasherDeviceData.WallWasherLight.Middle:
						return wallWasherDevice.MiddleColour;
					case WallWasherDeviceData.WallWasherLight.Right:
						return wallWasherDevice.RightColour;
				}
			}
			// Fallback when no device is set or the selected light matches no case, so the
			// selector still gets a valid colour.
			return new HSBColour();
		}

		private bool GetSceneDeviceEnabled()
		{
			if (lightDevice != null)
			{
				return lightDevice.Enabled;
			}
			else if (wallWasherDevice != null)
			{
				switch (wallWasherLight)
				{
					case WallWasherDeviceData.WallWasherLight.Left:
						return wallWasherDevice.LeftEnabled;
					case WallWasherDeviceData.WallWasherLight.Middle:
						return wallWasherDevice.MiddleEnabled;
					case WallWasherDeviceData.WallWasherLight.Right:
						return wallWasherDevice.RightEnabled;
				}
			}
			return false;
		}

		private void SetSceneDeviceColour(HSBColour colour)
		{
			if (lightDevice != null)
			{
				lightDevice.Colour = colour;
			}
			else if (wallWasherDevice != null)
			{
				switch (wallWasherLight)
				{
					case WallWasherDeviceData.WallWasherLight.Left:
						wallWasherDevice.LeftColour = colour;
						break;
					case WallWasherDeviceData.WallWasherLight.Middle:
						wallWasherDevice.MiddleColour = colour;
						break;
					case WallWasherDeviceData.WallWasherLight.Right:
						wallWasherDevice.RightColour = colour;
						break;
				}
			}
		}

		private void SetSceneDeviceEnabled(bool enabled)
		{
			if (lightDevice != null)
			{
				lightDevice.Enabled = enabled;
			}
			else if (wallWasherDevice != null)
			{
				switch (wallWasherLight)
				{
					case WallWasherDeviceData.WallWasherLight.Left:
						wallWasherDevice.LeftEnabled = enabled;
						break;
					case WallWasherDeviceData.WallWasherLight.Middle:
						wallWasherDevice.MiddleEnabled = enabled;
						break;
					case WallWasherDeviceData.WallWasherLight.Right:
						wallWasherDevice.RightEnabled = enabled;
						break;
				}
			}
		}

		public override void InitializeDialogFor( SceneData sceneData, SceneDevice sceneDevice )
		{
			base.InitializeDialogFor( sceneData, sceneDevice );

			// Light and SpeakerLight both map to SceneLightDevice; any other type leaves both
			// fields null, so the getters return defaults and the setters do nothing.
			switch ( sceneDevice.Type )
			{
				case DeviceType.Light:
				case DeviceType.SpeakerLight:
					lightDevice = (SceneLightDevice)sceneDevice;
					break;
				case DeviceType.WallWasher:
					wallWasherDevice = (SceneWallWasherDevice)sceneDevice;
					wallWasherLight = ((WallWasherDeviceData)actualDeviceData).SelectedLight;
					break;
			}

			// The snapshot is read back from the controls, so the later comparisons in
			// okButton_Clicked use the values the controls actually hold.
			colourSelector.HSB = GetSceneDeviceColour();
			colourHistory		= colourSelector.HSB;
			enabledToggle.Selected = GetSceneDeviceEnabled();
			deviceEnabledHistory	= enabledToggle.Selected;
		}

		private void colourSelector_Changed(object sender, HSBColour newValue)
		{
			// A disabled light is not sent a colour, so it stays off, but the stored colour is
			// still updated below.
			if ( sceneIsRunning && enabledToggle.Selected )
			{
				SceneDatabase.GetInstance().SendDeviceSetting( actualDeviceData, newValue );
			}
			SetSceneDeviceColour(newValue);
			SendSettingsChangedEvent();
		}

		private void enabledToggle_Toggled(object sender, bool newValue)
		{
			if ( sceneIsRunning )
			{
				SceneDatabase sceneDB = SceneDatabase.GetInstance();
				
				if (newValue)
				{
					// Switching on resends the selector's current colour instead of only turning
					// the device on.
					sceneDB.SendDeviceSetting(actualDeviceData, colourSelector.HSB);
				}
				else
				{
					sceneDB.SendDeviceOff(actualDeviceData);
				}
			}
			
			SetSceneDeviceEnabled(newValue);
			SendSettingsChangedEvent();
		}

		private void okButton_Clicked(object sender)
		{
			// This only ever sets Modified to true; it never clears a flag that was already set.
			if ((!colourHistory.Equals(colourSelector.HSB)) || (deviceEnabledHistory != enabledToggle.Selected))
			{
				sceneData.Modified = true;
			}
		}

		private void cancelButton_Clicked(object sender)
		{
			if ( sceneIsRunning )
			{
				SceneDatabase sceneDB = SceneDatabase.GetInstance();

				// The live device is restored first, and then the stored settings and the scene's
				// Modified flag revert to the snapshot taken earlier.
				if (!deviceEnabledHistory)
				{
					sceneDB.SendDeviceOff(actualDeviceData);
				}
				else
				{
					sceneDB.SendDeviceSetting(actualDeviceData, colourHistory);
				}
			}
			 
			SetSceneDeviceEnabled(deviceEnabledHistory);
			SetSceneDeviceColour(colourHistory);
			sceneData.Modified = sceneModifiedHistory;
			
			SendSettingsChangedEvent();
		}
	}
}
