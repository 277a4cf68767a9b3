/*
 * Implements a time slider that maps a duration from 5 seconds to 24 hours onto a draggable handle
 * through three linear sections: seconds, minutes and hours. Values enter through SetValue, either
 * from the ValueInSeconds setter or from a mouse drag on the child SliderHandle; SetValue clamps
 * and rounds the value, then SetHandleValuePosition turns it back into a pixel position for the
 * handle and the value bubble. Paint draws the label, the background image, four fixed unit labels
 * and the current value text. The value field and the layout rectangles are shared state between
 * these steps. The child handle must exist before any positioning.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zentevik.velbeLio.DirectControlUI {
    /// <summary>
    /// <para> Class to represent a time slider control. </para>
    /// </summary>
    /// <remarks>
    /// SW Architecture: Software Layer
    /// </remarks>
    public class TimeSlider : UserControl {
        /// <summary>
        /// newValue is the value after clamping and rounding by SetValue, in seconds.
        /// </summary>
        public delegate void TimeSliderChangedHandler(object sender, int newValue);

        private const int LABEL_TO_SLIDER_SPACER       = 1;
        private const int SLIDER_TO_CONTROL_END_SPACER = 10;
        private const int SLIDER_BG_Y                  = 13;
        private const int VALUE_BG_Y                   = 37;
        private const int VALUE_BG_X_OFFSET            = 10;
        private const int VALUE_AREA_HEIGHT_TRIM       = 1;
        private const int CONTROL_HEIGHT               = 53;
        private const int LABEL_WIDTH                  = 60;
        private const int LABEL_HEIGHT                 = 44;
        private const int HANDLE_Y                     = 0;
        private const int HANDLE_BASE_POS              = 53;
        private const int TIME_LABEL_Y                 = 38;
        private const int TIME_LABEL_1_X               = 65;
        private const int TIME_LABEL_2_X               = 160;
        private const int TIME_LABEL_3_X               = 250;
        private const int TIME_LABEL_4_X               = 340;
        /// <summary>
        /// Handle positions, in pixels, relative to HANDLE_BASE_POS; each section spans 89 or 90
        /// pixels.
        /// </summary>
        private const int SECTION_1_MIN_POS            = 0;
        private const int SECTION_1_MAX_POS            = 89;
        private const int SECTION_2_MIN_POS            = 90;
        private const int SECTION_2_MAX_POS            = 178;
        private const int SECTION_3_MIN_POS            = 179;
        private const int SECTION_3_MAX_POS            = 268;
        /// <summary>
        /// Value ranges per section, in seconds. Section 2 moves in minute steps and section 3 in
        /// hour steps; SECTION_3_MIN_VALUE doubles as the number of seconds in an hour.
        /// </summary>
        private const int SECTION_1_MIN_VALUE          = 5;
        private const int SECTION_1_MAX_VALUE          = 59;
        private const int SECTION_2_MIN_VALUE          = 60;
        private const int SECTION_2_MAX_VALUE          = 3599;
        private const int SECTION_3_MIN_VALUE          = 3600;
        private const int SECTION_3_MAX_VALUE          = 86400;

        private Rectangle    labelArea;
        private Rectangle    sliderBgArea;
        private Rectangle    valueBgArea;
        private Rectangle    valueArea;
        private Point        timeLabel1Location;
        private Point        timeLabel2Location;
        private Point        timeLabel3Location;
        private Point        timeLabel4Location;
        private string       labelText;
        private string       timeLabel1Text;
        private string       timeLabel2Text;
        private string       timeLabel3Text;
        private string       timeLabel4Text;
        private StringFormat labelFormat;
        private StringFormat valueFormat;
        private Image        sliderBgImage;
        private Image        valueBgImage;
        /// <summary>
        /// X of the mouse inside the handle when the button was pressed, so dragging keeps the same
        /// grab point.
        /// </summary>
        private int          handleDragOffset;
        private int          value;
        private TextAssets.ID labelTextId = TextAssets.ID.None;

        private System.ComponentModel.IContainer components = null;
        private SliderHandle sliderHandle;

        /// <summary>
        /// <para> This event is fired each time the time slider value is modified by a mouse drag. </para>
        /// </summary>
        [Description("Occurs when the TimeSlider value is changed by a mouse drag.")]
        [Category("TimeSlider")]
        public event TimeSliderChangedHandler Changed;

        /// <summary>
        /// <para> Sets or gets the slider label.</para>
        /// </summary>
        [Description("Sets or gets the slider label.")]
        [Category("TimeSlider")]
        public TextAssets.ID       Label {
            get {
                return this.labelTextId;
            }
            set {
                this.labelTextId = value;
                // The text is resolved once here and cached for painting; changing the ID is the
                // only thing that refreshes it.
                this.labelText = TextAssets.GetString(value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// <para> Sets or gets the InfoText to appear next to the slider if the mouse is over the slider handle.</para>
        /// </summary>
        [Category("TimeSlider")]
        [Description("The InfoText associated to this widget. Currently only appears when rolling over the slider handle.")]
        public TextAssets.ID InfoText
        {
            get
            {
                // Delegates to the child handle, so the info text shows while hovering the handle
                // rather than the whole slider.
                return this.sliderHandle.InfoTextID;
            }
            set
            {
                this.sliderHandle.InfoTextID = value;
            }
        }
        
        /// <summary>
        /// <para> Sets or gets the slider value in seconds.</para>
        /// </summary>
        [Category("TimeSlider")]
        [Description("Sets or gets the slider value in seconds.")]
        public int ValueInSeconds {
            get {
                return this.value;
            }
            set {
                // Programmatic sets never fire Changed; only drags do.
                this.SetValue(value, false);
            }
        }

        /// <summary>
        /// <para> Sets the slider value, clamped and rounded to its section, and optionally fires the changed event.</para>
        /// </summary>
        private void SetValue(int newValue, bool dispatchEvent) {
            // Clamp the value down to within range if necessary
            if (newValue < SECTION_1_MIN_VALUE) {
                // Values from 5 to 59 pass through unchanged. A value below 5 becomes 5, and a
                // value above 86400 becomes 86400.
                newValue = SECTION_1_MIN_VALUE;
            }
            else if (newValue >= SECTION_2_MIN_VALUE && newValue <= SECTION_2_MAX_VALUE) {
                // Round down to nearest minute multiple
                newValue = (newValue/60) * 60;
            }
            else if (newValue >= SECTION_3_MIN_VALUE && newValue <= SECTION_3_MAX_VALUE) {
                // Round down to nearest hour multiple
                newValue = (newValue/SECTION_3_MIN_VALUE) * SECTION_3_MIN_VALUE;
            }
            else if (newValue > SECTION_3_MAX_VALUE) {
                newValue = SECTION_3_MAX_VALUE;
            }

            // An unchanged value neither moves the handle nor fires Changed, so small drags inside
            // one step are absorbed.
            if (this.value != newValue) {
                this.value = newValue;
                this.SetHandleValuePosition();

                // Dispatch the changed event if required
                if (dispatchEvent && this.Changed != null) {
                    this.Changed(this, this.value);
                }
            }
        }


        /// <summary>
        /// <para> Sets the drag handle position based on its value. The mapping between the </para>
        /// <para> handle and the value is defined by constants.</para>
        /// </summary>
        private void SetHandleValuePosition() {
            // Calculate the minimum and maximum ranges for the active section of the slider
            float sectionMinValue, sectionMaxValue, sectionValueAmplitude;
            float sectionMinPos, sectionMaxPos;
            // The section is chosen from the value, so the value must already be clamped. 86400 is
            // included in section 3.
            if (this.value <= SECTION_1_MAX_VALUE) {
                sectionMinValue = SECTION_1_MIN_VALUE;
                sectionMaxValue = SECTION_1_MAX_VALUE;

                sectionMinPos = SECTION_1_MIN_POS;
                sectionMaxPos = SECTION_1_MAX_POS;
            }
            else if (this.value <= SECTION_2_MAX_VALUE) {
                sectionMinValue = SECTION_2_MIN_VALUE;
                sectionMaxValue = SECTION_2_MAX_VALUE;

                sectionMinPos = SECTION_2_MIN_POS;
                sectionMaxPos = SECTION_2_MAX_POS;
            }
            else {
                sectionMinValue = SECTION_3_MIN_VALUE;
                sectionMaxValue = SECTION_3_MAX_VALUE;

                sectionMinPos = SECTION_3_MIN_POS;
                sectionMaxPos = SECTION_3_MAX_POS;
            }
            // The ranges are counted inclusively, hence the +1 on both amplitudes.
            sectionValueAmplitude = sectionMaxValue - sectionMinValue + 1;
    
            // Calculate the handle's new position
            float sectionPos;
            float sectionPosAmplitude = sectionMaxPos - sectionMinPos + 1;
            // Example: value 30 gives 0 + 90*(30-5)/55 = 40.9, so pos = 53 + 40 = 93 and the value
            // bubble sits at x = 103. Value 86400 gives 179 + 90*82800/82801 ≈ 268.99, so pos =
            // 321.
            sectionPos = sectionMinPos + (sectionPosAmplitude * (this.value - sectionMinValue)) / sectionValueAmplitude;
            
            int pos = HANDLE_BASE_POS + (int)sectionPos;

            // Update the values text area position
            this.valueBgArea.X = pos + VALUE_BG_X_OFFSET;
            // The text rectangle follows the bubble image so the value stays centred on it.
            this.valueArea.X = this.valueBgArea.X;

            // Prompt a redraw
            this.Invalidate();

            // Move the handle
            this.sliderHandle.Left = pos;
        }

        /// <summary>
        /// <para> Constructor. Sets up the control.</para>
        /// </summary>
        public TimeSlider() {
            // Runs first because it creates sliderHandle, which SetHandleValuePosition moves at
            // the end of this constructor.
            this.InitializeComponent();
            // Double buffering and a transparent back color let the slider images draw over the
            // parent without flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.FromArgb(0, 0, 0, 0);

            // Initializes the time labels
            this.timeLabel1Text     = "5"  + TextAssets.GetString(TextAssets.ID.id068_G_t_Seconds);
            this.timeLabel1Location = new Point(TIME_LABEL_1_X, TIME_LABEL_Y);
            this.timeLabel2Text     = "1"  + TextAssets.GetString(TextAssets.ID.id069_G_t_Minutes);
            this.timeLabel2Location = new Point(TIME_LABEL_2_X, TIME_LABEL_Y);
            this.timeLabel3Text     = "1"  + TextAssets.GetString(TextAssets.ID.id070_G_t_Hours);
            this.timeLabel3Location = new Point(TIME_LABEL_3_X, TIME_LABEL_Y);
            // Uses the hours text with 24, matching SECTION_3_MAX_VALUE.
            this.timeLabel4Text     = "24" + TextAssets.GetString(TextAssets.ID.id070_G_t_Hours);
            this.timeLabel4Location = new Point(TIME_LABEL_4_X, TIME_LABEL_Y);

            // Initializes the slider & value label
            this.labelText          = null;
            // Label occupies the left 60 pixels, right-aligned so it ends next to the slider
            // background at x = 61.
            this.labelArea          = new Rectangle(0, 0, LABEL_WIDTH, LABEL_HEIGHT);
            this.labelFormat        = new StringFormat();
            this.labelFormat.Alignment     = StringAlignment.Far;
            this.labelFormat.LineAlignment = StringAlignment.Center;

            // Initializes the slider background
            this.sliderBgImage      = Zentevik.velbeLio.DirectControlUI.Properties.Resources.slider_bg_time;
            this.sliderBgArea       = new Rectangle(LABEL_WIDTH+LABEL_TO_SLIDER_SPACER, SLIDER_BG_Y, this.sliderBgImage.Width, this.sliderBgImage.Height);

            // Initializes the slider value background
            this.valueBgImage       = Zentevik.velbeLio.DirectControlUI.Properties.Resources.slider_value_bg;
            this.valueBgArea        = new Rectangle(0, VALUE_BG_Y, this.valueBgImage.Width, this.valueBgImage.Height);
            // One pixel taller than the bubble image, as set by VALUE_AREA_HEIGHT_TRIM.
            this.valueArea          = new Rectangle(0, VALUE_BG_Y, this.valueBgImage.Width, this.valueBgImage.Height+VALUE_AREA_HEIGHT_TRIM);
            this.valueFormat        = new StringFormat();
            this.valueFormat.Alignment     = StringAlignment.Center;
            this.valueFormat.LineAlignment = StringAlignment.Center;

            // Initializes other attributes
            this.handleDragOffset   = 0;
            // Assigned directly rather than through SetValue. SetValue only repositions on a
            // change, so the explicit SetHandleValuePosition call below is what places the handle
            // for the initial value.
            this.value              = SECTION_1_MIN_VALUE;

            // Control size
            Size controlSize        = new Size(this.sliderBgArea.X + this.sliderBgArea.Width + SLIDER_TO_CONTROL_END_SPACER, CONTROL_HEIGHT);
            // Minimum and maximum equal the size, which pins the control to the background image
            // width plus the 61-pixel label area and the 10-pixel end spacer.
            this.MinimumSize        = controlSize;
            this.MaximumSize        = controlSize;
            this.Size               = controlSize;

            // Update the handle value position
            this.sliderHandle.Top   = HANDLE_Y;
            this.SetHandleValuePosition();
        }

        private void TimeSlider_Paint(object sender, PaintEventArgs paintEvent) {
            Graphics graphics = paintEvent.Graphics;
            // Built from ForeColor on each paint and disposed at the end of the handler.
            Brush blackBrush = new SolidBrush(ForeColor);

            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            // Draws the label
            if (this.labelText != null) {
                graphics.DrawString(this.labelText, this.Font, blackBrush, this.labelArea, labelFormat);
            }

            // Draws the background control
            graphics.DrawImage(this.sliderBgImage, this.sliderBgArea);

            // Draw the slider units labels
            graphics.DrawString(this.timeLabel1Text, this.Font, blackBrush, this.timeLabel1Location);
            graphics.DrawString(this.timeLabel2Text, this.Font, blackBrush, this.timeLabel2Location);
            graphics.DrawString(this.timeLabel3Text, this.Font, blackBrush, this.timeLabel3Location);
            graphics.DrawString(this.timeLabel4Text, this.Font, blackBrush, this.timeLabel4Location);

            // Redraws the slider value
            graphics.DrawImage(this.valueBgImage, this.valueBgArea);
            StringBuilder labelText = new StringBuilder();
            // The integer divisions are exact because SetValue has already rounded minutes and
            // hours down. Example: 420 seconds shows 7 followed by the minutes text.
            if (this.value <= SECTION_1_MAX_VALUE) {
                labelText.AppendFormat("{0}{1}", this.value, TextAssets.GetString(TextAssets.ID.id068_G_t_Seconds));
            }
            else if (this.value <= SECTION_2_MAX_VALUE) {
                labelText.AppendFormat("{0}{1}", this.value/60, TextAssets.GetString(TextAssets.ID.id069_G_t_Minutes));
            }
            else {
                labelText.AppendFormat("{0}{1}", this.value/SECTION_3_MIN_VALUE, TextAssets.GetString(TextAssets.ID.id070_G_t_Hours));
            }
            graphics.DrawString(labelText.ToString(), this.Font, blackBrush, this.valueArea, this.valueFormat);
            blackBrush.Dispose();
        }
        
        private void sliderHandle_MouseDown(object sender, MouseEventArgs mouseEvent) {
            // Coordinates in the handle's own client space, not the slider's.
            this.handleDragOffset = mouseEvent.X;
        }

        /// <summary>
        /// The handle never moves directly with the mouse: the pointer position is turned into a
        /// value, and SetValue moves the handle to that value's position, so it snaps to steps.
        /// </summary>
        private void sliderHandle_MouseMove(object sender, MouseEventArgs mouseEvent) {
            // Only bother if the mouse is pressed (must have arguably used 'Left' Button but..)
            if (mouseEvent.Button != MouseButtons.None) {
                // Isolate the pos value to within the section it belongs to
                float pos = this.sliderHandle.Left - HANDLE_BASE_POS + mouseEvent.X - this.handleDragOffset;

                // Determine the active section
                float sectionMinValue, sectionMaxValue;
                float sectionMinPos, sectionMaxPos;
                // Positions beyond 268 fall into section 3 and give values above 86400; negative
                // positions give values below 5. SetValue clamps both cases.
                if (pos <= SECTION_1_MAX_POS) {
                    sectionMinValue = SECTION_1_MIN_VALUE;
                    sectionMaxValue = SECTION_1_MAX_VALUE;

                    sectionMinPos = SECTION_1_MIN_POS;
                    sectionMaxPos = SECTION_1_MAX_POS;
                }
                else if (pos <= SECTION_2_MAX_POS) {
                    sectionMinValue = SECTION_2_MIN_VALUE;
                    sectionMaxValue = SECTION_2_MAX_VALUE;

                    sectionMinPos = SECTION_2_MIN_POS;
                    sectionMaxPos = SECTION_2_MAX_POS;
                }
                else {
                    sectionMinValue = SECTION_3_MIN_VALUE;
                    sectionMaxValue = SECTION_3_MAX_VALUE;

                    sectionMinPos = SECTION_3_MIN_POS;
                    sectionMaxPos = SECTION_3_MAX_POS;
                }
                float sectionValueAmplitude = sectionMaxValue - sectionMinValue + 1;

                float sectionPosAmplitude = sectionMaxPos - sectionMinPos + 1;
                // Example: pos 100 gives 60 + 3540*10/89 ≈ 457.7. The cast truncates this to 457,
                // and SetValue rounds it to 420, which puts the handle back at pos 99.
                float calcValue = sectionMinValue + (sectionValueAmplitude * (pos - sectionMinPos)) / sectionPosAmplitude;

                // Passes true so that user drags raise Changed.
                this.SetValue((int) calcValue, true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The components container holds designer-created components. The handle is a child
            // control, so it is disposed through Controls in the base class.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Releases the string formats and the two images that this control took from Resources
            // in its constructor.
            if (disposing) {
                // The images are this control's own copies: each Resources read makes a new one.
                this.labelFormat.Dispose();
                this.valueFormat.Dispose();
                this.sliderBgImage.Dispose();
                this.valueBgImage.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Configures the handle as a fixed-size 54-by-37 child whose image is offset by 11 pixels,
        /// and wires the drag and paint handlers.
        /// </summary>
        private void InitializeComponent() {
            this.sliderHandle = new Zentevik.velbeLio.DirectControlUI.SliderHandle();
            this.SuspendLayout();
            // 
            // sliderHandle
            // 
            this.sliderHandle.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.sliderHandle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sliderHandle.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.slider_handle_hl_h;
            this.sliderHandle.Image = Zentevik.velbeLio.DirectControlUI.Properties.Resources.slider_handle_h;
            this.sliderHandle.ImageOffset = new System.Drawing.Point(11, 11);
            this.sliderHandle.Location = new System.Drawing.Point(0, 0);
            this.sliderHandle.MaximumSize = new System.Drawing.Size(54, 43);
            this.sliderHandle.MinimumSize = new System.Drawing.Size(54, 37);
            this.sliderHandle.Mode = Zentevik.velbeLio.DirectControlUI.FocusFader.FaderMode.Mouse;
            this.sliderHandle.Name = "sliderHandle";
            this.sliderHandle.Size = new System.Drawing.Size(54, 37);
            this.sliderHandle.TabIndex = 0;
            this.sliderHandle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sliderHandle_MouseDown);
            this.sliderHandle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.sliderHandle_MouseMove);
            // 
            // TimeSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.sliderHandle);
            this.Name = "TimeSlider";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TimeSlider_Paint);
            this.ResumeLayout(false);
        }
    }

}
