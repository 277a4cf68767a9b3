/*
 * Edits one fan's intensity and on/off state inside a scene. InitializeDialogFor must run first:
 * it binds the SceneFanDevice and records its starting values. Each slider or toggle change is
 * written to that device and announced through the base class's DeviceSettingsChanged event. While
 * the scene is running, each change is also sent live through SceneDatabase. OK marks the scene
 * modified only if a value differs from its starting one. Cancel writes the starting values back
 * to the device and, if the scene is running, to the hardware.
 */
using System;
using System.Resources;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Dialog for fan settings.
	/// </summary>
	public class FanSettingsDialog : SettingsDialog
	{
		/// <summary>
		/// Slider value captured at initialization; OK compares against it and Cancel restores it.
		/// </summary>
		private int intensityHistory;
		private SceneFanDevice fanDevice;
		private System.ComponentModel.IContainer components;
		public FanSettingsDialog(velbeLioData.DeviceData deviceData) : base()
		{
			InitializeComponent();
			this.intensityHistory = 0;
			this.fanDevice = null;
		}

		private void SendSettingsChangedEvent()
		{
			SendSettingsChangedEvent(this.fanDevice);
		}

		/// <summary>
		/// Init the dialog for use with the supplied sceneDevice.
		/// Updates the visual state of this dialog to reflect its actual state.
		/// </summary>
		/// <param name="sceneData">The scene this is part of</param>
		/// <param name="sceneDevice">The device to base the state on</param>
		public override void InitializeDialogFor(SceneData sceneData, SceneDevice sceneDevice)
		{
			// there is no need to initialize DLL or servers for this form.
			base.InitializeDialogFor(sceneData, sceneDevice);
			
			// The cast throws InvalidCastException unless the scene device is a SceneFanDevice.
			// The base call must come first, because it stores sceneData and its Modified flag.
			this.fanDevice = (SceneFanDevice) sceneDevice;
			this.intensitySlider.Value = this.fanDevice.Intensity;
			this.intensityHistory = this.intensitySlider.Value;
			this.enabledToggle.Selected = this.fanDevice.Enabled;
			this.deviceEnabledHistory = this.enabledToggle.Selected;
		}
		
		#region Event Handlers
		private void intensitySlider_Changed(object sender, int newValue)
		{
			// Live output needs both a running scene and an enabled fan. The stored intensity
			// below is updated either way.
			if(this.sceneIsRunning && this.enabledToggle.Selected)
			{
				SceneDatabase.GetInstance().SendDeviceSetting(this.actualDeviceData, newValue);
			}
			this.fanDevice.Intensity = newValue;

			this.SendSettingsChangedEvent();
		}

		private void enabledToggle_Toggled(object sender, bool newValue)
		{
			if(this.sceneIsRunning)
			{
				SceneDatabase localSceneDb = SceneDatabase.GetInstance();
				// Switching on resends the slider's current intensity, since the fan has no
				// separate remembered level here.
				if(newValue) localSceneDb.SendDeviceSetting(this.actualDeviceData, this.intensitySlider.Value);
				else localSceneDb.SendDeviceOff(this.actualDeviceData);
			}
			this.fanDevice.Enabled = newValue;
			this.SendSettingsChangedEvent();
		}

		/// <summary>
		/// Accept changes, indicate scene is modified, close dialog.
		/// </summary>
		/// <param name="sender"></param>
		private void okButton_Clicked(object sender)
		{
			// For example, if the starting intensity was 40 and the slider now reads 60, Modified
			// becomes true. Returning to 40 with the toggle unchanged leaves the flag as it was.
			if(this.intensityHistory != this.intensitySlider.Value || this.deviceEnabledHistory != this.enabledToggle.Selected)
			{
				this.sceneData.Modified = true;
			}
		}
		
		/// <summary>
		/// Reverse changes, revert history, close dialog.
		/// </summary>
		/// <param name="sender"></param>
		private void cancelButton_Clicked(object sender)
		{
			// restore existing scene settings for this device
			if(this.sceneIsRunning)
			{
				SceneDatabase sceneDB = SceneDatabase.GetInstance();
				// Mirrors enabledToggle_Toggled so the hardware returns to its pre-dialog state:
				// off if it started disabled, otherwise the saved intensity.
				if(this.deviceEnabledHistory == false)
				{
					sceneDB.SendDeviceOff(this.actualDeviceData);
				}
				else
				{
					sceneDB.SendDeviceSetting(this.actualDeviceData, this.intensityHistory);
				}
			}
			this.fanDevice.Enabled = this.deviceEnabledHistory;
			this.fanDevice.Intensity = this.intensityHistory;
			// Restores the scene's Modified flag captured by the base InitializeDialogFor, so a
			// cancelled edit does not mark the scene dirty.
			this.sceneData.Modified = this.sceneModifiedHistory;
			this.SendSettingsChangedEvent();
		}
		#endregion
		#region Visual Constructor

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FanSettingsDialog));
			this.intensitySlider = new ValueSlider();
			this.SuspendLayout();
			// 
			// enabledToggle
			// 
			this.enabledToggle.ButtonTextID = TextAssets.ID.id032_SPF_t_Enable;
			this.enabledToggle.ButtonTextIDSelected = TextAssets.ID.id032_SPF_t_Disable;
			this.enabledToggle.FaderImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.FaderImage")));
			this.enabledToggle.InfoTextID = TextAssets.ID.id032_SPF_h_Enable;
			this.enabledToggle.InfoTextIDSelected = TextAssets.ID.id032_SPF_h_Disable;
			this.enabledToggle.Location = new System.Drawing.Point(12, 222);
			this.enabledToggle.NormalImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.NormalImage")));
			this.enabledToggle.SelectedImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.SelectedImage")));
			this.enabledToggle.SwitchImages = false;
			this.enabledToggle.Toggled += new Zentevik.velbeLio.DirectControlUI.ToggleButton.ToggleButtonToggledHandler(this.enabledToggle_Toggled);
			// 
			// cancelButton
			// 
			this.cancelButton.ButtonTextID = TextAssets.ID.id034_SPF_t_Cancel;
			this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
			this.cancelButton.InfoTextID = TextAssets.ID.id034_SPF_h_Cancel;
			this.cancelButton.Location = new System.Drawing.Point(190, 222);
			this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
			this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
			this.cancelButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.cancelButton_Clicked);
			// 
			// okButton
			// 
			this.okButton.ButtonTextID = TextAssets.ID.id033_SPF_t_OK;
			this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
			this.okButton.InfoTextID = TextAssets.ID.id033_SPF_h_OK;
			this.okButton.Location = new System.Drawing.Point(119, 222);
			this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
			this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
			this.okButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.okButton_Clicked);
			// 
			// dialogTitle
			// 
			this.dialogTitle.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dialogTitle.Location = new System.Drawing.Point(224, 1);
			this.dialogTitle.Size = new System.Drawing.Size(38, 14);
			// 
			// intensitySlider
			// 
			this.intensitySlider.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.intensitySlider.BackgroundType = ValueSlider.SliderBackgroundType.Dark;
			this.intensitySlider.HeightSlider = false;
			this.intensitySlider.InfoText = TextAssets.ID.id031_SPF_h_Intensity;
			this.intensitySlider.Label = TextAssets.ID.id031_SPF_t_Intensity;
			this.intensitySlider.Location = new System.Drawing.Point(108, 25);
			this.intensitySlider.MaximumSize = new System.Drawing.Size(67, 178);
			this.intensitySlider.Minimum = 0;
			this.intensitySlider.MinimumSize = new System.Drawing.Size(67, 178);
			this.intensitySlider.Name = "intensitySlider";
			this.intensitySlider.Orientation = ValueSlider.SliderOrientation.Vertical;
			this.intensitySlider.Size = new System.Drawing.Size(67, 178);
			this.intensitySlider.TabIndex = 4;
			this.intensitySlider.Value = 0;
			this.intensitySlider.Changed += new Zentevik.velbeLio.DirectControlUI.ValueSlider.ValueSliderChangedHandler(this.intensitySlider_Changed);
			// 
			// FanSettingsDialog
			// 
			this.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.LightSettingsDialog_bg;
			this.ClientSize = new System.Drawing.Size(271, 248);
			this.Controls.Add(this.intensitySlider);
			this.Name = "FanSettingsDialog";
			this.Controls.SetChildIndex(this.enabledToggle, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.okButton, 0);
			this.Controls.SetChildIndex(this.intensitySlider, 0);
			this.Controls.SetChildIndex(this.dialogTitle, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Visual Control Declarations
		private ValueSlider intensitySlider;
		#endregion
	}
}
