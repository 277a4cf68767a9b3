/*
 * Lets the user edit a scene's animation settings (duration, colour and intensity ranges with
 * their directions, and whether it animates) and then keep or revert them. The constructor loads
 * the scene's values into the controls and records each one in a history field. OK writes back
 * only the values that differ from history, and Cancel restores every history value, including the
 * Modified flag. Preview copies the current control values into a separate preview scene, runs it
 * while a modal dialog is shown, then stops it. A subscription to the device database's suspended
 * event, removed on OK or Cancel, keeps the preview button in step with that state.
 */
using System;
using System.Windows.Forms;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using Zentevik.velbeLio.DirectControlUI.Properties;
using ID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID;

namespace Zentevik.velbeLio.DirectControlUI
{
    public partial class AdjustAnimationDialog : LargeDialog
    {
        /// <summary>
        /// Preview writes go only to this object, which comes from MakePreviewCopy; OK and Cancel
        /// write only to sceneData.
        /// </summary>
        private SceneData previewSceneData;             // scene used for playback
        private SceneData sceneData;                    // scene used to modify settings
        /// <summary>
        /// True from the start of RunPreview until StopPreview. It blocks a second preview and
        /// tells AbortPreview that a preview dialog is open.
        /// </summary>
        private bool previewRunning;
        private SmallDialog previewDialog;

        // data to remember for cancel action
        private int durationHistory;
        private int colourStartHistory;
        private int colourEndHistory;
        private int intensityStartHistory;
        private int intensityEndHistory;
        private DualSlider.DirectionMode colourDirectionHistory;
        private DualSlider.DirectionMode intensityDirectionHistory;
        private ScenesList.SceneAnimatedState animatedStateHistory;
        /// <summary>
        /// Cancel sets Modified back to this value, so a cancelled session leaves the flag as it
        /// was when the dialog opened.
        /// </summary>
        private bool sceneModifiedHistory;

        public delegate void SceneAnimatedStateChangedEventHandler();

        /// <summary>
        /// Raised after the enable toggle writes the scene's AnimatedState and after Cancel
        /// restores it, so subscribers see the current value.
        /// </summary>
        public event SceneAnimatedStateChangedEventHandler AnimatedStateChanged;

        private void SendAnimatedStateChangedEvent()
        {
            if (AnimatedStateChanged != null)
            {
                AnimatedStateChanged();
            }
        }

        /// <summary>
        /// Each control is set from the scene first and its history value is then read back from
        /// the control, so history holds what the control accepted. If a control adjusts a value,
        /// later comparisons use the adjusted value.
        /// </summary>
        public AdjustAnimationDialog(SceneData sceneData)
        {
            InitializeComponent();

            this.sceneData = sceneData;

            durationSlider.ValueInSeconds = sceneData.Duration;
            durationHistory = durationSlider.ValueInSeconds;

            colourSlider.ColourStart = sceneData.ColourStart;
            colourStartHistory = colourSlider.ColourStart;

            colourSlider.ColourStop = sceneData.ColourEnd;
            colourEndHistory = colourSlider.ColourStop;

            colourSlider.Direction = sceneData.ColourDirection;
            colourDirectionHistory = colourSlider.Direction;

            brightnessSlider.BrightnessStart = sceneData.IntensityStart;
            intensityStartHistory = brightnessSlider.BrightnessStart;

            brightnessSlider.BrightnessStop = sceneData.IntensityEnd;
            intensityEndHistory = brightnessSlider.BrightnessStop;

            brightnessSlider.Direction = sceneData.IntensityDirection;
            intensityDirectionHistory = brightnessSlider.Direction;

            // The toggle starts selected only for Animated; the history keeps the scene's own
            // state.
            enableButton.Selected = sceneData.AnimatedState == ScenesList.SceneAnimatedState.Animated;
            animatedStateHistory = sceneData.AnimatedState;

            sceneModifiedHistory = sceneData.Modified;

            previewSceneData = sceneData.MakePreviewCopy();
            previewRunning = false;
            previewDialog = null;

            // Starts disabled if the database is already suspended; the handler below keeps the
            // button in step afterwards.
            previewButton.Enabled = !DeviceDatabase.GetInstance().Suspended;
            DeviceDatabase.GetInstance().SuspendedChangedEvent += new DeviceDatabase.SuspendedChangedEventHandler(adjustAnimationDialog_SuspendedChangedEvent);
        }

        /// <summary>
        /// On suspend, AbortPreview closes the modal preview dialog. That returns control to
        /// RunPreview, so previewButton_Click goes on to StopPreview.
        /// </summary>
        private void adjustAnimationDialog_SuspendedChangedEvent(bool newState)
        {
            if (newState == true)
            {
                AbortPreview();
                previewButton.Enabled = false;
            }
            else
            {
                previewButton.Enabled = true;
            }
        }

        /// <summary>
        /// Compares each control with its history value, writes only the changed fields and sets
        /// Modified for them; it never clears Modified. Example: history duration 5 and slider 8
        /// gives Duration = 8 and Modified = true, while an unchanged colour range is not written.
        /// </summary>
        private void CheckForModification()
        {
            if (durationHistory != durationSlider.ValueInSeconds)
            {
                sceneData.Duration = durationSlider.ValueInSeconds;
                sceneData.Modified = true;
            }

            if (colourStartHistory != colourSlider.ColourStart)
            {
                sceneData.ColourStart = colourSlider.ColourStart;
                sceneData.Modified = true;
            }

            if (colourEndHistory != colourSlider.ColourStop)
            {
                sceneData.ColourEnd = colourSlider.ColourStop;
                sceneData.Modified = true;
            }

            if (colourDirectionHistory != colourSlider.Direction)
            {
                sceneData.ColourDirection = colourSlider.Direction;
                sceneData.Modified = true;
            }

            if (intensityStartHistory != brightnessSlider.BrightnessStart)
            {
                sceneData.IntensityStart = brightnessSlider.BrightnessStart;
                sceneData.Modified = true;
            }

            if (intensityEndHistory != brightnessSlider.BrightnessStop)
            {
                sceneData.IntensityEnd = brightnessSlider.BrightnessStop;
                sceneData.Modified = true;
            }

            if (intensityDirectionHistory != brightnessSlider.Direction)
            {
                sceneData.IntensityDirection = brightnessSlider.Direction;
                sceneData.Modified = true;
            }

            // enableButton_Toggled already writes AnimatedState as the user toggles, so this
            // branch mainly sets Modified. Example: opened NotAnimated, toggled on: Animated
            // differs from NotAnimated, so Modified becomes true.
            if (animatedStateHistory != (enableButton.Selected
                                    ? ScenesList.SceneAnimatedState.Animated
                                    : ScenesList.SceneAnimatedState.NotAnimated))
            {
                sceneData.AnimatedState = enableButton.Selected
                                            ? ScenesList.SceneAnimatedState.Animated
                                            : ScenesList.SceneAnimatedState.NotAnimated;
                sceneData.Modified = true;
            }
        }

        /// <summary>
        /// Unsubscribes before saving so the closed dialog no longer reacts to suspend changes.
        /// Removing with a new delegate works because delegates compare equal by target and method.
        /// </summary>
        void okButton_Clicked(object sender)
        {
            DeviceDatabase.GetInstance().SuspendedChangedEvent -= new DeviceDatabase.SuspendedChangedEventHandler(adjustAnimationDialog_SuspendedChangedEvent);
            CheckForModification();
        }

        /// <summary>
        /// Also undoes any AnimatedState written live by the toggle, then raises the event so
        /// subscribers see the restored state.
        /// </summary>
        void cancelButton_Clicked(object sender)
        {
            DeviceDatabase.GetInstance().SuspendedChangedEvent -= new DeviceDatabase.SuspendedChangedEventHandler(adjustAnimationDialog_SuspendedChangedEvent);
            sceneData.Duration = durationHistory;
            sceneData.ColourStart = colourStartHistory;
            sceneData.ColourEnd = colourEndHistory;
            sceneData.ColourDirection = colourDirectionHistory;
            sceneData.IntensityStart = intensityStartHistory;
            sceneData.IntensityEnd = intensityEndHistory;
            sceneData.IntensityDirection = intensityDirectionHistory;
            sceneData.AnimatedState = animatedStateHistory;
            sceneData.Modified = sceneModifiedHistory;
            SendAnimatedStateChangedEvent();
        }

        private void enableButton_Toggled(object sender, bool newValue)
        {
            sceneData.AnimatedState = newValue ? ScenesList.SceneAnimatedState.Animated : ScenesList.SceneAnimatedState.NotAnimated;
            SendAnimatedStateChangedEvent();
        }

        /// <summary>
        /// Run(true) starts before the dialog is shown, and ShowDialog blocks until the dialog
        /// closes, either by the user or through AbortPreview.
        /// </summary>
        private void RunPreview()
        {
            if (!previewRunning)
            {
                previewDialog = new SmallDialog(ID.id050_SA_t_Preview, ID.id094_SA_t_Preview);
                previewRunning = true;
                previewSceneData.Run(true);

                previewDialog.ShowDialog(this);
                previewDialog.Dispose();
            }
        }

        private void AbortPreview()
        {
            if (previewRunning)
            {
                previewDialog.Close();
            }
        }

        /// <summary>
        /// Stops the preview scene and then every device, and clears the flag so a later preview
        /// can start.
        /// </summary>
        private void StopPreview()
        {
            if (previewRunning)
            {
                previewSceneData.Stop();
                previewRunning = false;  
                DeviceDatabase.GetInstance().StopAllDevices();
            }
        }

        /// <summary>
        /// AnimatedState is forced to Animated on the preview copy so the preview plays even when
        /// the toggle is off. RunPreview returns only after its dialog closes, so StopPreview runs
        /// once the preview has ended.
        /// </summary>
        private void previewButton_Click(object sender, EventArgs e)
        {
            previewSceneData.Duration = durationSlider.ValueInSeconds;
            previewSceneData.ColourStart = colourSlider.ColourStart;
            previewSceneData.ColourEnd = colourSlider.ColourStop;
            previewSceneData.ColourDirection = colourSlider.Direction;
            previewSceneData.IntensityStart = brightnessSlider.BrightnessStart;
            previewSceneData.IntensityEnd = brightnessSlider.BrightnessStop;
            previewSceneData.IntensityDirection = brightnessSlider.Direction;
            previewSceneData.AnimatedState = ScenesList.SceneAnimatedState.Animated;

            RunPreview();
            StopPreview();
        }
    }
}
