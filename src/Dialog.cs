using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Drawing;

using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI {
    /// <summary>
    /// Base class for dialogs and some forms--so be careful changing it!
    /// </summary>
    public partial class Dialog : ShapedForm {
        /// <summary>
        /// Internal resource representing this dialog's title text ID
        /// </summary>
        private TextAssets.ID titleTextID;

        /// <summary>
        /// Offset from our owner's upper left corner to its work area's upper left corner, in the X direction (width)
        /// </summary>
        private const Int32 OWNER_WORK_AREA_X_OFFSET = 250;

        /// <summary>
        /// Offset from our owner's upper left corner to its work area's upper left corner, in the Y direction (height)
        /// </summary>
        private const Int32 OWNER_WORK_AREA_Y_OFFSET = 0;

        /// <summary>
        /// Internal resource representing what's shown in the upper left corner of the dialog
        /// </summary>
        private Zentevik.velbeLio.DirectControlUI.velbeLioData.PADeviceType dialogIcon;

        /// <summary>
        /// Represents where this dialog can be dragged by the mouse
        /// </summary>
        private Rectangle draggableArea;

        /// <summary>
        /// Creates a new instance of the Dialog class.
        /// </summary>
        protected Dialog() {
            InitializeComponent();
            // This is computed only once. GetDraggableArea is virtual, so an override runs before
            // the derived constructor body and sees only this class's layout. Later resizing does
            // not update the area; only AddToBackground moves it.
            draggableArea = GetDraggableArea();
        }

        /// <summary>
        /// Determines which part of the dialog is draggable by the mouse
        /// </summary>
        /// <returns>where the dialog can be dragged</returns>
        /// <remarks>For big dialogs, only the top 31 pixels should be draggable</remarks>
        protected virtual Rectangle GetDraggableArea() {
            return new Rectangle(0, 0, Width, 17);
        }

        protected override Boolean IsThisPointDraggable(Point point) {
            // Points are in form client coordinates. Title label events are converted by
            // TranslateEventToParentCoordinates before they reach here.
            return draggableArea.Contains(point);
        }

        private void okButtonClicked(object sender) {
            // Setting DialogResult closes a dialog shown with ShowDialog and returns this value
            // from it.
            DialogResult = DialogResult.OK;
        }

        private void cancelButtonClicked(object sender) {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Gets or sets the title text ID for this dialog.
        /// </summary>
        [System.ComponentModel.Category("Dialog"),
        System.ComponentModel.Description("Title text ID for this dialog.")]
        public TextAssets.ID TitleTextID {
            get { return titleTextID; }
            set {
                titleTextID = value;
                // The looked-up string replaces whatever TitleText set earlier, so whichever of
                // the two is set last wins.
                dialogTitle.Text = TextAssets.GetString(TitleTextID);
            }
        }

        /// <summary>
        /// Gets or sets the title text irrespective of resource ID
        /// </summary>
        [System.ComponentModel.Description("Title text of this dialog. Set TitleTextID to None to use this.")]
        [System.ComponentModel.Category("Dialog")]
        virtual public String TitleText {
            get { return dialogTitle.Text; }
            // This writes the label only. TitleTextID keeps its old value and no longer matches
            // the shown text.
            set { dialogTitle.Text = value; }
        }

        /// <summary>
        /// deviceData must not be null. A matching description replaces the title; otherwise the
        /// title is left as is. When a background is set, each call for a device with an icon
        /// widens the form and shifts the controls again, so call this once per dialog.
        /// </summary>
        protected virtual void InitializeDialogFor(DeviceData deviceData) {
            // hack to replace mistranslated title msg
            if (deviceData.Description == DCProtocol.description_fan_l) {
                TitleText = Properties.Resources.s105_description_fan_l;
            }
            // hack to replace mistranslated title msg
            if (deviceData.Description == DCProtocol.description_fan_r) {
                TitleText = Properties.Resources.s106_description_fan_r;
            }
            // hack to replace mistranslated title msg
            if (deviceData.Description == DCProtocol.description_light_l) {
                TitleText = Properties.Resources.s107_description_light_l;
            }
            if (deviceData.Description == DCProtocol.description_light_r) {
                TitleText = Properties.Resources.s108_description_light_r;
            }
            if (deviceData.Description == DCProtocol.description_rumbler) {
                TitleText = Properties.Resources.s109_description_rumbler;
            }
            if (deviceData.Description == DCProtocol.description_wallwasher_l) {
                TitleText = Properties.Resources.s110_description_wallwasher_l;
            }
            if (deviceData.Description == DCProtocol.description_wallwasher_m) {
                TitleText = Properties.Resources.s111_description_wallwasher_m;
            }
            if (deviceData.Description == DCProtocol.description_wallwasher_r) {
                TitleText = Properties.Resources.s112_description_wallwasher_r;
            }
            // No dialog title for external device, speaker light

            DialogIcon = DeviceData.GetDeviceIcon(deviceData);
        }

        /// <summary>
        /// Gets or sets which device icon appears in the top left corner of the dialog
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Select which kind of device logo to show on the top left of the dialog.")]
        private Zentevik.velbeLio.DirectControlUI.velbeLioData.PADeviceType DialogIcon {
            get { return dialogIcon; }
            // The icon is drawn only if a background exists at this point; setting BackgroundImage
            // afterwards does not add it. Device types without a case get no icon and no shift.
            set {
                dialogIcon = value;
                if (BackgroundImage != null) {
                    Image targetImage = null;
                    String targetRegion = null;

                    int leftOverhang = 0;
                    int topOverhang = 0;

                    switch (dialogIcon) {
                        case PADeviceType.Light: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_light_m;
                                targetRegion = "device_icon_light_m_rgn";
                                // An overhang is how far the icon reaches left of and above the
                                // original background. Example: a 412x173 form becomes 462x183,
                                // and every control moves 50 right and 10 down.
                                leftOverhang = 50; topOverhang = 10;
                                break;
                            }
                        case PADeviceType.WallWasher_L: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_wallwasher_L_m;
                                targetRegion = "device_icon_wallwasher_L_m_rgn";
                                leftOverhang = 50; topOverhang = 50;
                                break;
                            }
                        case PADeviceType.WallWasher_M: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_wallwasher_C_m;
                                targetRegion = "device_icon_wallwasher_C_m_rgn";
                                leftOverhang = 50; topOverhang = 50;
                                break;
                            }
                        case PADeviceType.WallWasher_R: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_wallwasher_R_m;
                                targetRegion = "device_icon_wallwasher_R_m_rgn";
                                leftOverhang = 50; topOverhang = 50;
                                break;
                            }
                        case PADeviceType.Rumbler: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_rumbler_m;
                                targetRegion = "device_icon_rumbler_m_rgn";
                                leftOverhang = 25; topOverhang = 25;
                                break;
                            }
                        case PADeviceType.Fan: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_fan_m;
                                targetRegion = "device_icon_fan_m_rgn";
                                leftOverhang = 50; topOverhang = 10;
                                break;
                            }
                        case PADeviceType.SpeakerLight: {
                                targetImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.device_icon_speakerlight_m;
                                targetRegion = "device_icon_speakerlight_m_rgn";
                                leftOverhang = 25; topOverhang = 15;
                                break;
                            }
                        // No logo for external device
                    }

                    if (targetImage != null) {
                        AddToBackground(targetImage, targetRegion, leftOverhang, topOverhang);
                    }
                }
            }
        }

        /// <summary>
        /// Add a logo to the background image and region
        /// </summary>
        /// <param name="logoImage">image to add</param>
        /// <param name="logoRegion">region to add</param>
        /// <param name="leftOverhang">how far to shift the entire dialog to make room for it</param>
        /// <param name="topOverhang">how far to shift the entire dialog to make room for it</param>
        /// <remarks>This is cumbersome and somebody should make the .NET designer support OS-style windows better!</remarks>
        private void AddToBackground( Image logoImage, string logoRegion, int leftOverhang, int topOverhang ) {
            // The bitmap is sized from the form, which the BackgroundImage setter keeps equal to
            // the current image. The old image is drawn at the overhang offset, then the logo at
            // 0,0, so the logo lies on top where they overlap.
            Image newImage = new Bitmap(Width + leftOverhang, Height + topOverhang);
            Graphics g = Graphics.FromImage(newImage);

            // Draw original
            g.DrawImage(this.BackgroundImage, leftOverhang, topOverhang);

            // Draw logo
            g.DrawImage(logoImage, 0, 0);
            g.Dispose();

            // New bg image
            this.BackgroundImage = newImage;

            // Move all items on this form around
            foreach ( Control c in this.Controls ) {
                // Only direct children are moved; nested controls follow their parent.
                c.Left += leftOverhang;
                c.Top += topOverhang;
            }

            // We've got to move the draggable area, too
            draggableArea.Offset(leftOverhang, topOverhang);
        }

        /// <summary>
        /// Handle the load event
        /// </summary>
        /// <param name="sender">Object that called this method</param>
        /// <param name="e">Event data from that object</param>
        private void Dialog_Load( object sender, EventArgs e ) {
            // This applies only to a MainWindow owner. X centres on the part of the owner to the
            // right of its first 250 pixels, Y on the whole owner, using the size at Load.
            // Example: owner X 100, width 1000, dialog 462 gives X 494, centre 725, matching the
            // span 350..1100.
            if ( this.Owner is MainWindow ) {
                // snap to the center of the main window's work area.
                this.Location = new Point( Owner.Location.X + ( OWNER_WORK_AREA_X_OFFSET + Owner.Width - this.Width) / 2, 
                                           Owner.Location.Y + (Owner.Height -this.Height) / 2);
            }
        }

        private void dialogTitle_MouseDown( object sender, MouseEventArgs e ) {
            // The label receives its own mouse events and keeps capture while pressed, so press,
            // move and release are all forwarded, shifted into form coordinates.
            ShapedForm_MouseDown( sender, TranslateEventToParentCoordinates(e));
        }

        private MouseEventArgs TranslateEventToParentCoordinates( MouseEventArgs e ) {
            // This adds the label's offset. Example: a press at 5,3 on the label at 18,8 becomes
            // 23,11, which is inside the 17-pixel strip.
            return new MouseEventArgs(e.Button, e.Clicks, e.X + dialogTitle.Left, e.Y + dialogTitle.Top, e.Delta);
        }

        private void dialogTitle_MouseMove( object sender, MouseEventArgs e ) {
            ShapedForm_MouseMove( sender, TranslateEventToParentCoordinates(e));
        }

        private void dialogTitle_MouseUp( object sender, MouseEventArgs e ) {
            ShapedForm_MouseUp( sender, TranslateEventToParentCoordinates(e));
        }
    }
}
