/*
 * Edits one device's scaling factor, height and enabled state through two sliders and a toggle
 * button. CreateDialog builds the dialog and calls InitializeDialogFor, which snapshots the three
 * values and loads them into the controls. Each control handler then writes its new value straight
 * into the held DeviceData and raises DeviceConfigurationChanged, so subscribers see every step as
 * it happens. The cancel handler writes the snapshot back and raises the event once more.
 */
#region Usings

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Zentevik.velbeLio.DirectControlUI.velbeLioData;

#endregion

// C# conventions: Events have names that end in Ed. Event Handlers have names that end in Handler.

namespace Zentevik.velbeLio.DirectControlUI
{
  #region ConfigurationDialog

  /// <summary>
  /// The ConfigurationProperty dialog receives and sets configuration data for for example which device
  /// to control and the intensity and height values for it.
  /// </summary>
  public class ConfigurationDialog : Zentevik.velbeLio.DirectControlUI.Dialog 
  {
    #region private data members

    /// <summary>
    /// The DeviceData given to InitializeDialogFor; every handler writes its change here and passes
    /// this object to DeviceConfigurationChanged.
    /// </summary>
    private DeviceData actualDeviceData;

    /// <summary>
    /// Values captured at initialisation; cancelButton_Clicked restores them.
    /// </summary>
    private int scalingFactorHistory;
    private DeviceHeight heightHistory;
    private bool enabledHistory;

    private System.ComponentModel.IContainer components;
    private ToggleButton disableButton;
    private ValueSlider intensitySlider;
    private ValueSlider heightSlider;
    private ValueSlider valueSlider1;

    #endregion

    #region public event handling

    /// <summary>The device configuration changed event handler delegate.</summary>
    public delegate void DeviceConfigurationChangedEventHandler(DeviceData deviceData);

    /// <summary>The device configuration changed event.</summary>
    public event DeviceConfigurationChangedEventHandler DeviceConfigurationChanged;

    #endregion

    #region constructor and destructor
    
    /// <summary> Constructor. </summary>
    public ConfigurationDialog()
    {
      InitializeComponent();
    }
        
    #endregion

    #region label/title text

    /// <summary> Title text of this dialog. </summary>
    [Category("Dialog"),
    Description("Title text of this dialog. Set TitleTextID to None to use this.")]
    public override String TitleText
    {
      get { return base.TitleText; }
      set { 
          // Keeps the title's right edge fixed while its text changes. If Right is 200 before and
          // the new text pushes it to 230, Left moves back by 30 so Right is 200 again.
          int en = this.dialogTitle.Right;
          base.TitleText = value;
          this.dialogTitle.Left -= (dialogTitle.Right - en);
      }
    }

    #endregion

    #region InitializeDialogFor

    /// <summary>
    /// InitializeDialogFor is protected, so outside callers get a configured dialog only through
    /// this method.
    /// </summary>
    public static ConfigurationDialog CreateDialog(DeviceData deviceData)
    {
      ConfigurationDialog dialog = new ConfigurationDialog();
      dialog.InitializeDialogFor(deviceData);
      return dialog;
    }

    /// <summary>
    /// InitializeDialogFor (overrides Dialog)
    /// </summary>
    /// <param name="deviceData">The DeviceData to be configured.</param>
    protected override void InitializeDialogFor(DeviceData deviceData)
    {
      // The base part is initialised before this dialog's own fields and controls are set.
      base.InitializeDialogFor(deviceData);

      actualDeviceData = deviceData;

      // The snapshot is taken before any control is touched, so it holds the device's values as
      // they were on entry.
      scalingFactorHistory = deviceData.ScalingFactor;
      heightHistory = deviceData.Height;
      enabledHistory = deviceData.Enabled;

      intensitySlider.Value = deviceData.ScalingFactor;
      // The height enum becomes a slider position; the slider's range is 0 to 3.
      heightSlider.Value = (int)deviceData.Height;
      // The toggle is inverted: selected means the device is disabled.
      disableButton.Selected = !deviceData.Enabled;

      // For a faulty device the toggle is forced to show disabled and locked. Only the control
      // changes here; deviceData.Enabled is left as it was.
      if (deviceData.Healthy == false)
      { // device is faulty - disable interaction
          this.disableButton.Selected = true;
          this.disableButton.Enabled = false;         

          // show warning
          this.TitleText = TextAssets.GetString(TextAssets.ID.id088_CP_t_faultyDevice);
      }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Intensity slider changed event handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="newValue">The new scaling factor.</param>
    private void intensitySlider_Changed(object sender, int newValue)
    {
      // The slider value is stored unchanged as the scaling factor, within the slider's range of
      // 10 to 100.
      actualDeviceData.ScalingFactor = newValue;
      if (DeviceConfigurationChanged != null)
        DeviceConfigurationChanged(actualDeviceData);
    }

    /// <summary>
    /// Height slider changed event handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="newValue">The new height value.</param>
    private void heightSlider_Changed(object sender, int newValue)
    {
      // The slider position is cast back to the height enum, mirroring the cast in
      // InitializeDialogFor.
      actualDeviceData.Height = (DeviceHeight)newValue;
      if (DeviceConfigurationChanged != null)
        DeviceConfigurationChanged(actualDeviceData);
    }

    /// <summary>
    /// This event handler receives the change in the ToggleButton.
    /// The button is used to disable control of a device.
    /// </summary>
    /// <param name="sender">The sender of the event, the ToggleButton.</param>
    /// <param name="newValue">Holds whether the button is toggled or not.</param>
    private void disableButton_Toggled(object sender, bool newValue)
    {
      // Inverted again: a selected toggle sets Enabled to false.
      actualDeviceData.Enabled = !newValue;
      if (DeviceConfigurationChanged != null)
        DeviceConfigurationChanged(actualDeviceData);
    }

    /// <summary>
    /// This event handler receives the Cancel Button Clicked event.
    /// Restore the previous state of the device.
    /// </summary>
    /// <param name="sender">The sender of the event, the ActionButton.</param>
    private void cancelButton_Clicked(object sender)
    {
      // Only fields that differ from the snapshot are written back. The event below is raised even
      // when nothing was changed.
      if (actualDeviceData.ScalingFactor != scalingFactorHistory)
        actualDeviceData.ScalingFactor = scalingFactorHistory;
      if (actualDeviceData.Height != heightHistory)
        actualDeviceData.Height = heightHistory;
      if (actualDeviceData.Enabled != enabledHistory)
        actualDeviceData.Enabled = enabledHistory;

      // Inform the subscribers.
      if (DeviceConfigurationChanged != null)
        DeviceConfigurationChanged(actualDeviceData);
    }

    #endregion

    #region Dispose override (generated)

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only managed components are released here; the base class always gets its call.
      if ( disposing )
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationDialog));
      this.disableButton = new Zentevik.velbeLio.DirectControlUI.ToggleButton();
      this.intensitySlider = new Zentevik.velbeLio.DirectControlUI.ValueSlider();
      this.heightSlider = new Zentevik.velbeLio.DirectControlUI.ValueSlider();
      this.valueSlider1 = new Zentevik.velbeLio.DirectControlUI.ValueSlider();
      this.SuspendLayout();
      this.cancelButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id015_CP_t_Cancel;
      this.cancelButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.DisabledWashImage")));
      this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
      this.cancelButton.ForeColor = System.Drawing.Color.White;
      this.cancelButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id015_CP_h_Cancel;
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.SmallDark;
      this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
      this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
      this.cancelButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.cancelButton_Clicked);
      this.okButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id014_CP_t_OK;
      this.okButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("okButton.DisabledWashImage")));
      this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
      this.okButton.ForeColor = System.Drawing.Color.White;
      this.okButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id014_CP_h_OK;
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.SmallDark;
      this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
      this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
      resources.ApplyResources(this.dialogTitle, "dialogTitle");
      this.dialogTitle.ForeColor = System.Drawing.Color.DimGray;
      this.disableButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.disableButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id013_CP_t_Disable;
      this.disableButton.ButtonTextIDSelected = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id013_CP_t_Enable;
      this.disableButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.disableButton.DialogResult = System.Windows.Forms.DialogResult.None;
      this.disableButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("disableButton.DisabledWashImage")));
      this.disableButton.FadeInTickDelta = 0.1F;
      this.disableButton.FadeOutTickDelta = 0.1F;
      this.disableButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("disableButton.FaderImage")));
      resources.ApplyResources(this.disableButton, "disableButton");
      this.disableButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
      this.disableButton.ImageOffset = new System.Drawing.Point(0, 0);
      this.disableButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id013_CP_h_Disable;
      this.disableButton.InfoTextIDSelected = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id013_CP_h_Enable;
      this.disableButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.SmallLight;
      this.disableButton.MaximumSize = new System.Drawing.Size(71, 23);
      this.disableButton.MinimumSize = new System.Drawing.Size(71, 23);
      this.disableButton.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
      this.disableButton.Name = "disableButton";
      this.disableButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("disableButton.NormalImage")));
      this.disableButton.Selected = false;
      this.disableButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("disableButton.SelectedImage")));
      this.disableButton.SwitchImages = false;
      this.disableButton.TabStop = false;
      this.disableButton.Toggled += new Zentevik.velbeLio.DirectControlUI.ToggleButton.ToggleButtonToggledHandler(this.disableButton_Toggled);
      this.intensitySlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.intensitySlider.BackgroundType = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderBackgroundType.Dark;
      this.intensitySlider.HeightSlider = false;
      this.intensitySlider.InfoText = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id011_CP_h_Intensity;
      this.intensitySlider.Label = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id011_CP_t_Intensity;
      resources.ApplyResources(this.intensitySlider, "intensitySlider");
      this.intensitySlider.Maximum = 100;
      this.intensitySlider.MaximumSize = new System.Drawing.Size(67, 178);
      this.intensitySlider.Minimum = 10;
      this.intensitySlider.MinimumSize = new System.Drawing.Size(67, 178);
      this.intensitySlider.Name = "intensitySlider";
      this.intensitySlider.Orientation = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderOrientation.Vertical;
      this.intensitySlider.Value = 10;
      this.intensitySlider.Changed += new Zentevik.velbeLio.DirectControlUI.ValueSlider.ValueSliderChangedHandler(this.intensitySlider_Changed);
      this.heightSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.heightSlider.BackgroundType = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderBackgroundType.Light;
      this.heightSlider.HeightSlider = true;
      this.heightSlider.InfoText = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id012_CP_h_Height;
      this.heightSlider.Label = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id012_CP_t_Height;
      resources.ApplyResources(this.heightSlider, "heightSlider");
      this.heightSlider.Maximum = 3;
      this.heightSlider.MaximumSize = new System.Drawing.Size(67, 178);
      this.heightSlider.Minimum = 0;
      this.heightSlider.MinimumSize = new System.Drawing.Size(67, 178);
      this.heightSlider.Name = "heightSlider";
      this.heightSlider.Orientation = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderOrientation.Vertical;
      this.heightSlider.Value = 0;
      this.heightSlider.Changed += new Zentevik.velbeLio.DirectControlUI.ValueSlider.ValueSliderChangedHandler(this.heightSlider_Changed);
      this.valueSlider1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.valueSlider1.BackgroundType = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderBackgroundType.Light;
      this.valueSlider1.HeightSlider = false;
      this.valueSlider1.InfoText = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.None;
      this.valueSlider1.Label = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.None;
      resources.ApplyResources(this.valueSlider1, "valueSlider1");
      this.valueSlider1.Maximum = 3;
      this.valueSlider1.MaximumSize = new System.Drawing.Size(67, 178);
      this.valueSlider1.Minimum = 1;
      this.valueSlider1.MinimumSize = new System.Drawing.Size(67, 178);
      this.valueSlider1.Name = "valueSlider1";
      this.valueSlider1.Orientation = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderOrientation.Vertical;
      this.valueSlider1.Value = 2;
      this.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.configDlg_bg;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.heightSlider);
      this.Controls.Add(this.intensitySlider);
      this.Controls.Add(this.disableButton);
      this.Name = "ConfigurationDialog";
      this.Controls.SetChildIndex(this.cancelButton, 0);
      this.Controls.SetChildIndex(this.okButton, 0);
      this.Controls.SetChildIndex(this.disableButton, 0);
      this.Controls.SetChildIndex(this.intensitySlider, 0);
      this.Controls.SetChildIndex(this.heightSlider, 0);
      this.Controls.SetChildIndex(this.dialogTitle, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }

  #endregion    
}
