using System;
using System.Windows.Forms;
using System.Drawing;

namespace Zentevik.velbeLio.DirectControlUI {
    /// <summary>
    /// A form that knows how to be round or have strange edges!
    /// </summary>
    public partial class ShapedForm : Form {
        /// <summary>
        /// Point clicked down on; used for dragging windows
        /// </summary>
        private Point mouseDownPos = Point.Empty;

        /// <summary>
        /// Initializes a new instance of the ShapedForm class.
        /// </summary>
        public ShapedForm() {
            InitializeComponent();
            InitializeOther();
        }

        private void InitializeOther() {
        }

        /// <summary>
        /// Set background image and then determine the form's shape as well
        /// </summary>
        public override Image BackgroundImage {
            // Setting an image also reshapes the form and resizes it to the image, so Width and
            // Height follow the image. A null image leaves the old Region and Size as they were.
            set {
                base.BackgroundImage = value;
                if (BackgroundImage != null) {
                    this.Region = TransparencyRegion.CreateFrom(BackgroundImage);
                    this.Size = BackgroundImage.Size;
                }
            }
        }

        /// <summary>
        /// Handle mouse presses and see if we should try to move or not
        /// </summary>
        /// <param name="sender">Control that called this method</param>
        /// <param name="e">Event data from control</param>
        protected void ShapedForm_MouseDown(object sender, MouseEventArgs e) {
            // Point.Empty means no drag is in progress. Only a left press inside the draggable
            // area starts a drag.
            if ( (e.Button == MouseButtons.Left) &&
                 (IsThisPointDraggable(e.Location)) ) {
                // The point belongs to a part of this
                // form that's not self-draggable; e.g., we're
                // not over the filename text or a Move button.
                mouseDownPos = e.Location;
            }
        }

        /// <summary>
        /// Paint the background without changing the clipping rectangle
        /// </summary>
        /// <param name="pevent">Event data from the Paint event</param>
        /// <remarks>Doing this means we don't get transparent bits in other forms, which we don't want</remarks>
        protected override void OnPaintBackground(PaintEventArgs pevent) {
            // Base painting is skipped while a BackgroundImage is set. Using the same source and
            // target rectangle copies just the invalidated part at 1:1.
            if (BackgroundImage == null) {
                base.OnPaintBackground(pevent);
                return;
            }
            pevent.Graphics.DrawImage(BackgroundImage, pevent.ClipRectangle, pevent.ClipRectangle, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Determine if this point on the form can be used to drag the form
        /// </summary>
        /// <param name="point">point in the form's client area</param>
        /// <returns>true if it's OK to drag from that place</returns>
        protected virtual Boolean IsThisPointDraggable(Point point) {
            return (true);
        }

        /// <summary>
        /// Handle mouse moves to drag the window around
        /// </summary>
        /// <param name="sender">Control that called this method</param>
        /// <param name="e">Event data from control</param>
        protected void ShapedForm_MouseMove(object sender, MouseEventArgs e) {
            if ( mouseDownPos != Point.Empty ) {
                // e is relative to the form, and the form moves during the drag, so this keeps the
                // grabbed point under the cursor. Example: Left 100, pressed at X 20, now at X 35
                // gives Left 115.
                Point newPos = new Point(Left + e.X - mouseDownPos.X,
                                         Top  + e.Y - mouseDownPos.Y);

                this.Location = newPos;
            }
        }

        /// <summary>
        /// Handle mouse releases and stop dragging if we were doing it
        /// </summary>
        /// <param name="sender">Control that called this method</param>
        /// <param name="e">Event data from control</param>
        protected void ShapedForm_MouseUp(object sender, MouseEventArgs e) {
            if ( e.Button == MouseButtons.Left ) {
                mouseDownPos = Point.Empty;
            }
        }
    }
}
