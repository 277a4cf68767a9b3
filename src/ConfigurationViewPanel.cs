using System.Collections.Generic;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Drawing;

namespace Zentevik.velbeLio.DirectControlUI
{
    /// <summary>
    /// The ConfigurationViewPanel shows all configured velbeLio device settings and allows them to be configured.
    /// </summary>
    public class ConfigurationViewPanel : ViewPanel
    {      
        private string enabledText = TextAssets.GetString(TextAssets.ID.id078_CT_t_StatusEnabled);
        private string disabledText = TextAssets.GetString(TextAssets.ID.id079_CT_t_StatusDisabled);
        private ConfigurationDialog configurationDialog;
        private DeviceData deviceUnderTest;
        private List<DeviceData> devicesUnderTest = new List<DeviceData>();

        private System.ComponentModel.IContainer components;
        private ActionButton scenesTabButton;
        private ActionButton resetButton;
        private ValueSlider brightnessSlider;
        private Label deviceName;
        private Label deviceStatus;
        private PictureBox deviceImage;
        private ToggleButton stopButton;
        private Timer testAllTimer;
        private ToggleButton testButton;

        public ConfigurationViewPanel()
        {
            InitializeComponent();
            InitializeCustom();
        }

        private void InitializeCustom()
        {
            this.scenesTabButton.Region = TransparencyRegion.CreateFrom(Properties.Resources.scenes_tab_bg);
            // Overrides the designer default of 100 with the stored global brightness. It must run
            // after InitializeComponent, which creates the slider.
            this.brightnessSlider.Value = DeviceDatabase.GetInstance().GlobalBrightness;

            deviceOverview.ContentChanged += new DeviceOverview.DeviceOverContentChanged(OverviewContentChanged);
        }

        /// <summary>
        /// This event handler is called by the DeviceOverview's ContentChanged event when any change is made to the content of the devices shown on the
        /// DeviceOverview (e.g. a new device was added, an existing device disappeared or was configured).
        /// </summary>
        /// <param name="type"></param>
        private void OverviewContentChanged(DeviceOverview.ChangeType type)
        {
            // Any removal closes an open configuration dialog, whichever device was removed.
            if (type == DeviceOverview.ChangeType.Removed)
            {
                ConfigurationDialog dialog = configurationDialog;
                if (dialog != null)
                {
                    // Dialogue exists and device has been removed, close it. Removals come on a
                    // velbeLio thread, so it is closed on its own thread; deviceOverview_DeviceClicked
                    // then disposes it when ShowDialog returns.
                    dialog.Invoke(new MethodInvoker(dialog.Close));
                }
            }
        }

        /// <summary>
        /// Scenes-Button was pressed -> go back to scenes view.
        /// </summary>
        /// <param name="sender"></param>
        private void scenesTabButton_Clicked(object sender)
        {
            this.ChangeState(MainWindow.DCUIState.Scenes);
        }

        /// <summary>
        /// Indicates if this viewpanel is currently active.
        /// In case of setting this viewpanel to Active, deviceOverview.Mode is switched to DeviceConfiguration.
        /// In case of unsetting this viewpanel to Active (i.e. to view another panel), calls StopTestAllSequence.
        /// </summary>
        public override bool Active
        {
            set
            {
                if (value)
                {
                    deviceOverview.Mode = DeviceOverview.OverviewMode.DeviceConfiguration;
                }

                // Leaving this panel ends any running Test All sequence before the base class
                // records the change.
                if (!value)
                {
                    StopTestAllSequence();
                }

                base.Active = value;
            }
        }

        /// <summary>
        /// Gets the Stop/Resume-button member.
        /// </summary>
        public ToggleButton StopButton
        {
            get { return this.stopButton; }
        }

        /// <summary>
        /// If any configuration is applied within the device configuration dialogue,
        /// this callback is invoked and calls corresponding methods within the FrontstageInterface.
        /// </summary>
        /// <param name="deviceData">changed DeviceData</param>
        private void dialog_DeviceConfigurationChanged(DeviceData deviceData)
        {
            // The status label is refreshed only while a device name is shown. It stays blank
            // after a Remove roll-over has cleared the info widgets.
            if (!string.IsNullOrEmpty(this.deviceName.Text))
            {
                this.deviceStatus.Text = deviceData.Enabled ? this.enabledText : this.disabledText;
            }
            this.deviceOverview.ApplyDeviceConfiguration(deviceData);
        }

        /// <summary>
        /// Callback called when a device is clicked.
        /// </summary>
        /// <param name="deviceData"></param>
        protected override void deviceOverview_DeviceClicked(DeviceData deviceData)
        {
            if (this.Active)
            {
                // Create device configuration dialog and execute it.
                this.configurationDialog = ConfigurationDialog.CreateDialog(deviceData);
                if (this.configurationDialog != null)
                {
                    // Hooked only while the modal dialog is shown, and unhooked before disposal so
                    // the dialog keeps no reference to this panel.
                    this.configurationDialog.DeviceConfigurationChanged += this.dialog_DeviceConfigurationChanged;
                    
                    // Disable menu.
                    MainWindow.GoToScenesMenuItemEnabled = false;
                    // Execute dialog.
                    configurationDialog.ShowDialog(this);
                    // Enable menu.
                    MainWindow.GoToScenesMenuItemEnabled = true;

                    this.configurationDialog.DeviceConfigurationChanged -= this.dialog_DeviceConfigurationChanged;
                    this.configurationDialog.Dispose();
                    this.configurationDialog = null;
                }
            }
        }

        /// <summary>
        /// Callback called when deviceOverview informs observers about an roll-over event.
        /// </summary>
        /// <param name="deviceData">the device related to the RollOver event</param>
        /// <param name="type">defines if it is a RollIn or a RollOut event</param>
        protected override void deviceOverview_DeviceRollOver(DeviceData deviceData, DeviceOverview.RollOverEventType type)
        {
            if (this.Active)
            {
                // Respond to RollOver event
                switch (type)
                {
                    case DeviceOverview.RollOverEventType.Remove:
                        // Reset info widgets.
                        Image deviceImage = GetDeviceLargeIcon(null);
                        if (deviceImage != null)
                        {
                            this.deviceImage.Image = deviceImage;
                        }
                        this.deviceName.Text = "";
                        this.deviceStatus.Text = "";
                        break;
                    case DeviceOverview.RollOverEventType.In:
                        // Set corresponding info texts.
                        Image deviceLargeIcon = GetDeviceLargeIcon(deviceData);
                        if (deviceLargeIcon != null)
                        {
                            this.deviceImage.Image = deviceLargeIcon;
                        }
                        // If the description matches none of these, the name label keeps its
                        // previous text.
                        if (deviceData.Description == DCProtocol.description_fan_l)
                        {
                            this.deviceName.Text = Properties.Resources.s105_description_fan_l;
                        }
                        if (deviceData.Description == DCProtocol.description_fan_r)
                        {
                            this.deviceName.Text = Properties.Resources.s106_description_fan_r;
                        }
                        if (deviceData.Description == DCProtocol.description_light_l)
                        {
                            this.deviceName.Text = Properties.Resources.s107_description_light_l;
                        }
                        if (deviceData.Description == DCProtocol.description_light_r)
                        {
                            this.deviceName.Text = Properties.Resources.s108_description_light_r;
                        }
                        if (deviceData.Description == DCProtocol.description_rumbler)
                        {
                            this.deviceName.Text = Properties.Resources.s109_description_rumbler;
                        }
                        if (deviceData.Description == DCProtocol.description_wallwasher_l)
                        {
                            this.deviceName.Text = Properties.Resources.s110_description_wallwasher_l;
                        }
                        if (deviceData.Description == DCProtocol.description_wallwasher_m)
                        {
                            this.deviceName.Text = Properties.Resources.s111_description_wallwasher_m;
                        }
                        if (deviceData.Description == DCProtocol.description_wallwasher_r)
                        {
                            this.deviceName.Text = Properties.Resources.s112_description_wallwasher_r;
                        }
                        this.deviceStatus.Text = deviceData.Enabled ? this.enabledText : this.disabledText;
                        // Hovering over a device tests it, and the matching Out event stops the
                        // test.
                        deviceData.StartTest();
                        break;
                    case DeviceOverview.RollOverEventType.Out:
                        deviceData.StopTest();
                        break;
                    default:
                        Report.Log(Report.Source.ConfigurationView, "Error: invalid RollOverEventType.");
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a large device icon that is associated with the device type of the given DeviceData.
        /// If deviceData is null, the default background image is returned.
        /// </summary>
        /// <param name="deviceData">the DeviceData for which the device icon shall be returned.</param>
        /// <returns>the Image matching the device type given by the deviceData argument.</returns>
        private static Image GetDeviceLargeIcon(DeviceData deviceData)
        {
            // Also returned for a null device or an unrecognized device type.
            Image icon = Properties.Resources.configuration_panel_deviceImage_bg;
            if (deviceData != null)
            {
                PADeviceType deviceType = DeviceData.GetDeviceIcon(deviceData);
                switch (deviceType)
                {
                    case PADeviceType.Light:
                        icon = Properties.Resources.device_icon_light_l;
                        break;
                    case PADeviceType.WallWasher_L:
                        icon = Properties.Resources.device_icon_wallwasher_L_l;
                        break;
                    case PADeviceType.WallWasher_M:
                        icon = Properties.Resources.device_icon_wallwasher_C_l;
                        break;
                    case PADeviceType.WallWasher_R:
                        icon = Properties.Resources.device_icon_wallwasher_R_l;
                        break;
                    case PADeviceType.Rumbler:
                        icon = Properties.Resources.device_icon_rumbler_l;
                        break;
                    case PADeviceType.Fan:
                        icon = Properties.Resources.device_icon_fan_l;
                        break;
                    case PADeviceType.SpeakerLight:
                        icon = Properties.Resources.device_icon_speakerlight_l;
                        break;
                    default:
                        Report.Log(Report.Source.ConfigurationView, "Internal error: unrecognized PADeviceType: {0}", deviceType);
                        break;
                }
            }

            return icon;
        }

        /// <summary>
        /// Callback from the stop button. Suspends or enables the velbeLio control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newValue"></param>
        private void stopButton_Toggled(object sender, bool newValue)
        {
            Report.Log(Report.Source.ConfigurationView, "Stopped={0}", newValue);

            // Notify device database.
            DeviceDatabase deviceDatabase = DeviceDatabase.GetInstance();
            // true means control is suspended, which is when the button is selected and shows
            // Resume. The menu item reads the state back from the database.
            deviceDatabase.Suspended = newValue;

            // update the main menu item
            MainWindow.Suspended = deviceDatabase.Suspended;
        }

        /// <summary>
        /// Callback from the reset button. Resets all velbeLio devices with their defaults.
        /// </summary>
        /// <param name="sender"></param>
        private void resetButton_Clicked(object sender)
        {
            DeviceDatabase.GetInstance().ResetAllDevices();
        }

        /// <summary>
        /// Callback from the test all button.
        /// Initiates or aborts a cyclical test of all velbeLio devices currently present on the overview.
        /// </summary>
        /// <param name="sender">the ToggleButton object that fired the event.</param>
        /// <param name="selected">the selection state of the ToggleButton object that fired the event.</param>
        private void testButton_Toggled(object sender, bool selected)
        {
            if (selected == true)
            {
                StartTestAllSequence();
            }
            else
            {
                StopTestAllSequence();
            }
        }

        /// <summary>
        /// Helper function that perfoms a clean stop of the test code paths.
        /// Call prior to changing state, or when test mode is not wanted any more.
        /// </summary>
        private void StopTestAllSequence()
        {
            // The timer is stopped before the current test is stopped and the list is cleared, so
            // no tick runs against a half-cleared list. Calling this with no test running is
            // harmless.
            deviceOverview.DeviceTestModeActive = false;

            this.testAllTimer.Stop();

            this.testButton.Selected = false;

            // Guarded because StopCurrentDeviceTest indexes the head of the list, which is empty
            // when no test is running.
            if (deviceUnderTest != null)
            {
                StopCurrentDeviceTest();
            }

            devicesUnderTest.Clear();
        }

        /// <summary>
        /// Helper function that perfoms a start of the test code paths.
        /// </summary>
        private void StartTestAllSequence()
        {
            deviceOverview.DeviceTestModeActive = true;

            // Leftover entries are only logged and not cleared, so new entries are appended after
            // them.
            if (devicesUnderTest.Count != 0)
            {
                Report.Log(Report.Source.ConfigurationView, "Error: devicesUnderTest is not empty: {0}.", devicesUnderTest);
            }

            // The list is a snapshot taken at start. Devices removed later are caught by
            // IsDeviceTestable, and devices added later are not tested in this run.
            foreach (DeviceData dd in DeviceDatabase.GetInstance().VisibleDevices.GetOverviewDevices())
            {
                devicesUnderTest.Add(dd);
            }

            devicesUnderTest.Sort(new LocationComparer());

            // Now add an overview entry for each wallwasher light.
            for (int i = 0; i < devicesUnderTest.Count; i++)
            {
                if (devicesUnderTest[i] is WallWasherDeviceData)
                {
                    WallWasherDeviceData ww = devicesUnderTest[i] as WallWasherDeviceData;
                    List<DeviceData> orderedLightList = GetOrderedInternalLightList(ww);
                    // Each wallwasher is replaced by one (wallwasher, light) pair per internal
                    // light, so every wallwasher entry is always directly followed by its light.
                    // Example: [A, WW, B] becomes [A, WW, L, WW, M, WW, R, B]. After the inserts,
                    // i rests on the last light, so the inserted wallwasher entries are never
                    // expanded again.
                    devicesUnderTest.RemoveAt(i--);  // pre-decrement so that it is validated for addition
                    foreach (DeviceData light in orderedLightList)
                    {
                        // add wallwasher/light entry pair
                        devicesUnderTest.Insert(++i, ww);
                        devicesUnderTest.Insert(++i, light);
                    }
                }
            }

            // The first device is started at once instead of after the first 2000 ms interval.
            this.testAll_Tick(null, null);
            this.testAllTimer.Start();
        }

        /// <summary>
        /// This returns an ordered list of lights within a wallwasher, based on the desired clockwise direction.
        /// </summary>
        /// <param name="ww">the wallwasher of interest.</param>
        /// <returns></returns>
        private static List<DeviceData> GetOrderedInternalLightList(WallWasherDeviceData ww)
        {
            List<DeviceData> orderedLights = new List<DeviceData>();

            // Software controller expects internal wallwashers with a left-to-right order
            // Add them in left-to-right order, and then reverse if clockwise is false
            orderedLights.Add((DeviceData)(ww[WallWasherDeviceData.WallWasherLight.Left]));
            orderedLights.Add((DeviceData)(ww[WallWasherDeviceData.WallWasherLight.Middle]));
            orderedLights.Add((DeviceData)(ww[WallWasherDeviceData.WallWasherLight.Right]));
            // Left, Middle, Right is the clockwise order. The list is reversed to give Right,
            // Middle, Left for counter-clockwise.
            if (!LocationComparer.CLOCKWISE)
            {
                orderedLights.Reverse();
            }

            return orderedLights;
        }

        private class LocationComparer : IComparer<DeviceData>
        {
            // Parameterize so that the test can go whichever way we want.
            // Prefer to have the most relevant (bottom/Mass) effect first.
            public static bool CLOCKWISE = true;

            public int Compare(DeviceData first, DeviceData second)
            {
                // Location values are 0..9, so the difference stays within -9..9 and cannot
                // overflow. Example: North (1) against East (3) gives -2, so North sorts first
                // when CLOCKWISE is true.
                int orderedComparison = this.GetValueForLocation(first) - this.GetValueForLocation(second);

                return CLOCKWISE ? orderedComparison : -orderedComparison;
            }

            /// <summary>
            /// This creates an ordering that goes clockwise, starting at the North position.
            /// </summary>
            /// <param name="device">the device of interest.</param>
            /// <returns>a sequential value based on location.</returns>
            private int GetValueForLocation(DeviceData device)
            {
                // NorthWest gets 0, so the clockwise sequence begins there, with Center after
                // West.
                int value;
                switch (device.Location)
                {
                    case DeviceLocation.NorthWest:
                        value = 0;
                        break;
                    case DeviceLocation.North:
                        value = 1;
                        break;
                    case DeviceLocation.NorthEast:
                        value = 2;
                        break;
                    case DeviceLocation.East:
                        value = 3;
                        break;
                    case DeviceLocation.SouthEast:
                        value = 4;
                        break;
                    case DeviceLocation.South:
                        value = 5;
                        break;
                    case DeviceLocation.SouthWest:
                        value = 6;
                        break;
                    case DeviceLocation.West:
                        value = 7;
                        break;
                    case DeviceLocation.Center:
                        value = 8;
                        break;
                    default:
                        // Unrecognized locations sort after all known ones when clockwise, and
                        // before them otherwise.
                        value = 9;
                        Report.Log(Report.Source.ConfigurationView, "Internal error, unrecognized device location '{0}'.", device.Location);
                        break;
                }

                return value;
            }
        }

        /// <summary>
        /// Callback from the 'Test All' timer.
        /// </summary>
        /// <param name="sender">the Timer object that initiated the event.</param>
        /// <param name="e">the EventArgs object for the event.</param>
        private void testAll_Tick(object sender, System.EventArgs e)
        {
            // Each tick retires the current entry, or the current wallwasher/light pair, and then
            // starts the next one. With the 2000 ms interval, each device is tested for about 2 s.
            // An empty list ends the sequence.
            if (this.deviceUnderTest != null)
            {
                StopCurrentDeviceTest();
            }

            if (this.deviceUnderTest == null)
            {
                if (this.devicesUnderTest.Count > 0)
                {
                    StartNextDeviceTest();
                }
                else
                {
                    StopTestAllSequence();
                }
            }
        }

        /// <summary>
        /// Hook for stoping the current test in sequence.
        /// </summary>
        private void StopCurrentDeviceTest()
        {
            if (this.deviceUnderTest != null)
            {
                deviceUnderTest.StopTest();
            }
            else
            {
                DCTools.Log(DCTools.ReportType.Warning, "Skipping test for unrecognized (retracted?) device.");
            }

            // Requires devicesUnderTest to be non-empty. Every caller keeps this: two callers
            // check deviceUnderTest first, and StartNextDeviceTest checks Count > 0. The head
            // entry is dropped even when no test was running, which is how untestable entries are
            // skipped.
            if (this.devicesUnderTest[0] != null)
            {
                if (!(this.devicesUnderTest[0] is WallWasherDeviceData))
                {
                    this.devicesUnderTest.RemoveAt(0);
                    
                    if (this.deviceUnderTest != null)
                    {
                        this.deviceOverview.SetDeviceAnimation(this.deviceUnderTest, false);
                    }
                }
                else 
                {
                    if (this.devicesUnderTest.Count >= 2)
                    {
                        WallWasherDeviceData ww = this.devicesUnderTest[0] as WallWasherDeviceData;

                        // discard per convention: wallwasher/light pair.
                        this.devicesUnderTest.RemoveAt(0);
                        this.devicesUnderTest.RemoveAt(0);
                        if (this.deviceUnderTest != null)
                        {
                            this.deviceOverview.SetDeviceAnimation(ww, false);
                        }
                    }
                    else
                    {
                        Report.Log(Report.Source.ConfigurationView, "Error: wallwasher entry must be followed by its internal device.");
                    }
                }
            }
            else
            {
                Report.Log(Report.Source.ConfigurationView, "Error: devicesUnderTest must not contain null devices: there is a problem with your code logic.");
            }

            // Clearing this is what lets testAll_Tick start the next entry straight after stopping
            // the current one.
            this.deviceUnderTest = null;
        }

        /// <summary>
        /// Hook for starting the next test in the sequence.
        /// </summary>
        private void StartNextDeviceTest()
        {
            if (this.devicesUnderTest.Count > 0)
            {
                if (this.devicesUnderTest[0] != null)
                {
                    DeviceData deviceUnderTest;
                    DeviceData deviceForOverview;
                    if (!(this.devicesUnderTest[0] is WallWasherDeviceData))
                    {
                        // Not a wallwasher.
                        deviceUnderTest = this.devicesUnderTest[0];
                        deviceForOverview = deviceUnderTest;
                    }
                    else if (this.devicesUnderTest.Count >= 2)
                    {
                        // Wallwasher.
                        WallWasherDeviceData ww = this.devicesUnderTest[0] as WallWasherDeviceData;
                        deviceUnderTest = this.devicesUnderTest[1];

                        // The test runs on the internal light while the overview animates the
                        // whole wallwasher, so the wallwasher is told which of its lights is being
                        // tested.
                        ww.SelectedLightByDevice = deviceUnderTest;

                        deviceForOverview = ww;
                    }
                    else
                    {
                        Report.Log(Report.Source.ConfigurationView, "Error: wallwasher entry must be followed by its internal device.");
                        deviceUnderTest = this.devicesUnderTest[0];
                        deviceForOverview = deviceUnderTest;
                    }

                    if (IsDeviceTestable(deviceUnderTest))
                    {
                        this.deviceUnderTest = deviceUnderTest;
                        this.deviceUnderTest.StartTest();
                        this.deviceOverview.SetDeviceAnimation(deviceForOverview, true);
                    }
                    else
                    {
                        // the device at the top of the list is not available
                        // maybe it got removed while we were testing
                        // go read the next item in the list
                        StopCurrentDeviceTest();
                        this.testAll_Tick(null, null);
                    }
                }
                else
                {
                    Report.Log(Report.Source.ConfigurationView, "Error: devicesUnderTest must not contain null devices: there is a problem with your code logic.");
                }
            }
        }

        /// <summary>
        /// Helper function to determine whether the device in question is currently in a state where it can receive direct control commands.
        /// </summary>
        /// <param name="candidate">the candidate device</param>
        /// <returns>true if that device is currently available and enabled.</returns>
        private static bool IsDeviceTestable(DeviceData candidate)
        {
            bool underTest = false;

            // A device counts as testable only while it is still in the visible velbeLio devices
            // and is enabled. Devices removed since the sequence began therefore fail here.
            foreach (DeviceData device in DeviceDatabase.GetInstance().VisibleDevices.GetVelbeLioDevices())
            {
                if (device.Equals(candidate))
                {
                    // It is currently available, but is it Enabled and under FI control?
                    underTest = candidate.Enabled;
                    break;
                }
            }

            return underTest;
        }

        /// <summary>
        /// Callback from the ValueSlider when the value changed.
        /// </summary>
        /// <param name="sender">the ValueSlider that invoked the callback.</param>
        /// <param name="newValue">the new value stored in the ValueSlider that changed.</param>
        private void brightnessSlider_Changed(object sender, int newValue)
        {
            // The slider limits values to 10..200 (set in InitializeComponent).
            DeviceDatabase.GetInstance().GlobalBrightness = newValue;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns testAllTimer, so the timer is disposed here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationViewPanel));
            this.scenesTabButton = new ActionButton();
            this.resetButton = new ActionButton();
            this.brightnessSlider = new ValueSlider();
            this.deviceName = new Label();
            this.deviceStatus = new Label();
            this.deviceImage = new PictureBox();
            this.stopButton = new ToggleButton();
            this.testAllTimer = new Timer(this.components);
            this.testButton = new ToggleButton();
            ((System.ComponentModel.ISupportInitialize)(this.deviceImage)).BeginInit();
            this.SuspendLayout();
            // 
            // infoText
            // 
            this.infoText.BackColor = Color.Black;
            this.infoText.BackgroundImage = Properties.Resources.configInfoTextBg;
            this.infoText.ForeColor = Color.White;
            // 
            // scenesTabButton
            // 
            this.scenesTabButton.BackColor = Color.FromArgb(0, 0, 0, 0);
            this.scenesTabButton.ButtonTextID = TextAssets.ID.None;
            this.scenesTabButton.Cursor = Cursors.Hand;
            this.scenesTabButton.DialogResult = DialogResult.None;
            this.scenesTabButton.DisabledWashImage = null;
            this.scenesTabButton.FadeInTickDelta = 0.1F;
            this.scenesTabButton.FadeOutTickDelta = 0.1F;
            this.scenesTabButton.FaderImage = Properties.Resources.scenes_tab_text_glow;
            this.scenesTabButton.Font = new Font("Zentevik Screen Font 4", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.scenesTabButton.ForeColor = Color.FromArgb(51, 51, 51);
            this.scenesTabButton.ImageOffset = new Point(10, 37);
            this.scenesTabButton.InfoTextID = TextAssets.ID.id009_CT_h_ScenesTab;
            this.scenesTabButton.Location = new Point(232, 264);
            this.scenesTabButton.Look = ActionButton.ActionButtonLook.Custom;
            this.scenesTabButton.MaximumSize = new Size(31, 259);
            this.scenesTabButton.MinimumSize = new Size(31, 259);
            this.scenesTabButton.Mode = FocusFader.FaderMode.Mouse;
            this.scenesTabButton.Name = "scenesTabButton";
            this.scenesTabButton.NormalImage = Properties.Resources.scenes_tab_label;
            this.scenesTabButton.SelectedImage = Properties.Resources.scenes_tab_label;
            this.scenesTabButton.Size = new Size(31, 259);
            this.scenesTabButton.TabIndex = 0;
            this.scenesTabButton.TabStop = false;
            this.scenesTabButton.Text = "actionButton1";
            this.scenesTabButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.scenesTabButton_Clicked);
            // 
            // resetButton
            // 
            this.resetButton.BackColor = Color.FromArgb(0, 0, 0, 0);
            this.resetButton.ButtonTextID = TextAssets.ID.id008_CT_t_ResetToDefault;
            this.resetButton.Cursor = Cursors.Hand;
            this.resetButton.DialogResult = DialogResult.None;
            this.resetButton.DisabledWashImage = null;
            this.resetButton.FadeInTickDelta = 0.1F;
            this.resetButton.FadeOutTickDelta = 0.1F;
            this.resetButton.FaderImage = ((Image)(resources.GetObject("resetButton.FaderImage")));
            this.resetButton.Font = new Font("Zentevik Screen Font 4", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.resetButton.ForeColor = Color.White;
            this.resetButton.ImageOffset = new Point(2, 2);
            this.resetButton.InfoTextID = TextAssets.ID.id008_CT_h_ResetToDefault;
            this.resetButton.Location = new Point(33, 426);
            this.resetButton.Look = ActionButton.ActionButtonLook.LargeDark;
            this.resetButton.MaximumSize = new Size(166, 38);
            this.resetButton.MinimumSize = new Size(166, 38);
            this.resetButton.Mode = FocusFader.FaderMode.Mouse;
            this.resetButton.Name = "resetButton";
            this.resetButton.NormalImage = ((Image)(resources.GetObject("resetButton.NormalImage")));
            this.resetButton.SelectedImage = ((Image)(resources.GetObject("resetButton.SelectedImage")));
            this.resetButton.Size = new Size(166, 38);
            this.resetButton.TabIndex = 3;
            this.resetButton.TabStop = false;
            this.resetButton.Text = "actionButton1";
            this.resetButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.resetButton_Clicked);
            // 
            // brightnessSlider
            // 
            this.brightnessSlider.BackColor = Color.FromArgb(0, 0, 0);
            this.brightnessSlider.BackgroundImage = Properties.Resources.configurationSliderBg;
            this.brightnessSlider.BackgroundType = ValueSlider.SliderBackgroundType.Dark;
            this.brightnessSlider.ForeColor = Color.White;
            this.brightnessSlider.HeightSlider = false;
            this.brightnessSlider.InfoText = TextAssets.ID.id073_CT_h_Brightness;
            this.brightnessSlider.Label = TextAssets.ID.id073_CT_t_Brightness;
            this.brightnessSlider.Location = new Point(17, 63);
            this.brightnessSlider.Maximum = 200;
            this.brightnessSlider.MaximumSize = new Size(218, 50);
            this.brightnessSlider.Minimum = 10;
            this.brightnessSlider.MinimumSize = new Size(218, 50);
            this.brightnessSlider.Name = "brightnessSlider";
            this.brightnessSlider.Orientation = ValueSlider.SliderOrientation.Horizontal;
            this.brightnessSlider.Size = new Size(218, 50);
            this.brightnessSlider.TabIndex = 5;
            this.brightnessSlider.Value = 100;
            this.brightnessSlider.Changed += new ValueSlider.ValueSliderChangedHandler(this.brightnessSlider_Changed);
            // 
            // deviceName
            // 
            this.deviceName.BackColor = Color.Magenta;
            this.deviceName.BackgroundImage = Properties.Resources.configuration_panel_deviceName_bg;
            this.deviceName.Font = new Font("Zentevik Screen Font 4", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.deviceName.ForeColor = Color.FromArgb(64, 64, 64);
            this.deviceName.Location = new Point(30, 314);
            this.deviceName.Name = "deviceName";
            this.deviceName.Size = new Size(170, 16);
            this.deviceName.TabIndex = 6;
            // 
            // deviceStatus
            // 
            this.deviceStatus.BackColor = Color.Magenta;
            this.deviceStatus.BackgroundImage = Properties.Resources.configuration_panel_deviceStatus_bg;
            this.deviceStatus.Font = new Font("Zentevik Screen Font 4", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.deviceStatus.ForeColor = Color.White;
            this.deviceStatus.Location = new Point(30, 339);
            this.deviceStatus.Name = "deviceStatus";
            this.deviceStatus.Size = new Size(170, 16);
            this.deviceStatus.TabIndex = 6;
            // 
            // deviceImage
            // 
            this.deviceImage.BackColor = Color.Magenta;
            this.deviceImage.Image = GetDeviceLargeIcon(null);
            this.deviceImage.Location = new Point(33, 134);
            this.deviceImage.Name = "deviceImage";
            this.deviceImage.Size = new Size(161, 175);
            this.deviceImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.deviceImage.TabIndex = 7;
            this.deviceImage.TabStop = false;
            // 
            // stopButton
            // 
            this.stopButton.BackColor = Color.FromArgb(0, 0, 0, 0);
            this.stopButton.ButtonTextID = TextAssets.ID.id007_CT_t_Stop;
            this.stopButton.ButtonTextIDSelected = TextAssets.ID.id007_CT_t_Resume;
            this.stopButton.Cursor = Cursors.Hand;
            this.stopButton.DialogResult = DialogResult.None;
            this.stopButton.DisabledWashImage = null;
            this.stopButton.FadeInTickDelta = 0.1F;
            this.stopButton.FadeOutTickDelta = 0.1F;
            this.stopButton.FaderImage = ((Image)(resources.GetObject("stopButton.FaderImage")));
            this.stopButton.Font = new Font("Zentevik Screen Font 4", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.stopButton.ForeColor = Color.FromArgb(51, 51, 51);
            this.stopButton.ImageOffset = new Point(2, 2);
            this.stopButton.InfoTextID = TextAssets.ID.id007_CT_h_Stop;
            this.stopButton.InfoTextIDSelected = TextAssets.ID.id007_CT_h_Resume;
            this.stopButton.Location = new Point(33, 374);
            this.stopButton.Look = ActionButton.ActionButtonLook.LargeLight;
            this.stopButton.MaximumSize = new Size(166, 38);
            this.stopButton.MinimumSize = new Size(166, 38);
            this.stopButton.Mode = FocusFader.FaderMode.Mouse;
            this.stopButton.Name = "stopButton";
            this.stopButton.NormalImage = ((Image)(resources.GetObject("stopButton.NormalImage")));
            this.stopButton.Selected = false;
            this.stopButton.SelectedImage = ((Image)(resources.GetObject("stopButton.SelectedImage")));
            this.stopButton.Size = new Size(166, 38);
            this.stopButton.SwitchImages = false;
            this.stopButton.TabIndex = 8;
            this.stopButton.TabStop = false;
            this.stopButton.Text = "toggleButton1";
            this.stopButton.Toggled += new ToggleButton.ToggleButtonToggledHandler(this.stopButton_Toggled);
            // 
            // testAllTimer
            // 
            this.testAllTimer.Interval = 2000;
            this.testAllTimer.Tick += new System.EventHandler(this.testAll_Tick);
            // 
            // testButton
            // 
            this.testButton.BackColor = Color.FromArgb(0, 0, 0, 0);
            this.testButton.ButtonTextID = TextAssets.ID.id006_CT_t_TestAll;
            this.testButton.ButtonTextIDSelected = TextAssets.ID.id102_CT_t_CancelTest;
            this.testButton.Cursor = Cursors.Hand;
            this.testButton.DialogResult = DialogResult.None;
            this.testButton.DisabledWashImage = null;
            this.testButton.FadeInTickDelta = 0.1F;
            this.testButton.FadeOutTickDelta = 0.1F;
            this.testButton.FaderImage = ((Image)(resources.GetObject("testButton.FaderImage")));
            this.testButton.Font = new Font("Zentevik Screen Font 4", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.testButton.ForeColor = Color.White;
            this.testButton.ImageOffset = new Point(2, 2);
            this.testButton.InfoTextID = TextAssets.ID.id006_CT_h_TestAll;
            this.testButton.InfoTextIDSelected = TextAssets.ID.id102_CT_h_CancelTest;
            this.testButton.Location = new Point(33, 470);
            this.testButton.Look = ActionButton.ActionButtonLook.LargeDark;
            this.testButton.MaximumSize = new Size(166, 38);
            this.testButton.MinimumSize = new Size(166, 38);
            this.testButton.Mode = FocusFader.FaderMode.Mouse;
            this.testButton.Name = "testButton";
            this.testButton.NormalImage = ((Image)(resources.GetObject("testButton.NormalImage")));
            this.testButton.Selected = false;
            this.testButton.SelectedImage = ((Image)(resources.GetObject("testButton.SelectedImage")));
            this.testButton.Size = new Size(166, 38);
            this.testButton.SwitchImages = true;
            this.testButton.TabIndex = 9;
            this.testButton.TabStop = false;
            this.testButton.Text = "toggleButton1";
            this.testButton.Toggled += new ToggleButton.ToggleButtonToggledHandler(this.testButton_Toggled);
            // 
            // ConfigurationViewPanel
            // 
            this.BackgroundImage = Properties.Resources.configuration_panel_bg;
            this.Controls.Add(this.testButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.deviceImage);
            this.Controls.Add(this.deviceStatus);
            this.Controls.Add(this.deviceName);
            this.Controls.Add(this.brightnessSlider);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.scenesTabButton);
            this.ForeColor = Color.White;
            this.Name = "ConfigurationViewPanel";
            this.Controls.SetChildIndex(this.infoText, 0);
            this.Controls.SetChildIndex(this.scenesTabButton, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.brightnessSlider, 0);
            this.Controls.SetChildIndex(this.deviceName, 0);
            this.Controls.SetChildIndex(this.deviceStatus, 0);
            this.Controls.SetChildIndex(this.deviceImage, 0);
            this.Controls.SetChildIndex(this.stopButton, 0);
            this.Controls.SetChildIndex(this.testButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.deviceImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
