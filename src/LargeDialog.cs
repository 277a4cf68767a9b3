using System;
using System.Windows.Forms;
using System.Drawing;

namespace Zentevik.velbeLio.DirectControlUI {
    /// <summary>
    /// Dialog with a message
    /// </summary>
    public partial class LargeDialog : Dialog {
        /// <summary>
        /// Creates a new instance of the LargeDialog class.
        /// </summary>
        public LargeDialog() {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the dialog message
        /// </summary>
        [System.ComponentModel.Category("ChangeDialog"),
        System.ComponentModel.Description("Text that appears as the main dialog text.")]
        public String DialogText {
            get { return dialogText.Text; }
            set { dialogText.Text = value; }
        }

        /// <summary>
        /// Determines which part of the dialog is draggable by the mouse
        /// </summary>
        /// <returns>where the dialog can be dragged</returns>
        /// <remarks>For big dialogs, only the top 31 pixels should be draggable</remarks>
        protected override Rectangle GetDraggableArea() {
            // This runs from the Dialog constructor before this class's InitializeComponent, so
            // Width is the base Dialog layout's width, not yet changed by dialog_bg.
            return new Rectangle(0, 0, Width, 31);
        }
    }
}
