/*
 * A fixed-size colour picker control that combines a hue wheel, a vertical brightness slider and a
 * saturation slider it draws itself, and keeps the current colour as an HSBColour. User edits flow
 * from each part's handler into SetHueValue, SetSaturationValue or SetBrightnessValue, which
 * update the one component and raise Changed. Setting HSB or RGB from code goes through
 * SetHSBColour instead, which pushes the new value out to all three parts. The saturation handle
 * fades a glow image in and out on hover, driven by a timer, and sends info text ids out through
 * SetInfoTextEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Zentevik.velbeLio.DirectControlUI.Properties;

namespace Zentevik.velbeLio.DirectControlUI
{
    public class ColourSelector : UserControl
    {
        #region Constants
        
        /// <summary>
        /// The constructor sets both MinimumSize and MaximumSize to this 203 x 184 size, so the
        /// control cannot be resized.
        /// </summary>
        private const int CONTROL_WIDTH = 203; // px
        private const int CONTROL_HEIGHT = 184; // px
                
        // A label in the top-right corner
        private const int LABEL_X = 60; // px
        private const int LABEL_Y = 4; // px
        private const int LABEL_WIDTH = 143; // px
        private const int LABEL_HEIGHT = 20; // px
        
        // The area occupied by the background of the saturation slider
        private const int SATURATION_SLIDER_AREA_X = 124; // px
        private const int SATURATION_SLIDER_AREA_Y = 62; // px
        private const int SATURATION_SLIDER_AREA_MARGIN = 1; // px

        // The area occupied by the saturation slider's handle
        private const int SATURATION_HANDLE_X = 119;  // px
        /// <summary>
        /// The handle's top edge moves between Y 62 and 115. That span of 54 pixel rows is mapped
        /// onto saturation values 0 to 100.
        /// </summary>
        private const int SATURATION_HANDLE_MIN_POS = 62; // px    Top of the slider
        private const int SATURATION_HANDLE_MAX_POS = 115; // px   Bottom of the slider
        private const int SATURATION_VALUE_MIN = 0; // Saturation value corresponding to the handle's min position         
        private const int SATURATION_VALUE_MAX = 100; // Saturation value corresponding to the handle's max position 
        
        // Offset of focus fader area from the saturation handle
        private const int SATURATION_HANDLE_FOCUS_FADER_OFFSET_X = -9; // px
        /// <summary>
        /// The glow image is drawn 9 px to the left of and 11 px above the handle's top-left
        /// corner, so it spreads around the handle.
        /// </summary>
        private const int SATURATION_HANDLE_FOCUS_FADER_OFFSET_Y = -11; // px
        
        private const int FOCUS_FADER_TIMER_PERIOD = 33; // ms
        /// <summary>
        /// The alpha changes by 0.1 every 33 ms tick, so a full fade in or out takes about ten
        /// ticks, roughly a third of a second.
        /// </summary>
        private const float FOCUS_FADER_TICK_DELTA = 0.1F;
        
        #endregion Constants

        /// <summary>
        /// The current opacity of the handle glow, from 0 (not drawn) to 1. focusFaderTickDelta is
        /// its step per tick and is positive while fading in, negative while fading out.
        /// </summary>
        private float focusFaderAlphaValue;
        private float focusFaderTickDelta;
        
        private Image saturationHandleFocusFaderImage; // Image of the handle decorated with a glow
        private Rectangle saturationHandleArea;
        /// <summary>
        /// True once the pointer has hovered onto the handle with no button pressed. While a button
        /// is held, this flag is not updated, so it also marks an active drag.
        /// </summary>
        private bool cursorInSaturationHandleArea;

        private Image saturationHandleImage;
        private Image saturationSliderImage; // Background image of the saturation slider

        private int saturationSliderValue;
        /// <summary>
        /// The distance from the handle's top edge to the point where it was pressed, recorded on
        /// MouseDown. Dragging subtracts it, so the handle keeps its grip point instead of jumping
        /// its top edge to the cursor.
        /// </summary>
        private int saturationDragOffset;

        private Rectangle saturationSliderArea;
        /// <summary>
        /// The fully saturated, full-brightness colour for the current hue. It is the bottom end of
        /// the slider's white-to-colour gradient.
        /// </summary>
        private Color saturationGradientColour;
        
        private StringFormat labelFormat;
        private Rectangle labelArea;
        private string colourPickerLabelText;
        
        
        private HSBColour hsbValue;

        private IContainer components;
        private ValueSlider brightnessSlider;
        private HueWheel hueWheel;
        private Timer focusFaderTimer;

        // Private methods

        private void SetHSBColour(HSBColour newValue)
        {
            // The equality check skips the refresh and the repaint when the same colour is
            // assigned again. This path passes false to SetSaturationSliderValue, so a colour set
            // from code does not come back through SaturationSliderChanged.
            if (!newValue.Equals(hsbValue))
            {
                hsbValue = newValue;
                hueWheel.Hue = hsbValue.Hue;
                // The gradient end colour depends only on hue, so it is recomputed at saturation
                // and brightness 100.
                saturationGradientColour = ColourConvertor.HSBToColor(hsbValue.Hue, 100, 100);
                SetSaturationSliderValue(hsbValue.Saturation, false);
                brightnessSlider.Value = hsbValue.Brightness;

                Invalidate();
            }
        }

        private void SetRGBColour(RGBColour newValue)
        {
            SetHSBColour(ColourConvertor.RGBToHSBColour(newValue));
        }

        /// <summary>
        /// Called when the wheel reports a new hue. Only the saturation slider area is repainted,
        /// because its gradient is the only thing drawn here that depends on hue.
        /// </summary>
        private void SetHueValue(int newValue)
        {
            hsbValue.Hue = newValue;
            saturationGradientColour = ColourConvertor.HSBToColor(newValue, 100, 100);
            Invalidate(saturationSliderArea);
        
            if(Changed != null)
            {
                Changed(this, hsbValue);
            }
        }

        /// <summary>
        /// Each of these three setters changes one component of hsbValue and then raises Changed
        /// with the whole colour.
        /// </summary>
        private void SetSaturationValue(int newValue)
        {
            hsbValue.Saturation = newValue;
            if(Changed != null)
            {
                Changed(this, hsbValue);
            }
        }

        private void SetBrightnessValue(int newValue)
        {
            hsbValue.Brightness = newValue;
            if(Changed != null)
            {
                Changed(this, hsbValue);
            }
        }

        private TextAssets.ID colourPickerLabelTextId = TextAssets.ID.None;
        private TextAssets.ID saturationInfoText = TextAssets.ID.None;

        #region Public properties and events

        /// <summary>
        /// Changed event handler delegate type.
        /// </summary>
        public delegate void ColourSelectorChangedHandler(object sender, HSBColour newValue);

        /// <summary>
        /// Handler delegate type for saturation slider change events.
        /// </summary>
        private delegate void SaturationSliderChangedHandler(object sender, int newValue);

        /// <summary>
        /// Raised by SetSaturationSliderValue when a drag moves the value. The constructor routes
        /// it to saturationSlider_Changed.
        /// </summary>
        private event SaturationSliderChangedHandler SaturationSliderChanged;

        /// <summary>
        /// Event occurs when the ColourSelector value is changed.
        /// </summary>
        [Description("Occurs when the ColourSelector value is changed.")]
        [Category("ColourSelector")]
        public event ColourSelectorChangedHandler Changed;

        /// <summary>
        /// The HSB value of the control.
        /// </summary>
        [Description("Sets or gets the HSB value.")]
        [Category("ColourSelector")]
        public HSBColour HSB
        {
            get
            {
                return hsbValue;
            }
            set
            {
                SetHSBColour(value);
            }
        }

        /// <summary>
        /// The RGB value of the control.
        /// </summary>
        [Description("Sets or gets the RGB value.")]
        [Category("ColourSelector")]
        public RGBColour RGB
        {
            get
            {
                return ColourConvertor.HSBToRGBColour(hsbValue);
            }
            set
            {
                SetRGBColour(value);
            }
        }

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public ColourSelector()
        {
            InitializeComponent();

            // Designer control settings
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Fully transparent, which the SupportsTransparentBackColor style set above allows.
            BackColor = Color.FromArgb(0x00, 0x00, 0x00, 0x00);
            
            Size newSizei = new Size(CONTROL_WIDTH, CONTROL_HEIGHT);
            MaximumSize = newSizei;
            MinimumSize = newSizei;
            Size = newSizei;

            // Sub controls settings
            labelArea = new Rectangle(LABEL_X, LABEL_Y, LABEL_WIDTH, LABEL_HEIGHT);
            labelFormat = new StringFormat();
            labelFormat.Alignment = StringAlignment.Center;
            labelFormat.LineAlignment = StringAlignment.Center;
            
            saturationSliderImage = Resources.saturation_slider_frame;
            // The slider's area takes its size from the frame image, so the gradient and the hit
            // areas follow the artwork.
            saturationSliderArea = new Rectangle(SATURATION_SLIDER_AREA_X, SATURATION_SLIDER_AREA_Y, saturationSliderImage.Width, saturationSliderImage.Height);
            saturationHandleImage = Resources.slider_handle_saturation;
            // The handle's Y is left at 0 here; SetSaturationHandlePosition sets it below, once
            // the starting saturation is known.
            saturationHandleArea = new Rectangle(SATURATION_HANDLE_X, 0, saturationHandleImage.Width, saturationHandleImage.Height);
            cursorInSaturationHandleArea = false;
            saturationDragOffset = 0;

            SaturationSliderChanged += new SaturationSliderChangedHandler(saturationSlider_Changed);

            // Focus fader animation
            saturationHandleFocusFaderImage = Resources.slider_handle_hl_saturation;

            focusFaderAlphaValue = 0.0F;
            focusFaderTickDelta = FOCUS_FADER_TICK_DELTA;
            focusFaderTimer.Interval = FOCUS_FADER_TIMER_PERIOD;

            // Init values
            hsbValue = new HSBColour(0, 100, 100);

            hueWheel.Hue = hsbValue.Hue;
            saturationGradientColour = ColourConvertor.HSBToColor(hsbValue.Hue, 100, 100);
            // Assigned directly rather than through SetSaturationSliderValue. That avoids
            // invalidation and events during construction, so the handle position has to be
            // computed explicitly next.
            saturationSliderValue = hsbValue.Saturation;
            SetSaturationHandlePosition();
            brightnessSlider.Value = hsbValue.Brightness;
            ColourPickerLabel = TextAssets.ID.id027_SPL_t_Hue;

            HueInfoText = TextAssets.ID.id027_SPL_h_Hue;
            SaturationInfoText = TextAssets.ID.id027_SPL_h_Saturation;
            
            SetInfoTextEvent += MainWindow.SetInfoTextHandler;

            hueWheel.SetInfoTextEvent += MainWindow.SetInfoTextHandler;

            // Mono gives the pointer over the hue wheel's hole to the wheel, not to the saturation
            // slider beneath it, so the wheel's presses and moves are passed on here as well.
            hueWheel.MouseDown += delegate(object sender, MouseEventArgs e) { ColourSelector_MouseDown(this, new MouseEventArgs(e.Button, e.Clicks, e.X + hueWheel.Left, e.Y + hueWheel.Top, e.Delta)); };
            // The offset by hueWheel.Left and Top turns wheel coordinates into this control's
            // coordinates. With the wheel at (67, 27), a wheel point (60, 40) becomes (127, 67),
            // which lies inside the saturation handle's area.
            hueWheel.MouseMove += delegate(object sender, MouseEventArgs e) { ColourSelector_MouseMove(this, new MouseEventArgs(e.Button, e.Clicks, e.X + hueWheel.Left, e.Y + hueWheel.Top, e.Delta)); };
        }

        private void hueWheel_Changed(object sender, int newValue)
        {
            SetHueValue(newValue);
        }

        private void saturationSlider_Changed(object sender, int newValue)
        {
            SetSaturationValue(newValue);
        }

        private void brightnessSlider_Changed(object sender, int newValue)
        {
            SetBrightnessValue(newValue);
        }

        /// <summary>
        /// Paints only the parts whose areas meet the clip rectangle, in back-to-front order:
        /// label, gradient, slider frame, glow, then the handle on top.
        /// </summary>
        private void ColourSelector_Paint(object sender, PaintEventArgs paintEvent)
        {
            Graphics graphics = paintEvent.Graphics;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            // Label
            if (paintEvent.ClipRectangle.IntersectsWith(labelArea))
            {
                using (Brush labelBrush = new SolidBrush(ForeColor))
                {
                    graphics.DrawString(colourPickerLabelText, Font, labelBrush, labelArea, labelFormat);
                }
            }

            // Saturation slider
            if (paintEvent.ClipRectangle.IntersectsWith(saturationSliderArea))
            {
                // A vertical gradient from white at the top to the hue colour at the bottom,
                // matching the larger handle Y that higher saturation values get.
                LinearGradientBrush gradientBrush =
                    new LinearGradientBrush(saturationSliderArea,
                                            Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),                 // from Color.White
                                            saturationGradientColour, LinearGradientMode.Vertical);

                // The fill is inset by one pixel on each side, and the frame image is drawn over
                // it afterwards.
                graphics.FillRectangle(gradientBrush, saturationSliderArea.X + SATURATION_SLIDER_AREA_MARGIN, saturationSliderArea.Y + SATURATION_SLIDER_AREA_MARGIN,
                                       saturationSliderArea.Width - (2 * SATURATION_SLIDER_AREA_MARGIN), saturationSliderArea.Height - (2 * SATURATION_SLIDER_AREA_MARGIN));
                gradientBrush.Dispose();
                
                graphics.DrawImage(saturationSliderImage, saturationSliderArea);
            }

            // Saturation handle's focus fader
            if (focusFaderAlphaValue > 0.0F)
            {
                ImageAttributes imageAttributes = new ImageAttributes();
                ColorMatrix colourMatrix = new ColorMatrix();
                Rectangle areaToRedraw = GetAreaOfSaturationHandleWithGlow();
                
                if (paintEvent.ClipRectangle.IntersectsWith(areaToRedraw))
                {
                    // Matrix33 scales each pixel's alpha, so the glow image is drawn at
                    // focusFaderAlphaValue opacity while its colours stay unchanged.
                    colourMatrix.Matrix33 = focusFaderAlphaValue;
                    imageAttributes.SetColorMatrix(colourMatrix);
                    graphics.DrawImage(saturationHandleFocusFaderImage, areaToRedraw, 
                        0, 0, saturationHandleFocusFaderImage.Width, saturationHandleFocusFaderImage.Height, 
                        GraphicsUnit.Pixel, imageAttributes);
                }
                imageAttributes.Dispose();
            }

            // Saturation handle itself
            if (paintEvent.ClipRectangle.IntersectsWith(saturationHandleArea))
            {
                graphics.DrawImage(saturationHandleImage, saturationHandleArea);
            }
        }

        /// <summary>
        /// Also used as the repaint rectangle whenever the handle moves or the glow fades.
        /// </summary>
        private Rectangle GetAreaOfSaturationHandleWithGlow()
        {
            return new Rectangle(saturationHandleArea.X + SATURATION_HANDLE_FOCUS_FADER_OFFSET_X, 
                saturationHandleArea.Y + SATURATION_HANDLE_FOCUS_FADER_OFFSET_Y,
                saturationHandleFocusFaderImage.Width, saturationHandleFocusFaderImage.Height);
        }

        /// <summary>
        /// Sets the saturation handle position in accordance with saturationSliderValue
        /// </summary>
        private void SetSaturationHandlePosition()
        {
            // Maps the value onto the 54-pixel range with a divisor of 101. For example, value 50
            // gives 54 * 50 / 101 = 26.73, truncated to 26, so Y = 88. Value 100 gives 53.46, so Y
            // = 115.
            float maxPos = SATURATION_HANDLE_MAX_POS - SATURATION_HANDLE_MIN_POS + 1; 
            float unit = SATURATION_VALUE_MAX - SATURATION_VALUE_MIN + 1; 
            float pos = maxPos * saturationSliderValue / unit;
            saturationHandleArea.Y = 
                SATURATION_HANDLE_MIN_POS + (int)pos;
        }

        private void SetSaturationSliderValue(int newValue, bool dispatchEvent)
        {
            // Out-of-range values, such as negative ones from dragging above the slider, are
            // clamped to 0 to 100 before any comparison.
            if (newValue < SATURATION_VALUE_MIN)
			{
				newValue = SATURATION_VALUE_MIN;
			}

			else if (newValue > SATURATION_VALUE_MAX)
            {
				newValue = SATURATION_VALUE_MAX;
            }

            
            if (saturationSliderValue != newValue)
            {
                // The glow area is invalidated at both the old and the new handle position, so the
                // spot the handle left is repainted as well.
                Invalidate(GetAreaOfSaturationHandleWithGlow());
                
                saturationSliderValue = newValue;
                SetSaturationHandlePosition();

                Invalidate(GetAreaOfSaturationHandleWithGlow());

                // Only drags pass true here. The resulting chain, SaturationSliderChanged then
                // SetSaturationValue then Changed, reports user edits only.
                if(dispatchEvent && SaturationSliderChanged != null)
                {
                    SaturationSliderChanged(this, saturationSliderValue);
                }
            }            
        }

        private void focusFaderTimer_Tick(object sender, EventArgs eventArgs)
        {
            focusFaderAlphaValue += focusFaderTickDelta;
            // The alpha is clamped to the end it reached and the timer stops. Entering or leaving
            // restarts the timer in the matching direction from the current alpha, so a fade can
            // reverse midway.
            if (focusFaderAlphaValue >= 1.0F)
            {
                focusFaderAlphaValue = 1.0F;
                focusFaderTimer.Stop();
            }
            else if (focusFaderAlphaValue <= 0.0F)
            {
                focusFaderAlphaValue = 0.0F;
                focusFaderTimer.Stop();
            }
            
            Invalidate(GetAreaOfSaturationHandleWithGlow());
        }

        /// <summary>
        /// Entering and leaving both stop the timer before changing the step direction, so a
        /// running fade reverses from its current opacity.
        /// </summary>
        private void DoSaturationSliderEnterEvent()
        {
            Cursor = Cursors.Hand;

            focusFaderTimer.Stop();
            focusFaderTickDelta = FOCUS_FADER_TICK_DELTA;
            focusFaderTimer.Start();

            cursorInSaturationHandleArea = true;

            SetInfoText(saturationInfoText);
        }

        private void DoSaturationSliderLeaveEvent()
        {
            Cursor = Cursors.Default;
            
            focusFaderTimer.Stop();
            focusFaderTickDelta = -FOCUS_FADER_TICK_DELTA;
            focusFaderTimer.Start();

            cursorInSaturationHandleArea = false;

            SetInfoText(TextAssets.ID.None);
        }

        private void ColourSelector_MouseMove(object sender, MouseEventArgs mouseEvent)
        {
            // Handle hovering
            bool cursorIsInSaturationHandleArea = false;
            // A hit test against the handle rectangle, with the right and bottom edges excluded.
            if (mouseEvent.X >= saturationHandleArea.X && mouseEvent.X < saturationHandleArea.Right &&
                mouseEvent.Y >= saturationHandleArea.Y && mouseEvent.Y < saturationHandleArea.Bottom)
            {
                cursorIsInSaturationHandleArea = true;
            }

            // No buttons pressed
            if (mouseEvent.Button == 0)                     // No buttons pressed (may be slider pointer)
            {
                if (cursorIsInSaturationHandleArea && !this.cursorInSaturationHandleArea)
                {
                    DoSaturationSliderEnterEvent();
                }
                else if (!cursorIsInSaturationHandleArea && this.cursorInSaturationHandleArea)
                {
                    DoSaturationSliderLeaveEvent();
                }
            }
            // Handle dragging
            else if (cursorInSaturationHandleArea) // We're holding the slider pointer in drag mode (with MouseButtons.Left)
            {
                float pos = 0.0F;
                float maxPos = SATURATION_HANDLE_MAX_POS - SATURATION_HANDLE_MIN_POS + 1;
                float unit = SATURATION_VALUE_MAX - SATURATION_VALUE_MIN + 1;
                // Get the current sat. value corresponding to the new position of the slider
                // (will be set via SetSaturationSliderValue() at the end) 
                pos = mouseEvent.Y - saturationDragOffset  - SATURATION_HANDLE_MIN_POS;

                float sliderValue = (unit * pos) / maxPos;

                // A negative result truncates toward zero or stays negative, and
                // SetSaturationSliderValue clamps it to 0 either way.
                SetSaturationSliderValue((int)sliderValue, true);
            }
        }

        private void ColourSelector_MouseDown(object sender, MouseEventArgs mouseEvent)
        {
            if (mouseEvent.X >= saturationHandleArea.X && mouseEvent.X < saturationHandleArea.Right &&
                mouseEvent.Y >= saturationHandleArea.Y && mouseEvent.Y < saturationHandleArea.Bottom)
            {
                // Only a press inside the handle updates the offset; a press elsewhere leaves the
                // previous offset in place.
                saturationDragOffset = mouseEvent.Y - saturationHandleArea.Y;
            }
        }

        /// <summary>
        /// Leaving the control while on or dragging the handle ends the hover state. That fades out
        /// the glow and clears the flag, which also stops any drag.
        /// </summary>
        private void ColourSelector_MouseLeave(object sender, EventArgs mouseEvent)
        {
            if (cursorInSaturationHandleArea)
            {
                
                DoSaturationSliderLeaveEvent();
            }
        }

        #region Public properties

        /// <summary>
        /// Sets or gets the slider label. The text is referred to as a TextAssets.ID.
        /// </summary>
        [Description("Sets or gets the slider label. The text is referred to as a TextAssets.ID.")]
        [Category("ColourSelector")]
        public TextAssets.ID SliderLabel
        {
            get
            {
                return brightnessSlider.Label;
            }
            set
            {
                brightnessSlider.Label = value;
            }
        }

        /// <summary>
        /// Sets or gets the colour wheel label. The text is referred to as a TextAssets.ID.
        /// </summary>
        [Description("Sets or gets the colour wheel label. The text is referred to as a TextAssets.ID.")]
        [Category("ColourSelector")]
        public TextAssets.ID ColourPickerLabel
        {
            get
            {
                return colourPickerLabelTextId;
            }
            set
            {
                // The text is looked up once here and cached for painting, and only the label area
                // is repainted.
                colourPickerLabelTextId = value;
                colourPickerLabelText = TextAssets.GetString(value);
                Invalidate(labelArea);
            }
        }

        /// <summary>
        /// The ID of the InfoText for the brightness slider.
        /// </summary>
        [Description("The ID of the InfoText for the brightness slider.")]
        [Category("ColourSelector")]
        public TextAssets.ID SliderInfoText
        {
            get
            {
                return brightnessSlider.InfoText;
            }
            set
            {
                brightnessSlider.InfoText = value;
            }
        }

        /// <summary>
        /// The ID of the InfoText for the hue part of the colour picker.
        /// </summary>
        [Description("The ID of the InfoText for the hue part of the colour picker.")]
        [Category("ColourSelector")]
        public TextAssets.ID HueInfoText
        {
            get
            {
                return hueWheel.HueInfoText;
            }
            set
            {
                hueWheel.HueInfoText = value;
            }
        }

        /// <summary>
        /// The ID of the InfoText for the saturation part of the colour picker.
        /// </summary>
        [Description("The ID of the InfoText for the saturation part of the colour picker.")]
        [Category("ColourSelector")]
        public TextAssets.ID SaturationInfoText
        {
            get
            {
                return saturationInfoText;
            }
            set
            {
                // Only stored. DoSaturationSliderEnterEvent sends it when the pointer hovers onto
                // the handle.
                saturationInfoText = value;
            }
        }

        /// <summary>
        /// Raises SetInfoTextEvent if it has subscribers. The constructor subscribes
        /// MainWindow.SetInfoTextHandler, and TextAssets.ID.None is sent when the pointer leaves.
        /// </summary>
        protected void SetInfoText(TextAssets.ID textId)
        {
            if(SetInfoTextEvent != null)
            {
                SetInfoTextEvent(this, textId);
            }
        }

        /// <summary>
        /// Occurs when this widget's saturation part wishes to set the Info Text.
        /// </summary>
        [Description("Occurs when this widget's saturation part wishes to set the Info Text.")]
		[Category("ColourSelector")]
        public event SetInfoTextEventHandler SetInfoTextEvent;

        private void hueWheel_MouseEnter(object sender, System.EventArgs e)
        {
            SetInfoText(HueInfoText);
        }

        private void hueWheel_MouseLeave(object sender, System.EventArgs e)
        {
            SetInfoText(TextAssets.ID.None);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The components container holds the fade timer, so disposing it releases the
                // timer too.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Places the brightness slider in the left 67 px and the 136 x 136 hue wheel at (67, 27).
        /// The wheel's bounds cover the saturation slider at (124, 62), which is why the wheel's
        /// mouse events are forwarded in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.focusFaderTimer = new System.Windows.Forms.Timer(this.components);
            this.hueWheel = new HueWheel();
            this.brightnessSlider = new ValueSlider();
            this.SuspendLayout();
            // 
            // focusFaderTimer
            // 
            this.focusFaderTimer.Tick += new System.EventHandler(this.focusFaderTimer_Tick);
            // 
            // hueWheel
            // 
            this.hueWheel.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.hueWheel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hueWheel.Hue = 0;
            this.hueWheel.HueInfoText = TextAssets.ID.None;
            this.hueWheel.Location = new System.Drawing.Point(67, 27);
            this.hueWheel.MaximumSize = new System.Drawing.Size(136, 136);
            this.hueWheel.MinimumSize = new System.Drawing.Size(136, 136);
            this.hueWheel.Name = "hueWheel";
            this.hueWheel.Size = new System.Drawing.Size(136, 136);
            this.hueWheel.TabIndex = 1;
            this.hueWheel.MouseLeave += new System.EventHandler(this.hueWheel_MouseLeave);
            this.hueWheel.MouseEnter += new System.EventHandler(this.hueWheel_MouseEnter);
            this.hueWheel.Changed += new HueWheel.HueWheelChangedHandler(this.hueWheel_Changed);
            // 
            // brightnessSlider
            // 
            this.brightnessSlider.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.brightnessSlider.BackgroundType = ValueSlider.SliderBackgroundType.Dark;
            this.brightnessSlider.InfoText = TextAssets.ID.id026_SPL_h_Brightness;
            this.brightnessSlider.Label = TextAssets.ID.id026_SPL_t_Brightness;
            this.brightnessSlider.Location = new System.Drawing.Point(0, 0);
            this.brightnessSlider.Maximum = 100;
            this.brightnessSlider.MaximumSize = new System.Drawing.Size(67, 178);
            this.brightnessSlider.Minimum = 0;
            this.brightnessSlider.MinimumSize = new System.Drawing.Size(67, 178);
            this.brightnessSlider.Name = "brightnessSlider";
            this.brightnessSlider.Orientation = ValueSlider.SliderOrientation.Vertical;
            this.brightnessSlider.Size = new System.Drawing.Size(67, 178);
            this.brightnessSlider.TabIndex = 0;
            this.brightnessSlider.Value = 0;
            this.brightnessSlider.Changed += new ValueSlider.ValueSliderChangedHandler(this.brightnessSlider_Changed);
            // 
            // ColourSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.hueWheel);
            this.Controls.Add(this.brightnessSlider);
            this.Name = "ColourSelector";
            this.Size = new System.Drawing.Size(203, 184);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColourSelector_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColourSelector_MouseMove);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColourSelector_Paint);
            this.MouseLeave += new System.EventHandler(this.ColourSelector_MouseLeave);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
