/*
 * Provides an editing view for the scenes numbered 1 to 15. It offers a scene list, a brightness
 * slider, a start/stop toggle, and buttons to rename, edit animation, save and switch to
 * configuration. The scene to work on is always scenesList.Selection, looked up in the shared
 * SceneDatabase instance. Unsaved edits are tracked by SceneData.Modified, with
 * saveChangesButton.Enabled mirroring it. Changing scenes follows a fixed order: stop the running
 * scene, offer to save the previous one, load and display the new one, then run it again if the
 * toggle is still on. Each modal dialog is shown with the main window's go-to-configuration menu
 * item disabled, and it is disposed afterwards.
 */
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI
{
    /// <summary>
    /// This panel shows the editing capable view of the Preset/”Scene controller” mode (section 6.6.1).
    /// </summary>
    public class ScenesViewPanel : ViewPanel
    {
        #region Fields

        // Databse contains all SceneData objects
        private SceneDatabase sceneDatabase;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialise component and custom properties of the </see>ScenesViewPanel</see>
        /// </summary>
        public ScenesViewPanel()
        {
            // Must run first, because InitializeCustom uses the controls created here.
            InitializeComponent();
            // Loads the 15 scenes into the list, wires the overview and suspend events, and shows
            // scene 1.
            InitializeCustom();
        }

        /// <summary>
        /// Initialise the custom properties for the <see>ScenesViewPanel</see>
        /// </summary>
        private void InitializeCustom()
        {
            // Set configuration tab button region for mouseclick detection
            configurationTabButton.Region = TransparencyRegion.CreateFrom(Zentevik.velbeLio.DirectControlUI.Properties.Resources.configuration_tab_bg);

            // Get the scene database, used for scene settings retriel and settings
            sceneDatabase = SceneDatabase.GetInstance();
            // Add the scene data to the scenes list
            for (int sceneID = 1; sceneID <= 15; sceneID++)
            {
                // Scene IDs are 1-based, so the loop fills list entries 1 through 15 with each
                // scene's name and animated state.
                SceneData sceneData = sceneDatabase.GetSceneData(sceneID);
                scenesList.SetSceneData(sceneID, sceneData.Name, sceneData.AnimatedState);
            }

            // Device changes in the overview can make the selected scene's device set stale, so
            // OverviewContentChanged revalidates it.
            deviceOverview.ContentChanged +=
                new DeviceOverview.DeviceOverContentChanged(OverviewContentChanged);

            // Listen for suspended state changes of the device database
            velbeLioData.DeviceDatabase.GetInstance().SuspendedChangedEvent +=
                new DeviceDatabase.SuspendedChangedEventHandler(
                    scenesViewPanel_SuspendedChangedEvent);

            // Simulates a first selection of scene 1 with -1 as the previous scene.
            // CheckForSceneSave skips the -1 id, and the toggle starts unselected, so nothing is
            // stopped or run; the scene is only loaded and displayed.
            scenesList_Selected(scenesList, 1, -1);
        }

        /// <summary>
        /// Reacts to the device database entering or leaving the suspended state.
        /// </summary>
        private void scenesViewPanel_SuspendedChangedEvent(bool newState)
        {
            // While suspended, the start/stop toggle is shown off and cannot be pressed.
            if (newState)
            {
                startStopScene.Selected = false;
                startStopScene.Enabled = false;
            }
            else
            {
                // Resuming only re-enables the toggle; it does not restart any scene.
                startStopScene.Enabled = true;
            }
        }

        #endregion

        #region Interaction Events
        /// <summary>
        /// Validate the scene data if the overview content changes, causing a change in the scene.
        /// When a new device is added this will restart a running static scene.
        /// </summary>
        /// <param name="type">The change in devicelist</param>
        private void OverviewContentChanged(DeviceOverview.ChangeType type)
        {
            // Validate scene data if a device changed in the overview.
            int sceneID = this.scenesList.Selection;
            // The change applies to whichever scene is currently selected in the list.
            SceneData scene = sceneDatabase.GetSceneData(sceneID);

            // Added, Removed and Moved all revalidate the scene against the current devices; other
            // change types do nothing here.
            switch (type)
            {
                case DeviceOverview.ChangeType.Added:
                case DeviceOverview.ChangeType.Removed:
                case DeviceOverview.ChangeType.Moved:
                    scene.ValidateScene();
                    break;
            }

            // Only Added and Moved redraw the scene on the overview; Removed stops after
            // validation.
            switch (type)
            {
                // A newly added device is drawn with the scene settings. If a non-animated scene
                // is running, it is restarted at the slider's brightness so the new device
                // receives it too.
                case DeviceOverview.ChangeType.Added:
                    scene.Display(deviceOverview);
                    if (this.startStopScene.Selected &&
                        scene.AnimatedState == ScenesList.SceneAnimatedState.NotAnimated)
                    {
                        sceneDatabase.RestartScene(this.brightnessSlider.Value);
                    }
                    break;
                case DeviceOverview.ChangeType.Moved:
                    scene.Display(deviceOverview);
                    break;
            }
        }

        /// <summary>
        /// User clicked on the Configuration overview tab, go to the correct tab.
        /// </summary>
        private void configurationTabButton_Clicked(object sender)
        {
            // Switches the main window to the configuration state.
            ChangeState(MainWindow.DCUIState.Configuration);
        }

        /// <summary>
        /// When this ViewPanel is the active panel, enable the DeviceOverview for scene settings.
        /// </summary>
        public override bool Active
        {
            // The setter works in both directions: activating puts the overview into
            // scene-settings mode, and deactivating stops the toggle and offers to save.
            set
            {
                // Set the deviceoverview to the correct mode depending on activation state
                if (value)
                {
                    deviceOverview.Mode = DeviceOverview.OverviewMode.SceneSettings;
                }
                else
                {
                    // Panel is losing active state, save current scene state, might start dialog
                    this.startStopScene.Selected = false;
                    // Passes true so that, if the user declines to save, the reloaded scene is
                    // drawn again on the overview.
                    CheckForSceneSave(true);
                }
                // Call base property after deciding which DeviceOverview property
                base.Active = value;
            }
        }

        /// <summary>
        /// Called while a device settings dialog is open, so each change redraws that single device
        /// on the overview.
        /// </summary>
        void SettingsDialogSettingChanged(SceneDevice sceneDevice)
        {
            sceneDevice.Display(this.deviceOverview);
        }

        /// <summary>
        /// Devicebutton clicked, show the correct settings dialog.
        /// </summary>
        /// <param name="data">Data associated with selected device.</param>
        protected override void deviceOverview_DeviceClicked(DeviceData deviceData)
        {
            // Clicks are ignored while this panel is not the active one.
            if (Active)
            {
                SettingsDialog settingsDialog = SettingsDialog.CreateDialog(deviceData);
                // When no dialog is created for the device, the click does nothing.
                if (settingsDialog != null)
                {
                    // The dialog edits the selected scene's entry for the clicked device, and is
                    // told whether the scene is currently running.
                    int sceneId = scenesList.Selection;
                    SceneData scene = sceneDatabase.GetSceneData(sceneId);
                    SceneDevice device = scene.GetSceneDevice(deviceData);

                    settingsDialog.InitializeDialogFor(scene, device);
                    settingsDialog.SceneIsRunning = startStopScene.Selected;

                    // The handler is attached only for the lifetime of the modal dialog and is
                    // detached before disposal.
                    settingsDialog.DeviceSettingsChanged += SettingsDialogSettingChanged;

                    // The menu item is disabled for as long as ShowDialog blocks, and re-enabled
                    // when it returns.
                    MainWindow.GoToConfigurationMenuItemEnabled = false;
                    settingsDialog.ShowDialog(this);
                    MainWindow.GoToConfigurationMenuItemEnabled = true;

                    settingsDialog.DeviceSettingsChanged -= SettingsDialogSettingChanged;
                    settingsDialog.Dispose();

                    // If the settings have been changed, the scene is dirty so enable save button
                    if (scene.Modified)
                    {
                        // Only enables the save button; it stays enabled from earlier edits even
                        // if this dialog changed nothing.
                        saveChangesButton.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fires when the animated state changed in the adjust animation dialog
        /// </summary>
        void AnimationDialogAnimatedStateChanged()
        {
            // Refreshes the list icon, the overview and the control states after the animation
            // dialog changes the animated state.
            int selected = scenesList.Selection;
            SceneData scene = sceneDatabase.GetSceneData(selected);
            scenesList.SetSceneData(selected, scene.AnimatedState);
            // Setting changed in overview
            deviceOverview.ApplySceneSettings(selected, scene.AnimatedState);
            // SetControlAvailabilty also disables the save button. createAnimationButton_Clicked
            // therefore re-enables it after the dialog if the scene is modified.
            SetControlAvailabilty(selected);
        }

        /// <summary>
        /// User clicked on the create animation button, allow editing it.
        /// </summary>
        private void createAnimationButton_Clicked(object sender)
        {
            // Edits the animation of the selected scene.
            int selected = scenesList.Selection;
            SceneData sceneData = sceneDatabase.GetSceneData(selected);

            // Any running scene is switched off before its animation is edited.
            startStopScene.Selected = false;

            AdjustAnimationDialog animationProgrammingDialog = new AdjustAnimationDialog(sceneData);
            animationProgrammingDialog.AnimatedStateChanged += AnimationDialogAnimatedStateChanged;

            MainWindow.GoToConfigurationMenuItemEnabled = false;
            animationProgrammingDialog.ShowDialog(this);
            MainWindow.GoToConfigurationMenuItemEnabled = true;

            // Runs after the dialog closes, and restores the save button that
            // AnimationDialogAnimatedStateChanged may have disabled.
            if (sceneData.Modified)
            {
                saveChangesButton.Enabled = true;
            }

            // Detached after the modal dialog returns and before it is disposed.
            animationProgrammingDialog.AnimatedStateChanged -= AnimationDialogAnimatedStateChanged;
            animationProgrammingDialog.Dispose();
        }

        /// <summary>
        /// User clicked oin the rename scene button, allow editing the scene name.
        /// </summary>
        private void RenameSceneButton_Clicked(object sender)
        {
            // Renames the selected scene.
            int selected = scenesList.Selection;
            SceneData sceneData = sceneDatabase.GetSceneData(selected);

            RenameDialog renameSceneDialog = new RenameDialog();
            StringBuilder sceneNumber = new StringBuilder();
            // Pads the ID to two digits, so scene 7 becomes "07" and scene 12 stays "12".
            sceneNumber.AppendFormat("{0:00}", selected);
            renameSceneDialog.SceneNumber = sceneNumber.ToString();
            renameSceneDialog.SceneName = sceneData.Name;

            MainWindow.GoToConfigurationMenuItemEnabled = false;
            renameSceneDialog.ShowDialog(this);
            MainWindow.GoToConfigurationMenuItemEnabled = true;

            // Only an OK result renames; any other result leaves the name unchanged.
            if (renameSceneDialog.DialogResult == DialogResult.OK)
            {
                sceneDatabase.RenameScene(selected, renameSceneDialog.SceneName);
                // The label and the list take the name from sceneData after the database rename,
                // not from the dialog text.
                sceneName.Text = sceneData.Name;
                scenesList.SetSceneData(selected, sceneData.Name);
            }
            // Disposed whichever way the dialog closed.
            renameSceneDialog.Dispose();
        }

        /// <summary>
        /// User pressed the save changes for scene button or chose to save after a message.
        /// </summary>
        private void saveChangesButton_Clicked(object sender)
        {
            // Explicit save of the selected scene, confirmed through a dialog.
            int selected = scenesList.Selection;
            SceneData sceneData = sceneDatabase.GetSceneData(selected);

            StringBuilder scene = new StringBuilder();
            SaveChangesDialog saveChangesDialog = new SaveChangesDialog(true);
            // Produces a label such as "07 Kitchen" for scene 7 named Kitchen.
            scene.AppendFormat("{0:00} {1}", selected, sceneData.Name);
            saveChangesDialog.SceneName = scene.ToString();

            MainWindow.GoToConfigurationMenuItemEnabled = false;
            saveChangesDialog.ShowDialog(this);
            MainWindow.GoToConfigurationMenuItemEnabled = true;

            // On OK the scene is saved and marked clean. On any other result it stays modified and
            // the button stays enabled.
            if (saveChangesDialog.DialogResult == DialogResult.OK)
            {
                sceneData.Save();
                sceneData.Modified = false;
                saveChangesButton.Enabled = false;
            }
            saveChangesDialog.Dispose();
        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// Give the user the option to save a modified scene if it hasn't been saved.
        /// </summary>
        /// <param name="redisplayOnCancel">Will redisplay devices if user chooses "No".</param>
        public void CheckForSceneSave(bool redisplayOnCancel)
        {
            // Checks the currently selected scene.
            CheckForSceneSave(scenesList.Selection, redisplayOnCancel);
        }

        /// <summary>
        /// Give the user the option to save a modified scene if it hasn't been saved.
        /// </summary>
        /// <param name="redisplayOnCancel">>Will redisplay devices if user chooses "No".</param>
        private void CheckForSceneSave(int id, bool redisplayOnCancel)
        {
            // -1 means there is no previous scene, as in the first selection made by
            // InitializeCustom.
            if (id != -1)
            {
                SceneData sceneData = sceneDatabase.GetSceneData(id);
                // Only prompts when there are unsaved edits; unmodified scenes pass silently.
                if (sceneData.Modified)
                {
                    StringBuilder scene = new StringBuilder();
                    SaveChangesDialog saveChangesDialog = new SaveChangesDialog(false);
                    scene.AppendFormat("{0:00} {1}", id, sceneData.Name);
                    saveChangesDialog.SceneName = scene.ToString();

                    MainWindow.GoToConfigurationMenuItemEnabled = false;
                    saveChangesDialog.ShowDialog(this);
                    MainWindow.GoToConfigurationMenuItemEnabled = true;

                    // OK persists the scene. Any other answer discards the edits by reloading the
                    // scene from the database.
                    if (saveChangesDialog.DialogResult == DialogResult.OK)
                    {
                        sceneData.Save();
                        saveChangesButton.Enabled = false;
                    }
                    else
                    {
                        // User chose not to save, reset scene to last saved state (ie. reload scene)
                        this.sceneDatabase.ReloadScene(id);
                        // Fetched again after the reload, so the following steps use what the
                        // database now returns rather than the earlier reference.
                        sceneData = sceneDatabase.GetSceneData(id);
                        sceneData.ValidateScene();
                        this.scenesList.SetSceneData(id, sceneData.AnimatedState);
                        // Restores the slider to the reloaded brightness, for example back to 100
                        // after an unsaved change to 150.
                        this.brightnessSlider.Value = sceneData.Brightness;
                        // Make sure availabilty and settings are correct
                        SetControlAvailabilty(id);
                        // scenesList_Selected passes false because it displays the newly selected
                        // scene right afterwards, whereas deactivation passes true.
                        if (redisplayOnCancel)
                        {
                            sceneData.Display(this.deviceOverview);
                        }
                    }
                    // Cleared in both branches: the scene was either saved or reloaded, so it no
                    // longer holds unsaved edits.
                    sceneData.Modified = false;
                    saveChangesDialog.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates the control availablilty from predefined availabilty
        /// </summary>
        /// <param name="sceneID">id of selected scene</param>
        private void SetControlAvailabilty(int sceneID)
        {
            // Preset scenes cannot have their animation edited.
            if (ScenesList.IsPresetScene(sceneID))
            {
                createAnimationButton.Enabled = false;
            }
            else
            {
                createAnimationButton.Enabled = true;
            }

            // Always disabled here; callers that know the scene is modified enable it again
            // afterwards.
            saveChangesButton.Enabled = false;

            // Adjust the scene brightness availablilty
            if (sceneDatabase.GetSceneData(sceneID).AnimatedState ==
                ScenesList.SceneAnimatedState.Animated)
            {
                // Brightness cannot be adjusted for animated scenes.
                brightnessSlider.Enabled = false;
            }
            else
            {
                brightnessSlider.Enabled = true;
            }
        }

        /// <summary>
        /// User selected another option on scenes list, update overview.
        /// </summary>
        /// <param name="selected">Now selected option.</param>
        private void scenesList_Selected(object sender, int selected, int lastSelected)
        {
            // Scene switching order: stop, offer to save the old scene, load and show the new one,
            // set controls, then run the new one if the toggle is on.
            if (this.startStopScene.Selected)
            {
                // The argument tells StopScene whether the newly selected scene is a preset.
                sceneDatabase.StopScene(ScenesList.IsPresetScene(selected));
                // Switching from a preset to a non-preset scene blocks the calling thread for 1000
                // ms after stopping.
                if (ScenesList.IsPresetScene(lastSelected) && !ScenesList.IsPresetScene(selected))
                {
                    Report.Log(Report.Source.SceneSettingsView,
                               "Stalling 1000millis on transition from Preset to non-Preset scene.");
                    // Give the last scene time to stop
                    System.Threading.Thread.Sleep(1000);
                }
            }

            // Offers to save the scene being left. Passes false because the new scene is displayed
            // a few lines later.
            CheckForSceneSave(lastSelected, false);

            SceneData sceneData = sceneDatabase.GetSceneData(selected);
            // The new scene is validated against the current devices before its name, brightness
            // and devices are shown.
            sceneData.ValidateScene();
            sceneName.Text = sceneData.Name;
            brightnessSlider.Value = sceneData.Brightness;
            sceneData.Display(deviceOverview);

            SetControlAvailabilty(selected);

            // Toggle still on means the user expects the new scene to run, at the brightness just
            // loaded into the slider.
            if (this.startStopScene.Selected)
            {
                sceneDatabase.RunScene(selected, brightnessSlider.Value);
                // For a preset to non-animated non-preset switch, the scene is run twice more at
                // 500 ms intervals. Including the earlier 1000 ms wait, this adds 2000 ms in
                // total.
                if (ScenesList.IsPresetScene(lastSelected) && !ScenesList.IsPresetScene(selected) &&
                    sceneData.AnimatedState == ScenesList.SceneAnimatedState.NotAnimated)
                {
                    System.Threading.Thread.Sleep(500);
                    
                    sceneData.Run(false);
                    System.Threading.Thread.Sleep(500);
                    sceneData.Run(false);
                }
            }
        }

        /// <summary>
        /// User adjusted the scene brightness, also update any settings that depend on it.
        /// </summary>
        /// <param name="newValue">New scene brightness selection.</param>
        private void brightnessSlider_Changed(object sender, int newValue)
        {
            // Brightness is stored on the selected scene and marks it unsaved. The designer limits
            // it to the range 10 to 200, with 100 as the default.
            SceneData sceneData = sceneDatabase.GetSceneData(scenesList.Selection);
            sceneData.Brightness = newValue;
            sceneData.Modified = true;
            saveChangesButton.Enabled = true;

            // When the scene is running, it is restarted so the new brightness takes effect
            // immediately.
            if (startStopScene.Selected)
            {
                sceneDatabase.RestartScene(brightnessSlider.Value);
            }
        }

        /// <summary>
        /// Lets the <c>SceneDatabase</c> run or stop the scene according to the <c>ToggleButtons</c>
        /// state.
        /// </summary>
        /// <param name="newValue">The new state of the <c>ToggleButton</c>.</param>
        private void startStopScene_Toggled(object sender, bool newValue)
        {
            // On, runs the selected scene at the slider's brightness; off, stops it with true as
            // the argument.
            int sceneID = scenesList.Selection;

            if (newValue)
            {
                sceneDatabase.RunScene(sceneID, brightnessSlider.Value);
            }
            else
            {
                sceneDatabase.StopScene(true);
            }
        }
        #endregion

        #region Windows-Generated Code

        /// <summary>
        /// Designer generated private members
        /// </summary>
        #region Control Members private
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer-created controls; the handlers above refer to them by these names.
        /// </summary>
        private ActionButton configurationTabButton;
        private ActionButton saveChangesButton;
        private ActionButton RenameSceneButton;
        private ActionButton createAnimationButton;
        private ValueSlider brightnessSlider;
        private ScenesList scenesList;
        private ToggleButton startStopScene;
        private Label sceneName;
        #endregion

        /// <summary>
        /// Initialize the designer generated components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScenesViewPanel));
            this.configurationTabButton = new Zentevik.velbeLio.DirectControlUI.ActionButton();
            this.saveChangesButton = new Zentevik.velbeLio.DirectControlUI.ActionButton();
            this.RenameSceneButton = new Zentevik.velbeLio.DirectControlUI.ActionButton();
            this.createAnimationButton = new Zentevik.velbeLio.DirectControlUI.ActionButton();
            this.brightnessSlider = new Zentevik.velbeLio.DirectControlUI.ValueSlider();
            this.scenesList = new Zentevik.velbeLio.DirectControlUI.ScenesList();
            this.startStopScene = new Zentevik.velbeLio.DirectControlUI.ToggleButton();
            this.sceneName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // infoText
            // 
            this.infoText.BackColor = System.Drawing.Color.Black;
            this.infoText.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.sceneInfoTextBg;
            // 
            // configurationTabButton
            // 
            this.configurationTabButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.configurationTabButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.None;
            this.configurationTabButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.configurationTabButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.configurationTabButton.DisabledWashImage = null;
            this.configurationTabButton.FadeInTickDelta = 0.1F;
            this.configurationTabButton.FadeOutTickDelta = 0.1F;
            this.configurationTabButton.FaderImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.configuration_tab_text_glow;
            this.configurationTabButton.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.configurationTabButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.configurationTabButton.ImageOffset = new System.Drawing.Point(10, 15);
            this.configurationTabButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id024_ST_h_ConfigurationTab;
            this.configurationTabButton.Location = new System.Drawing.Point(232, 0);
            this.configurationTabButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.Custom;
            this.configurationTabButton.MaximumSize = new System.Drawing.Size(32, 261);
            this.configurationTabButton.MinimumSize = new System.Drawing.Size(32, 261);
            this.configurationTabButton.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
            this.configurationTabButton.Name = "configurationTabButton";
            this.configurationTabButton.NormalImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.configuration_tab_label;
            this.configurationTabButton.SelectedImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.configuration_tab_label;
            this.configurationTabButton.Size = new System.Drawing.Size(32, 261);
            this.configurationTabButton.TabIndex = 0;
            this.configurationTabButton.TabStop = false;
            this.configurationTabButton.Text = "actionButton1";
            this.configurationTabButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.configurationTabButton_Clicked);
            // 
            // saveChangesButton
            // 
            this.saveChangesButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.saveChangesButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id018_ST_t_Save;
            this.saveChangesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveChangesButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.saveChangesButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("saveChangesButton.DisabledWashImage")));
            this.saveChangesButton.FadeInTickDelta = 0.1F;
            this.saveChangesButton.FadeOutTickDelta = 0.1F;
            this.saveChangesButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("saveChangesButton.FaderImage")));
            this.saveChangesButton.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.saveChangesButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.saveChangesButton.ImageOffset = new System.Drawing.Point(3, 2);
            this.saveChangesButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id018_ST_h_Save;
            this.saveChangesButton.Location = new System.Drawing.Point(16, 477);
            this.saveChangesButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.XLarge;
            this.saveChangesButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveChangesButton.MaximumSize = new System.Drawing.Size(200, 38);
            this.saveChangesButton.MinimumSize = new System.Drawing.Size(200, 38);
            this.saveChangesButton.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
            this.saveChangesButton.Name = "saveChangesButton";
            this.saveChangesButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("saveChangesButton.NormalImage")));
            this.saveChangesButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("saveChangesButton.SelectedImage")));
            this.saveChangesButton.Size = new System.Drawing.Size(200, 38);
            this.saveChangesButton.TabIndex = 2;
            this.saveChangesButton.TabStop = false;
            this.saveChangesButton.Text = "actionButton1";
            this.saveChangesButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.saveChangesButton_Clicked);
            // 
            // RenameSceneButton
            // 
            this.RenameSceneButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.RenameSceneButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id019_ST_t_Rename;
            this.RenameSceneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RenameSceneButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.RenameSceneButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("RenameSceneButton.DisabledWashImage")));
            this.RenameSceneButton.FadeInTickDelta = 0.1F;
            this.RenameSceneButton.FadeOutTickDelta = 0.1F;
            this.RenameSceneButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("RenameSceneButton.FaderImage")));
            this.RenameSceneButton.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.RenameSceneButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.RenameSceneButton.ImageOffset = new System.Drawing.Point(3, 2);
            this.RenameSceneButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id019_ST_h_Rename;
            this.RenameSceneButton.Location = new System.Drawing.Point(16, 439);
            this.RenameSceneButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.XLarge;
            this.RenameSceneButton.Margin = new System.Windows.Forms.Padding(0);
            this.RenameSceneButton.MaximumSize = new System.Drawing.Size(200, 38);
            this.RenameSceneButton.MinimumSize = new System.Drawing.Size(200, 38);
            this.RenameSceneButton.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
            this.RenameSceneButton.Name = "RenameSceneButton";
            this.RenameSceneButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("RenameSceneButton.NormalImage")));
            this.RenameSceneButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("RenameSceneButton.SelectedImage")));
            this.RenameSceneButton.Size = new System.Drawing.Size(200, 38);
            this.RenameSceneButton.TabIndex = 2;
            this.RenameSceneButton.TabStop = false;
            this.RenameSceneButton.Text = "actionButton1";
            this.RenameSceneButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.RenameSceneButton_Clicked);
            // 
            // createAnimationButton
            // 
            this.createAnimationButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.createAnimationButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id020_ST_t_Animation;
            this.createAnimationButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.createAnimationButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.createAnimationButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("createAnimationButton.DisabledWashImage")));
            this.createAnimationButton.FadeInTickDelta = 0.1F;
            this.createAnimationButton.FadeOutTickDelta = 0.1F;
            this.createAnimationButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("createAnimationButton.FaderImage")));
            this.createAnimationButton.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.createAnimationButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.createAnimationButton.ImageOffset = new System.Drawing.Point(3, 2);
            this.createAnimationButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id020_ST_h_Animation;
            this.createAnimationButton.Location = new System.Drawing.Point(16, 387);
            this.createAnimationButton.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.XLarge;
            this.createAnimationButton.Margin = new System.Windows.Forms.Padding(0);
            this.createAnimationButton.MaximumSize = new System.Drawing.Size(200, 38);
            this.createAnimationButton.MinimumSize = new System.Drawing.Size(200, 38);
            this.createAnimationButton.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
            this.createAnimationButton.Name = "createAnimationButton";
            this.createAnimationButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("createAnimationButton.NormalImage")));
            this.createAnimationButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("createAnimationButton.SelectedImage")));
            this.createAnimationButton.Size = new System.Drawing.Size(200, 38);
            this.createAnimationButton.TabIndex = 2;
            this.createAnimationButton.TabStop = false;
            this.createAnimationButton.Text = "actionButton1";
            this.createAnimationButton.Clicked += new Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonClickedHandler(this.createAnimationButton_Clicked);
            // 
            // brightnessSlider
            // 
            this.brightnessSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.brightnessSlider.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.sceneSettingsSliderBg;
            this.brightnessSlider.BackgroundType = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderBackgroundType.Dark;
            this.brightnessSlider.HeightSlider = false;
            this.brightnessSlider.InfoText = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id022_ST_h_Brightness;
            this.brightnessSlider.Label = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id022_ST_t_Brightness;
            this.brightnessSlider.Location = new System.Drawing.Point(6, 50);
            this.brightnessSlider.Maximum = 200;
            this.brightnessSlider.MaximumSize = new System.Drawing.Size(218, 50);
            this.brightnessSlider.Minimum = 10;
            this.brightnessSlider.MinimumSize = new System.Drawing.Size(218, 50);
            this.brightnessSlider.Name = "brightnessSlider";
            this.brightnessSlider.Orientation = Zentevik.velbeLio.DirectControlUI.ValueSlider.SliderOrientation.Horizontal;
            this.brightnessSlider.Size = new System.Drawing.Size(218, 50);
            this.brightnessSlider.TabIndex = 4;
            this.brightnessSlider.Value = 100;
            this.brightnessSlider.Changed += new Zentevik.velbeLio.DirectControlUI.ValueSlider.ValueSliderChangedHandler(this.brightnessSlider_Changed);
            // 
            // scenesList
            // 
            this.scenesList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.scenesList.InfoText = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id021_ST_h_List;
            this.scenesList.Location = new System.Drawing.Point(16, 101);
            this.scenesList.MaximumSize = new System.Drawing.Size(200, 283);
            this.scenesList.MinimumSize = new System.Drawing.Size(200, 283);
            this.scenesList.Name = "scenesList";
            this.scenesList.Selection = 1;
            this.scenesList.Size = new System.Drawing.Size(200, 283);
            this.scenesList.TabIndex = 5;
            this.scenesList.Title = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id021_ST_t_List;
            this.scenesList.Selected += new Zentevik.velbeLio.DirectControlUI.ScenesList.ScenesListSelectedHandler(this.scenesList_Selected);
            // 
            // startStopScene
            // 
            this.startStopScene.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.startStopScene.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id023_ST_t_Start;
            this.startStopScene.ButtonTextIDSelected = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id023_ST_t_Stop;
            this.startStopScene.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startStopScene.DialogResult = System.Windows.Forms.DialogResult.None;
            this.startStopScene.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("startStopScene.DisabledWashImage")));
            this.startStopScene.FadeInTickDelta = 0.1F;
            this.startStopScene.FadeOutTickDelta = 0.1F;
            this.startStopScene.FaderImage = ((System.Drawing.Image)(resources.GetObject("startStopScene.FaderImage")));
            this.startStopScene.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.startStopScene.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.startStopScene.ImageOffset = new System.Drawing.Point(8, 8);
            this.startStopScene.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id023_ST_h_Start;
            this.startStopScene.InfoTextIDSelected = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id023_ST_h_Stop;
            this.startStopScene.Location = new System.Drawing.Point(109, 0);
            this.startStopScene.Look = Zentevik.velbeLio.DirectControlUI.ActionButton.ActionButtonLook.Medium;
            this.startStopScene.MaximumSize = new System.Drawing.Size(115, 50);
            this.startStopScene.MinimumSize = new System.Drawing.Size(115, 50);
            this.startStopScene.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
            this.startStopScene.Name = "startStopScene";
            this.startStopScene.NormalImage = ((System.Drawing.Image)(resources.GetObject("startStopScene.NormalImage")));
            this.startStopScene.Selected = false;
            this.startStopScene.SelectedImage = ((System.Drawing.Image)(resources.GetObject("startStopScene.SelectedImage")));
            this.startStopScene.Size = new System.Drawing.Size(115, 50);
            this.startStopScene.SwitchImages = false;
            this.startStopScene.TabIndex = 6;
            this.startStopScene.TabStop = false;
            this.startStopScene.Text = "toggleButton1";
            this.startStopScene.Toggled += new Zentevik.velbeLio.DirectControlUI.ToggleButton.ToggleButtonToggledHandler(this.startStopScene_Toggled);
            // 
            // sceneName
            // 
            this.sceneName.BackColor = System.Drawing.Color.Magenta;
            this.sceneName.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.scenes_panel_sceneName_bg;
            this.sceneName.Font = new System.Drawing.Font("Zentevik Screen Font 4", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sceneName.ForeColor = System.Drawing.Color.DarkGray;
            this.sceneName.Location = new System.Drawing.Point(263, 0);
            this.sceneName.Name = "sceneName";
            this.sceneName.Size = new System.Drawing.Size(505, 34);
            this.sceneName.TabIndex = 7;
            this.sceneName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ScenesViewPanel
            // 
            this.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.scenes_panel_bg;
            this.Controls.Add(this.sceneName);
            this.Controls.Add(this.startStopScene);
            this.Controls.Add(this.scenesList);
            this.Controls.Add(this.brightnessSlider);
            this.Controls.Add(this.createAnimationButton);
            this.Controls.Add(this.RenameSceneButton);
            this.Controls.Add(this.saveChangesButton);
            this.Controls.Add(this.configurationTabButton);
            this.Name = "ScenesViewPanel";
            this.Controls.SetChildIndex(this.infoText, 0);
            this.Controls.SetChildIndex(this.configurationTabButton, 0);
            this.Controls.SetChildIndex(this.saveChangesButton, 0);
            this.Controls.SetChildIndex(this.RenameSceneButton, 0);
            this.Controls.SetChildIndex(this.createAnimationButton, 0);
            this.Controls.SetChildIndex(this.brightnessSlider, 0);
            this.Controls.SetChildIndex(this.scenesList, 0);
            this.Controls.SetChildIndex(this.startStopScene, 0);
            this.Controls.SetChildIndex(this.sceneName, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary> 
        /// Release the components
        /// </summary>
        /// <param name="disposing">Release managed components only</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when one exists, then lets the base class release
            // the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 
        #endregion
    }
}
