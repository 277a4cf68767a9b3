/*
 * Base dialog for editing one scene device. It holds the shared enable toggle, the starting-value
 * fields and the DeviceSettingsChanged event that subclasses raise after each edit. CreateDialog
 * picks the subclass from the device type. InitializeDialogFor then binds the scene and records
 * its Modified flag so Cancel can restore it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Settings dialog for a device.
	/// </summary>
	public class SettingsDialog : Dialog
	{
		#region Private Data Fields
		/// <summary>
		/// Device that live commands are sent to. CreateDialog assigns it only after
		/// InitializeDialogFor, so it is still null during initialization.
		/// </summary>
		protected velbeLioData.DeviceData actualDeviceData;
		/// <summary>
		/// Toggle state at initialization. Subclasses set it and use it on OK and Cancel.
		/// </summary>
		protected bool deviceEnabledHistory;
		protected bool sceneModifiedHistory;
		/// <summary>
		/// When true, subclasses send each change to hardware immediately rather than only editing
		/// the stored scene.
		/// </summary>
		protected bool sceneIsRunning;
		protected SceneData sceneData;
		private System.ComponentModel.IContainer components;
		#endregion
		#region Public Events

		/// <summary>
		/// Whenever a device has been modified in this dialog, this event is fired.
		/// </summary>
		public event DeviceSettingsChangedEventHandler DeviceSettingsChanged;

		/// <summary>
		/// Delegate, used by DeviceSettingsChanged event
		/// </summary>
		/// <param name="sceneDevice">The modified device</param>
		public delegate void DeviceSettingsChangedEventHandler(SceneDevice sceneDevice);

		#endregion
		#region Private Internal Logic

		/// <summary>
		/// Sends the DeviceSettingsChanged event to any listeners attached.
		/// </summary>
		/// <param name="sceneDevice">The modified device</param>
		protected void SendSettingsChangedEvent(SceneDevice sceneDevice)
		{
			// With no listeners attached the event is null, and the call is skipped.
			if(this.DeviceSettingsChanged != null)
			{
				this.DeviceSettingsChanged(sceneDevice);
			}

		}
		#endregion

		protected SettingsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.actualDeviceData = null;
			this.sceneIsRunning = false;
			this.deviceEnabledHistory = false;
			this.sceneModifiedHistory = false;
			this.sceneData = null;
		}

		#region Visual Constructor

		/// <summary>
		/// Overrides the TitleText variable, so we could align it again to the right.
		/// </summary>
		[Category("Dialog"), Description("Title text of this dialog. Set TitleTextID to None to use this.")]
		public override string TitleText
		{
			get
			{
				return base.TitleText;
			}
			set
			{
				// Keeps the title right-aligned. For example, if the right edge is 394 and new
				// text widens the label so Right becomes 406, Left moves back by 12.
				int rightEdge = this.dialogTitle.Right;
				base.TitleText = value;
				this.dialogTitle.Left -= (this.dialogTitle.Right - rightEdge);
			}
		}

		public bool SceneIsRunning {get {return this.sceneIsRunning;} set {sceneIsRunning = value;}}

		/// <summary>
		/// Factory constructor. Dialogs must have been initialized by calling
		/// <code>InitializeDialogFor()</code> afterwards, too.
		/// </summary>
		/// <param name="deviceData">the device to initialize this device with</param>
		/// <returns>one of {FanSettingsDialog, LightSettingsDialog, null}</returns>
		public static SettingsDialog CreateDialog(velbeLioData.DeviceData deviceData)
		{
			// find out the appropriate dialog type for deviceData
			SettingsDialog result = null;
			// Light, WallWasher and SpeakerLight share LightSettingsDialog. Any other type returns
			// null before any initialization.
			switch(deviceData.Type)
			{
				case DeviceType.Fan:
					result = new FanSettingsDialog(deviceData);
					break;
				case DeviceType.Light:
				case DeviceType.WallWasher:
				case DeviceType.SpeakerLight:
					result = new LightSettingsDialog(deviceData);
					break;
				default: return null;
			}
			// initialize the dialog
			result.InitializeDialogFor(deviceData);
			result.actualDeviceData = deviceData;
			return result;
		}
		#endregion
		#region Initialization
		public virtual void InitializeDialogFor(SceneData sceneData, SceneDevice sceneDevice)
		{
			this.sceneData = sceneData;
			// sceneData must not be null, since it is dereferenced here.
			this.sceneModifiedHistory = this.sceneData.Modified;
		}
		#endregion
		#region Disposal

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
			this.enabledToggle = new ToggleButton();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
			this.okButton.Location = new System.Drawing.Point(261, 142);
			this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
			this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
			// 
			// cancelButton
			// 
			this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
			this.cancelButton.Location = new System.Drawing.Point(332, 142);
			this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
			this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
			// 
			// enabledToggle
			// 
			this.enabledToggle.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.enabledToggle.ButtonTextID = TextAssets.ID.None;
			this.enabledToggle.ButtonTextIDSelected = TextAssets.ID.None;
			this.enabledToggle.Cursor = System.Windows.Forms.Cursors.Hand;
			this.enabledToggle.DialogResult = System.Windows.Forms.DialogResult.None;
			this.enabledToggle.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.DisabledWashImage")));
			this.enabledToggle.FadeInTickDelta = 0.1F;
			this.enabledToggle.FadeOutTickDelta = 0.1F;
			this.enabledToggle.FaderImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.FaderImage")));
			this.enabledToggle.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.enabledToggle.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.enabledToggle.ImageOffset = new System.Drawing.Point(0, 0);
			this.enabledToggle.InfoTextID = TextAssets.ID.None;
			this.enabledToggle.InfoTextIDSelected = TextAssets.ID.None;
			this.enabledToggle.Location = new System.Drawing.Point(171, 142);
			this.enabledToggle.Look = ActionButton.ActionButtonLook.SmallLight;
			this.enabledToggle.MaximumSize = new System.Drawing.Size(71, 23);
			this.enabledToggle.MinimumSize = new System.Drawing.Size(71, 23);
			this.enabledToggle.Mode = FocusFader.FaderMode.Mouse;
			this.enabledToggle.Name = "enabledToggle";
			this.enabledToggle.NormalImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.NormalImage")));
			this.enabledToggle.Selected = false;
			this.enabledToggle.SelectedImage = ((System.Drawing.Image)(resources.GetObject("enabledToggle.SelectedImage")));
			this.enabledToggle.Size = new System.Drawing.Size(71, 23);
			this.enabledToggle.SwitchImages = true;
			this.enabledToggle.TabIndex = 3;
			this.enabledToggle.TabStop = false;
			this.enabledToggle.Text = "toggleButton1";
			// 
			// dialogTitle
			// 
			this.dialogTitle.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dialogTitle.ForeColor = System.Drawing.Color.DimGray;
			this.dialogTitle.Location = new System.Drawing.Point(356, 9);
			this.dialogTitle.Size = new System.Drawing.Size(38, 14);
			// 
			// SettingsDialog
			// 
			this.ClientSize = new System.Drawing.Size(403, 168);
			this.Controls.Add(this.enabledToggle);
			this.Name = "SettingsDialog";
			this.Controls.SetChildIndex(this.okButton, 0);
			this.Controls.SetChildIndex(this.enabledToggle, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.dialogTitle, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Visual Control Declarations
		/// <summary>
		/// Created and styled here; subclasses override its text, images and location in their own
		/// InitializeComponent.
		/// </summary>
		protected ToggleButton enabledToggle;
		#endregion
	}
}
