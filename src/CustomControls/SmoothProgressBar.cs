using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.velbeLio.DirectControlUI.CustomControls
{
    /// <summary>
    /// Flat progress bar without segments: the left part of the control, in proportion to
    /// Value, is filled with ProgressBarColor and the rest with BackColor.
    /// </summary>
    internal class SmoothProgressBar : Control
    {
        private const int MINIMUM = 0;
        private const int MAXIMUM = 100;

        private int value = MINIMUM;
        private Color progressBarColor = SystemColors.Highlight;

        #region Life-cycle methods

        /// <summary>
        /// Creates an empty progress bar.
        /// </summary>
        public SmoothProgressBar()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw, true);
            this.DoubleBuffered = true;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the progress in percent. Values below 0 or above 100 are clamped.
        /// </summary>
        [Category("SmoothProgressBar"), Description("The progress in percent (0 - 100).")]
        [DefaultValue(MINIMUM)]
        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                int clamped = Math.Max(MINIMUM, Math.Min(MAXIMUM, value));
                if (clamped != this.value)
                {
                    this.value = clamped;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the colour of the filled part of the bar.
        /// </summary>
        [Category("SmoothProgressBar"), Description("The colour of the filled part of the bar.")]
        public Color ProgressBarColor
        {
            get
            {
                return this.progressBarColor;
            }
            set
            {
                this.progressBarColor = value;
                this.Invalidate();
            }
        }

        #endregion
        #region Painting

        /// <summary>
        /// Paints the background and then the filled part of the bar.
        /// </summary>
        /// <param name="e">Paint event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = this.ClientRectangle;
            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(backBrush, area);
            }

            int filledWidth = area.Width * (this.value - MINIMUM) / (MAXIMUM - MINIMUM);
            if (filledWidth > 0)
            {
                using (SolidBrush barBrush = new SolidBrush(this.progressBarColor))
                {
                    e.Graphics.FillRectangle(barBrush, area.X, area.Y, filledWidth, area.Height);
                }
            }

            base.OnPaint(e);
        }

        #endregion
    }
}
