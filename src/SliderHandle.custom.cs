using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Zentevik.velbeLio.DirectControlUI {
    /// <summary>
    /// <para> A class to represent a handle slider. This class is based on a </para>
    /// <para> <see cref="FocusFader"/>, and is meant to be used with the <see cref="TimeSlider"/>.</para>
    /// </summary>
    /// <remarks>
    /// SW Architecture: Software Layer
    /// </remarks>
    public class SliderHandle : Zentevik.velbeLio.DirectControlUI.FocusFader {
        /// <summary>
        /// <para> Constructor. This initializes its components and sets default values. </para>
        /// </summary>
        public SliderHandle() {
            // InitializeComponents is machine generated and called first so that
            // all fields are not null (assuming they are built in forms designer)
            InitializeComponent();
            this.handleImage      = null;
            this.disabledRegion   = null;
            // White at alpha 128 out of 255 lets about half of the image show through when painted
            // over it.
            this.disabledBrush    = new SolidBrush(Color.FromArgb(128,255,255,255));
            this.imageOffset      = new Point();
        }

        /// <summary>
        /// <para> Sets or gets the handle image offset compared to the </para>
        /// <para> <see cref="FocusFader"/>.</para>
        /// </summary>
        [Description("Sets or gets the handle image offset compared to the focus fader.")]
        [Category("SliderHandle")]
        public Point ImageOffset {
            get {
                return this.imageOffset;
            }
            set {
                if (this.disabledRegion != null) {
                    // The region was already moved to the old offset, so it is shifted only by the
                    // difference. For example, going from (11, 11) to (15, 11) moves it by (4, 0).
                    this.disabledRegion.Translate(value.X - this.imageOffset.X, value.Y - this.imageOffset.Y);
                }
                this.imageOffset = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// <para> Sets or get the handle image.</para>
        /// </summary>
        [Description("Sets or gets the handle image.")]
        [Category("SliderHandle")]
        public Image Image {
            get {
                return this.handleImage;
            }
            set {
                this.handleImage = value;
                if (this.disabledRegion != null) {
                    this.disabledRegion.Dispose();
                }
                // The pale region is built only while disabled. When enabled it is dropped, and
                // SliderHandle_EnabledChanged builds it on the next disable.
                if (!this.Enabled && this.handleImage != null) {
                    // Initializes the unsensitive region, translated to position it
                    // differently over the fader image.
                    this.disabledRegion = TransparencyRegion.CreateFrom(this.handleImage);
                    // Shifted by the offset so it lies exactly where Paint draws the image.
                    this.disabledRegion.Translate(this.imageOffset.X, this.imageOffset.Y);
                }
                else {
                    this.disabledRegion = null;
                }
                this.Invalidate();
            }
        }

        private void SliderHandle_Paint(object sender, PaintEventArgs paintEvent) {
            if (this.handleImage != null) {
                Graphics graphics = paintEvent.Graphics;

                // Draw the image
                Rectangle imageArea = new Rectangle(this.imageOffset.X, this.imageOffset.Y, this.handleImage.Width, this.handleImage.Height);
                graphics.DrawImage(this.handleImage, imageArea);

                // If disabled (greyed out), fill the region with a semi-transparent white layer to pale the image.
                if (!this.Enabled && this.disabledRegion != null) {
                    graphics.FillRegion(this.disabledBrush, this.disabledRegion);
                }
            }
        }

        private void SliderHandle_EnabledChanged(object sender, System.EventArgs eventArgs) {
            // Builds the region only when none exists. A region kept from an earlier disable is
            // reused, because ImageOffset keeps it aligned and Image rebuilds or clears it.
            if (!this.Enabled && this.handleImage != null && this.disabledRegion == null) {
                this.disabledRegion = TransparencyRegion.CreateFrom(this.handleImage);
                this.disabledRegion.Translate(this.imageOffset.X, this.imageOffset.Y);
                this.Invalidate();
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
            if (disposing) {
                this.disabledBrush.Dispose();
                if (this.disabledRegion != null) {
                    this.disabledRegion.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SliderHandle
            // 
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SliderHandle_Paint);
            this.EnabledChanged += new System.EventHandler(this.SliderHandle_EnabledChanged);
            this.ResumeLayout(false);
        }

        private Image     handleImage;
        private Region    disabledRegion;
        private Brush     disabledBrush;
        private Point     imageOffset;
        private System.ComponentModel.IContainer components = null;
    }
}
