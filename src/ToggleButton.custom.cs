using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Zentevik.velbeLio.DirectControlUI {
    /// <summary>
    /// Class to represent a toggle button control. This class is a 
    /// customized user control over the  <see cref="ActionButton"/> class.
    /// </summary>
    /// <remarks>
    /// SW Architecture: Software Layer
    /// </remarks>
    public class ToggleButton : ActionButton {
        private bool selected;
        private TextAssets.ID selectedTextID;
        private string selectedText;
        private bool switchImages;
        private System.ComponentModel.IContainer components = null;
        private TextAssets.ID infoTextWhileSelected = TextAssets.ID.None;
        public delegate void ToggleButtonToggledHandler(object sender, bool newValue);

        /// <summary>
        /// This event is fired each time the ToggleButton gets toggled by a mouse
        /// clic from the user.
        /// </summary>
        [Category("ToggleButton")]
        [Description("Occurs when the ToggleButton state is changed by a mouse click.")]
        public event ToggleButtonToggledHandler Toggled;

        /// <summary>
        /// <para> Sets or gets the button selected state. Fires the Toggled event when it changes.</para>
        /// </summary>
        [Category("Button")]
        [Description("Sets or gets the button selected state.")]
        public bool Selected {
            get {
                return this.selected;
            }
            set {
                // Toggled fires on every change, including one made from code through this setter,
                // not only on a click. Setting the same value does nothing.
                if (this.selected != value) {
                    this.selected = value;
                    this.Invalidate();
                    if (this.Toggled != null) {
                        this.Toggled(this, this.selected);
                    }
                }
            }
        }

        /// <summary>
        /// <para> The constructor. All attributes are re-initialized to </para>
        /// <para> their default values.</para>
        /// </summary>
        public ToggleButton() {
            this.InitializeComponent();
            // The field is already false, so this raises no Toggled event.
            this.Selected = false;
            this.SwitchImages = true;
        }

        /// <summary>
        /// <para> Returns the text that should be kept for drawing.</para> 
        /// <para> Overrides a <see cref="ActionButton"/> method.</para>
        /// </summary>
        protected override string TextToRender() {
            string imageToRender;
            if (this.Selected) {
                // selectedText stays null until ButtonTextIDSelected is set.
                imageToRender = this.selectedText;
            } else {
                imageToRender = base.TextToRender();
            }
            return imageToRender;
        }

        /// <summary>
        /// Returns the image that should be rendered (based on the button
        /// state). Overrides a <see cref="ActionButton"/> method.
        /// </summary>
        /// <returns>Image to render.</returns>
        protected override Image ImageToRender() {
            Image imageToRender;

            if (this.SwitchImages) {
                // While the mouse is pressed, the image of the opposite state is shown, previewing
                // the state the click will switch to.
                if (this.mouseDown) {
                    imageToRender = (this.Selected ? this.normalImage : this.selectedImage);
                }
                else {
                    imageToRender = (!this.Selected ? this.normalImage : this.selectedImage);
                }
            }
            else {
                // With switching off, the base chooses the image, and only the text shows the
                // selected state.
                imageToRender = base.ImageToRender(); 
            }

            return imageToRender;
        }

        /// <summary>
        /// <para> Event handler for the underlying user control (included in </para>
        /// <para> the main component).</para>
        /// </summary>
        /// <param name="sender"> Object. </param>
        /// <param name="mouseEvent"> Event Mouse. </param>
        private void ToggleButton_MouseClick(object sender, MouseEventArgs mouseEvent) {
            this.Selected = !this.Selected;
            // Called after the toggle, so InfoTextID, which depends on Selected, already gives the
            // new state's ID.
            SetInfoText();
        }

        /// <summary>
        /// <para> The text that should be rendered when the button is selected.</para>
        /// </summary>
        [Category("Button")]
        [Description("Sets or gets the toggle button text.")]
        public TextAssets.ID ButtonTextIDSelected {
            get {
                return this.selectedTextID;
            }
            set {
                this.selectedTextID = value;
                // Resolved once here. TextToRender returns this stored string.
                this.selectedText = TextAssets.GetString(this.ButtonTextIDSelected);
                this.Invalidate();
            }
        }

        /// <summary>
        /// <para> Whether to switch the normal and the selected images.</para>
        /// </summary>
        [Category("Button")]
        [Description("Whether to switch the Normal and Selected images.\n" +
            "If TRUE, when the Toggle is in Selected state, the Selected and Normal images are switched around.\n" +
            "If FALSE, images are not switched, and the texts are the only way to show the Selected state.")]
        public bool SwitchImages {
            get {
                return this.switchImages;
            }
            set {
                this.switchImages = value;
            }
        }

        /// <summary>
        /// <para> Sets or gets the ID for the InfoText that this toggle button displays
        /// while it is in its 'selected' (ie its non-default toggle) state.</para>
        /// </summary>
        [Category("Button")]
        [Description("The InfoText that this toggle button displays while it is in its 'selected' (i.e. its non-default toggle) state.")]
        public TextAssets.ID InfoTextIDSelected
        {
            get
            {
                return infoTextWhileSelected;
            }
            set
            {
                infoTextWhileSelected = value;
            }
        }

        /// <summary>
        /// <para> Gets the the ID to find the text associated with the InfoText that is to be displayed with this widget.
        /// This version returns a different InfoText depending upon whether this toggle button
        /// is in its 'selected' (i.e. its non-default toggle) state or not</para>
        /// </summary>
        public override TextAssets.ID InfoTextID
        {
            get
            {
                // While selected, the selected ID is returned even when it is still its default
                // None. The base infoText is used only when not selected.
                if (Selected)
                {
                    return InfoTextIDSelected;
                }
                else
                {
                    return infoText;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ToggleButton
            // 
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ToggleButton_MouseClick);
            this.ResumeLayout(false);
        }
    }
}
