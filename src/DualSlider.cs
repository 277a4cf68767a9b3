using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Zentevik.velbeLio.DirectControlUI.Properties;

namespace Zentevik.velbeLio.DirectControlUI
{
/// <summary>
/// This class implements the behaviour of the DualSlider UI element as described in SDS2 section 16.2.1.
/// </summary>

/// <state name="MouseEnter">
/// <summary>
///  In this state, the DualSlider class defines behaviour to perform one of these actions, depending on 
///  whether the Mouse is over the start handle or the stop handle:
///     
///     * If the Mouse is over the start handle, show the Hand Cursor. Fade in the V1 handle highlight. Call 
///       <code>SetInfoTextEvent</code> with the text id representing the start handle.
///       
///     * If the Mouse is over the stop handle, show the Hand Cursor. Fade in the V2 handle highlight. Call 
///       <code>SetInfoTextEvent</code> with the text id representing the stop handle.      
///     
/// This is as described in SDS2 section 16.2.2.1.
/// </summary>
/// </state>


public class DualSlider : Control
{

// The width of the label, on the left-hand side of this widget.
private const int LABEL_WIDTH = 95;

// The height of the label, on the left-hand side of this widget.
private const int LABEL_HEIGHT = 43;

// The amount of space, in pixels, between the label and the slider.
private const int LABEL_TO_SLIDER_SPACER = 1;

// The overall height of this widget.
private const int CONTROL_HEIGHT = 43;

// The amount of space, in pixel, on the right-hand side of the slider background.
private const int SLIDER_TO_CONTROL_END_SPACER = 10;

// The distance, in pixels, between the left-hand edge of the overall control, to the left-hand
// edge of the fader control used to animate the slider handle.
private const int FADER_OFFSET_X = 4;

// The distance, in pixels, between the top edge of the overall control, to the top edge of the 
// fader control used to animate the slider handle.
private const int FADER_OFFSET_Y = 4;

// The distance, in pixels, between the left-hand edge of the overall control, to the left-hand
// edge of the slider background.
private const int SLIDER_BG_X = 96;

// The distance, in pixels, between the top edge of the overall control, to the top edge of the 
// slider background.
private const int SLIDER_BG_Y = 13;

// The distance, in pixels, between the left-hand edge of the overall control, to the left-hand
// edge of the inserted image that needs to be trimmed to look right.
private const int INSERT_TRIM_X = 4;

// The distance, in pixels, between the top edge of the overall control, to the top edge of the 
// V1 handle.
private const int HANDLE_V1_Y = 4;

// The distance, in pixels, between the top edge of the overall control, to the top edge of the 
// V2 handle.
private const int HANDLE_V2_Y = 23;

// The horizontal offset, in pixels, between the label area, and the start of the slider.
private const int LABEL_TO_HANDLE_SPACER = -2;

// The horizontal distance, in pixels, between the left-hand edge of the overall control, to the farthest
// left position reachable by the slider handle.
private const int HANDLE_MIN_X = 93;

// The horizontal distance, in pixels, between the farthest left position reachable by the slider 
// handle, to the farthest right position reachable by the slider hanlde.
private const int HANDLE_RANGE = 292;

// The horizontal distance, in pixels, between the left-hand edge of the overall control, to the farthest
// right position reachable by the slider handle.
private const int HANDLE_MAX_X = 385;

// The maximum adjustable value of a Brightness slider.
private const float BRIGHTNESS_MAX = 100.0f;

// The maximum adjustable value of a Colour slider.
private const float COLOUR_MAX = 360.0f;

// The period, in milliseconds, between each tick of the fade animation timer.
private const int FADE_TIMER_PERIOD = 33; // ms

// The amount that the handle fader should change in alpha value each time the fade animation timer
// ticks.
private const float FADE_ALPHA_TICK = 0.1f;

// The approximate alpha value of the colour insert background.
private const float INSERT_BG_ALPHA = 0.25f;


/// <property name="Direction" isLocal="true">
/// <summary>
///  The Direction property stores a value indicating the current direction of the Colour Slider. 
///  For an explanation of the purpose of the Colour Slider Direction, see SDS2 section 16.2.2.3.
/// </summary>
/// </property>
[Description("Sets or gets the slider direction mode.")]
[Category("DualSlider")]
public DirectionMode Direction
{
	get 
	{
		return direction;
	}

	set
	{
		if ( direction != value )
		{
			// For a Brightness slider, ConfigureDirection replaces this value the next time a
			// handle moves.
			direction = value;
			ConfigureInsertAreas();
			Invalidate();
		}
	}
}

/// <remarks>
/// An enumeration defining the possible slider directions.
/// </remarks>
public enum DirectionMode
{
	Increasing,
	Decreasing
};

DirectionMode direction;


/// <property name="Type" isLocal="true">
/// <summary>
///  The Type property stores a value indicating the current mode of the DualSlider widget, either
///  <code>Brightness</code>, or <code>Colour</code>, and affects almost every aspect of this widget,
///  from the way the slider handles are drawn, to the mathematics that govern adjustments.
///  
///  This property, once set, should never be changed for the lifetime of the DualSlider instance.
/// </summary>
/// </property>
[Description("Sets or gets the slider type.")]
[Category("DualSlider")]
public DualSliderType Type
{
	get
	{
		return type;
	}

	set
	{
		this.type = value;

		if ( DualSliderType.Brightness == type )
		{
			this.labelText = TextAssets.GetString(TextAssets.ID.id047_SA_t_Slider);
			this.V1InfoTextID = TextAssets.ID.id047_SA_h_SliderTop;
			this.V2InfoTextID = TextAssets.ID.id047_SA_h_SliderBottom;
		}
		else
		{
			this.labelText = TextAssets.GetString(TextAssets.ID.id048_SA_t_Slider);
			this.V1InfoTextID = TextAssets.ID.id048_SA_h_SliderTop;
			this.V2InfoTextID = TextAssets.ID.id048_SA_h_SliderBottom;
		}

		// Moves the handles to the two ends and forces Increasing. Each handle setter redraws only
		// if its X actually changes, so the insert is laid out again for the forced direction.
		SetV1HandlePosition(HANDLE_MIN_X);
		SetV2HandlePosition(HANDLE_MAX_X);
		direction = DirectionMode.Increasing;
		ConfigureInsertAreas();

		Invalidate();
	}
}

/// <remarks>
/// An enumeration defining the possible widget types.
/// </remarks>
public enum DualSliderType
{
	Brightness,
	Colour
};

DualSliderType type;


/// <property name="BrightnessStart" isLocal="true">
/// <summary>
///  The BrightnessStart property stores the current value of the start of the brightness slider.
///  The value must be in the range 0 to 100.
/// </summary>
/// </property>
[Description("Sets or gets the brightness start value.")]
[Category("DualSlider")]
public int BrightnessStart
{
	get
	{
		// Values are not stored; they are always derived from the handle X, so they are read back
		// in whatever units the getter asks for.
		return ConvertHandlePositionToValue(handleV1Area.X, BRIGHTNESS_MAX);
	}

	set
	{
		// The value passes through two clamps, one in the conversion and one in
		// SetV1HandlePosition.
		SetV1HandlePosition(ConvertValueToHandlePosition(value, BRIGHTNESS_MAX));
	}
}


/// <property name="BrightnessStop" isLocal="true">
/// <summary>
///  The BrightnessStop property stores the current value of the stop of the brightness slider.
///  The value must be in the range 0 to 100.
/// </summary>
/// </property>
[Description("Sets or gets the brightness stop value.")]
[Category("DualSlider")]
public int BrightnessStop
{
	get
	{
		return ConvertHandlePositionToValue(handleV2Area.X, BRIGHTNESS_MAX);
	}

	set
	{
		SetV2HandlePosition(ConvertValueToHandlePosition(value, BRIGHTNESS_MAX));
	}
}


/// <property name="ColourStart" isLocal="true">
/// <summary>
///  The ColourStart property stores the current value of the start of the colour slider.
///  The value must be in the range 0 to 360.
/// </summary>
/// </property>
[Description("Sets or gets the colour start value.")]
[Category("DualSlider")]
public int ColourStart
{
	get
	{
		return ConvertHandlePositionToValue(handleV1Area.X, COLOUR_MAX);
	}

	set
	{
		SetV1HandlePosition(ConvertValueToHandlePosition(value, COLOUR_MAX));
	}
}


/// <property name="ColourStop" isLocal="true">
/// <summary>
///  The ColourStop property stores the current value of the stop of the colour slider.
///  The value must be in the range 0 to 360.
/// </summary>
/// </property>
[Description("Sets or gets the colour stop value.")]
[Category("DualSlider")]
public int ColourStop
{
	get
	{
		return ConvertHandlePositionToValue(handleV2Area.X, COLOUR_MAX);
	}

	set
	{
		SetV2HandlePosition(ConvertValueToHandlePosition(value, COLOUR_MAX));
	}
}


/// <property name="V1InfoTextID" isLocal="true">
/// <summary>
///  The V1InfoTextID property defines the ID of the text to set to the main window's InfoText label 
///  when the mouse enters the V1 handle's area.
/// </summary>
/// </property>
TextAssets.ID v1InfoTextID = TextAssets.ID.None;
[Description("The ID of the InfoText for the top slider handle.")]
[Category("DualSlider")]
public TextAssets.ID V1InfoTextID
{
	get
	{
		return v1InfoTextID;
	}

	set
	{
		v1InfoTextID = value;
	}
}


/// <property name="V2InfoTextID" isLocal="true">
/// <summary>
///  The V2InfoTextID property defines the ID of the text to set to the main window's InfoText label 
///  when the mouse enters the V2 handle's area.
/// </summary>
/// </property>
TextAssets.ID v2InfoTextID = TextAssets.ID.None;
[Description("The ID of the InfoText for the bottom slider handle.")]
[Category("DualSlider")]
public TextAssets.ID V2InfoTextID
{
	get
	{
		return v2InfoTextID;
	}

	set
	{
		v2InfoTextID = value;
	}
}


/// <constructor>
/// <summary>
///  Constructs an instance of this class, and sets its defaults.
/// </summary>
/// </constructor>
public DualSlider()
{
	// Must run first, because it creates fadeAnimationTimer, whose Interval is set below.
	InitializeComponent();

	// Force the rendering of the control to happen off-screen, then to be copied onscreen.
	// Without this, flicker is obvious.
	this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor |
		ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);		// enable double buffering

	// Transparent
	this.BackColor = Color.FromArgb(0, 0, 0, 0);

	// Default type
	this.type = DualSliderType.Brightness;

	// Configure for brightness slider
	this.brightnessInsertImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_brightness_insert;	// for Brightness sliders
	this.colourInsertImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_colour_insert;			// for Colour sliders
	// The colour insert is drawn into these same rectangles, which are sized from the brightness
	// insert image.
	this.insertArea = new Rectangle(
		SLIDER_BG_X, SLIDER_BG_Y, brightnessInsertImage.Width, brightnessInsertImage.Height);
	this.insertSrcAreaA = new Rectangle(0, 0, 0, brightnessInsertImage.Height);
	this.insertDstAreaA = new Rectangle(0, SLIDER_BG_Y, 0, brightnessInsertImage.Height);
	this.insertSrcAreaB = new Rectangle(0, 0, 0, brightnessInsertImage.Height);
	this.insertDstAreaB = new Rectangle(0, SLIDER_BG_Y, 0, brightnessInsertImage.Height);

	// With the identity matrix, Matrix33 scales the source alpha. The full insert is therefore
	// painted at a quarter of its own alpha.
	this.insertImgAttr = new ImageAttributes();
	this.insertCMatrix = new ColorMatrix();			// This matrix will be set to Identity on construction
	this.insertCMatrix.Matrix33 = INSERT_BG_ALPHA;	// Adjust the alpha byte (or else we will get an opaque image)
	insertImgAttr.SetColorMatrix(insertCMatrix);

	// Setup label area
	this.labelArea = new Rectangle(0, 0, LABEL_WIDTH, LABEL_HEIGHT);
	this.labelFormat = new StringFormat();
	this.labelFormat.Alignment = StringAlignment.Far;
	this.labelFormat.LineAlignment = StringAlignment.Center;

	// Setup slider background area
	this.sliderBgImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.slider_bg_dual;
	this.sliderBgArea = new Rectangle(
		SLIDER_BG_X, SLIDER_BG_Y, sliderBgImage.Width, sliderBgImage.Height);

	// Slider handle images
	this.topHandleLeftImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_top_to_left;
	this.topHandleRightImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_top_to_right;
	this.bottomHandleLeftImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_bottom_from_left;
	this.bottomHandleRightImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_bottom_from_right;

	// Slider handle areas (initial)
	this.handleV1Area = new Rectangle(HANDLE_MIN_X, HANDLE_V1_Y, topHandleLeftImage.Width, topHandleLeftImage.Height);
	// Both handle rectangles take their size from the top-left handle image.
	this.handleV2Area = new Rectangle(HANDLE_MAX_X, HANDLE_V2_Y, topHandleLeftImage.Width, topHandleLeftImage.Height);

	// Slider handle fader controls
	this.topHandleFaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_top_hl;
	this.bottomHandleFaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dual_slider_bottom_hl;
	// Only the size is fixed here. X and Y are set at paint time from whichever handle is being
	// drawn.
	this.handleFaderArea = new Rectangle(0, 0, topHandleFaderImage.Width, topHandleFaderImage.Height);

	this.fadeImgAttr = new ImageAttributes();		// To configure the handle faders
	this.fadeCMatrix = new ColorMatrix();			// To configure the handle faders

	// Initialise fader states
	fadeStateV1 = FadeState.FadeIdle;
	fadeStateV2 = FadeState.FadeIdle;
	fadeAlphaV1 = 0.0f;
	fadeAlphaV2 = 0.0f;
	fadeAnimationTimer.Interval = FADE_TIMER_PERIOD;

	// Set the size of this control
	Size size = new Size(sliderBgArea.X + sliderBgArea.Width + SLIDER_TO_CONTROL_END_SPACER, CONTROL_HEIGHT);
    // Setting the minimum and maximum to the same size stops layout or the designer from resizing
    // the control. The width is the slider background's right edge plus
    // SLIDER_TO_CONTROL_END_SPACER.
    MinimumSize = size;
    MaximumSize = size;
	this.Size = size;	// Though this seems retarded, it does more than just set the client area's size.

	// Configure Mouse behaviour, InfoText behaviour
	this.handleDragOffset = 0;
	// These hover flags drive the enter and leave detection, dragging, double-click and Leave. All
	// of them start false until the first mouse move.
	this.cursorInV1HandleArea = false;
	this.cursorInV2HandleArea = false;

	// Configure the areas for inserted image
	ConfigureInsertAreas();

	// New instances of this control shall be given the default InfoText handler
	SetInfoTextEvent += new SetInfoTextEventHandler(MainWindow.SetInfoTextHandler);
}

/// <summary>
/// Only meaningful between a MouseDown on a handle and the following drag moves. Pressing outside
/// both handles leaves the previous value in place.
/// </summary>
int handleDragOffset;
bool cursorInV1HandleArea;
bool cursorInV2HandleArea;

// These areas are for the synthesized insert image
private Rectangle insertArea;
private Rectangle insertSrcAreaA;
private Rectangle insertDstAreaA;
private Rectangle insertSrcAreaB;
private Rectangle insertDstAreaB;

// These areas are for the two inserted-images
private Rectangle labelArea;
private Rectangle sliderBgArea;
private Rectangle handleV1Area;
private Rectangle handleV2Area;
private Rectangle handleFaderArea;

// Labels
String labelText;
StringFormat labelFormat;

// Images
Image sliderBgImage;
Image topHandleRightImage;
Image topHandleLeftImage;
Image bottomHandleRightImage;
Image bottomHandleLeftImage;
Image topHandleFaderImage;
Image bottomHandleFaderImage;
Image brightnessInsertImage;
Image colourInsertImage;

// Related to fading
ImageAttributes fadeImgAttr;		// To configure the handle faders
ColorMatrix fadeCMatrix;			// To configure the handle faders
ImageAttributes insertImgAttr;		// To configure the insert image background
ColorMatrix insertCMatrix;			// To configure the insert image background
float fadeAlphaV1;
float fadeAlphaV2;
FadeState fadeStateV1;
FadeState fadeStateV2;

enum FadeState { FadeIn, FadeOut, FadeIdle };

// Designer components
private System.ComponentModel.IContainer components = null;
private System.Windows.Forms.Timer fadeAnimationTimer;


/// <summary>
///  Releases the resources used by this control.
/// </summary>
protected override void Dispose(bool disposing)
{
	if (disposing && (components != null))
	{
		components.Dispose();
	}
	base.Dispose(disposing);
}


/// <summary>
///  Creates the fade animation timer and wires up the event handlers of this control.
/// </summary>
private void InitializeComponent()
{
	this.components = new System.ComponentModel.Container();
	this.fadeAnimationTimer = new System.Windows.Forms.Timer(this.components);
	this.SuspendLayout();
	// 
	// fadeAnimationTimer
	// 
	this.fadeAnimationTimer.Tick += new System.EventHandler(this.fadeAnimationTimer_Tick);
	// 
	// DualSlider
	// 
	this.MouseLeave += new System.EventHandler(this.DualSlider_Leave);
	this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DualSlider_MouseDown);
	this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DualSlider_MouseMove);
	this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DualSlider_MouseDoubleClick);
	this.Leave += new System.EventHandler(this.DualSlider_Leave);
	this.Paint += new System.Windows.Forms.PaintEventHandler(this.DualSlider_Paint);
	this.ResumeLayout(false);
}


/// <method name="ConfigureInsertAreas" isLocal="true">
/// <summary>
///  The ConfigureInsertAreas method sets all of the fields responsible for controlling the placement
///  and cropping of the images used to synthesize what appears to be a dynamic slider insert.
/// </summary>
/// </method>
private void ConfigureInsertAreas()
{
// Must run after any change to either handle X or to direction, because the source and destination
// rectangles here are what Paint draws. The B rectangles are only updated in the wrap branch, so
// they keep stale values while the single-rectangle branch applies.
int maxX = Math.Max(handleV1Area.X, handleV2Area.X);
int minX = Math.Min(handleV1Area.X, handleV2Area.X);

	// If Brightness, or Increasing-mode Colour, draw one rectangle that runs between the start and the stop.
	if (((	DirectionMode.Increasing == direction ) 
			&& (handleV1Area.X <= handleV2Area.X)) 
	|| ((	DirectionMode.Decreasing == direction )
			&& (handleV1Area.X > handleV2Area.X)))
	{
		// Source and destination share the same offset, so each bright piece lands exactly over
		// the faded full insert that is drawn at insertArea. For example, V1 = 93 and V2 = 385
		// give source X = 4, width 293, and destination X = 100.
		insertSrcAreaA.X = minX - HANDLE_MIN_X + INSERT_TRIM_X;
		insertSrcAreaA.Width = (maxX - minX) + 1;

		insertDstAreaA.X = SLIDER_BG_X + insertSrcAreaA.X;
		insertDstAreaA.Width = insertSrcAreaA.Width;
	}
	// If Decreasing-mode Colour, draw two rectangles, one from the start to max, and the other from min to the stop.
	else
	{
		// Wrap case. Piece A runs from the image's left edge up to the lower handle, and piece B
		// runs from the higher handle to HANDLE_MAX_X + INSERT_TRIM_X. For example, with minX =
		// 150 and maxX = 300, A covers source 0 to 61 (width 62) and B covers source 211 to 299
		// (width 89).
		insertSrcAreaA.X = 0;
		insertSrcAreaA.Width = (minX - HANDLE_MIN_X + INSERT_TRIM_X) + 1;

		insertDstAreaA.X = SLIDER_BG_X + insertSrcAreaA.X;
		insertDstAreaA.Width = insertSrcAreaA.Width;

		insertSrcAreaB.X = maxX - HANDLE_MIN_X + INSERT_TRIM_X;
		insertSrcAreaB.Width = (HANDLE_MAX_X + INSERT_TRIM_X) - maxX;

		insertDstAreaB.X = SLIDER_BG_X + insertSrcAreaB.X;
		insertDstAreaB.Width = insertSrcAreaB.Width;
	}
}


/// <method name="DualSlider_Paint" isLocal="true">
/// <termination/>
/// <summary>
///  The DualSlider_Paint event handler method overrides the behaviour of the action performed whenever the
///  system Paint event is raised for the DualSlider instance. This method performs custom drawing based on
///  the current state of parameters of this instance.
/// </summary>
/// </method>
private void DualSlider_Paint(object sender, PaintEventArgs paintEvent)
{
Graphics text2DrawingCtx = paintEvent.Graphics;
Brush textBrush = new SolidBrush(this.ForeColor);

	// Draw the label, and the slider background image
	text2DrawingCtx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
	text2DrawingCtx.DrawString(labelText, Font, textBrush, labelArea, labelFormat);
	textBrush.Dispose();
	text2DrawingCtx.DrawImage(sliderBgImage, sliderBgArea);

	// Draw the insert image by combining two parts to create the dynamic appearance
	if (DualSliderType.Brightness == type)
	{
		// Draws the whole insert at INSERT_BG_ALPHA through insertImgAttr first. The opaque
		// piece(s) for the selected range are then drawn on top at the same offsets.
		text2DrawingCtx.DrawImage(brightnessInsertImage, insertArea, 0, 0, brightnessInsertImage.Width, brightnessInsertImage.Height,
			GraphicsUnit.Pixel, insertImgAttr);
		text2DrawingCtx.DrawImage(brightnessInsertImage, insertDstAreaA, insertSrcAreaA, GraphicsUnit.Pixel);
	}
	else
	{
		text2DrawingCtx.DrawImage(colourInsertImage, insertArea, 0, 0, colourInsertImage.Width, colourInsertImage.Height,
			GraphicsUnit.Pixel, insertImgAttr);
		text2DrawingCtx.DrawImage(colourInsertImage, insertDstAreaA, insertSrcAreaA, GraphicsUnit.Pixel);

		// This must remain the exact negation of the single-rectangle test in
		// ConfigureInsertAreas. Otherwise stale B rectangles would be drawn, or a needed B piece
		// would be missed.
		if (((	DirectionMode.Increasing == direction )
				&& (handleV1Area.X > handleV2Area.X))
		|| ((	DirectionMode.Decreasing == direction )
				&& (handleV1Area.X <= handleV2Area.X)))
		{
			text2DrawingCtx.DrawImage(colourInsertImage, insertDstAreaB, insertSrcAreaB, GraphicsUnit.Pixel);
		}
	}

	// Draw the V1 fader
	if (fadeAlphaV1 > 0.0f)
	{
		// One rectangle and one ColorMatrix serve both faders. Position and alpha are therefore
		// rewritten right before each draw. The fader is drawn before the handles so that the
		// handle sits on top of its glow.
		handleFaderArea.X = handleV1Area.X - FADER_OFFSET_X;
		handleFaderArea.Y = handleV1Area.Y - FADER_OFFSET_Y;
		fadeCMatrix.Matrix33 = fadeAlphaV1;
		fadeImgAttr.SetColorMatrix(fadeCMatrix);
		text2DrawingCtx.DrawImage(topHandleFaderImage, handleFaderArea, 0, 0,
			topHandleFaderImage.Width, topHandleFaderImage.Height, GraphicsUnit.Pixel, fadeImgAttr);
	}

	// Draw the V2 fader
	handleFaderArea.X = handleV2Area.X - FADER_OFFSET_X;
	handleFaderArea.Y = handleV2Area.Y - FADER_OFFSET_Y;
	if (fadeAlphaV2 > 0.0f)
	{
		handleFaderArea.X = handleV2Area.X - FADER_OFFSET_X;
		handleFaderArea.Y = handleV2Area.Y - FADER_OFFSET_Y;
		fadeCMatrix.Matrix33 = fadeAlphaV2;
		fadeImgAttr.SetColorMatrix(fadeCMatrix);
		text2DrawingCtx.DrawImage(bottomHandleFaderImage, handleFaderArea, 0, 0,
			bottomHandleFaderImage.Width, bottomHandleFaderImage.Height, GraphicsUnit.Pixel, fadeImgAttr);
	}

	// Draw the V1 & V2 handles, taking into account both the type of slider and the current direction
	if (DirectionMode.Increasing == direction)
	{
		// The choice of handle images depends only on direction, not on type.
		text2DrawingCtx.DrawImage(topHandleRightImage, handleV1Area);
		text2DrawingCtx.DrawImage(bottomHandleLeftImage, handleV2Area);
	}
	else
	{
		text2DrawingCtx.DrawImage(topHandleLeftImage, handleV1Area);
		text2DrawingCtx.DrawImage(bottomHandleRightImage, handleV2Area);
	}
}


/// <method name="fadeAnimationTimer_Tick" isLocal="true">
/// <summary>
///  The fadeAnimationTimer_Tick event handler controls the execution of fading up, and fading down
///  the images that are rendered underneath the slider handles, depending on whether the Mouse is
///  hovering over either slider handle.
/// </summary>
/// </method>
private void fadeAnimationTimer_Tick(object sender, System.EventArgs eventArgs)
{
	// Tick the v1 fader animation
	if (fadeStateV1 == FadeState.FadeIn)
	{
		// From 0, ten ticks of 0.1 reach full alpha, which is about 330 ms at a 33 ms period. The
		// >= test and the clamp to 1.0 cover float sums that land just off 1.0.
		fadeAlphaV1 += FADE_ALPHA_TICK;
		if (fadeAlphaV1 >= 1.0f)
		{
			fadeAlphaV1 = 1.0f;
			fadeStateV1 = FadeState.FadeIdle;
		}
	}
	else if (fadeStateV1 == FadeState.FadeOut)
	{
		fadeAlphaV1 -= FADE_ALPHA_TICK;
		if (fadeAlphaV1 <= 0.0f)
		{
			fadeAlphaV1 = 0.0f;
			fadeStateV1 = FadeState.FadeIdle;
		}
	}

	// Tick the v2 fader animation
	if (fadeStateV2 == FadeState.FadeIn)
	{
		fadeAlphaV2 += FADE_ALPHA_TICK;
		if (fadeAlphaV2 >= 1.0f)
		{
			fadeAlphaV2 = 1.0f;
			fadeStateV2 = FadeState.FadeIdle;
		}
	}
	else if (fadeStateV2 == FadeState.FadeOut)
	{
		fadeAlphaV2 -= FADE_ALPHA_TICK;
		if (fadeAlphaV2 <= 0.0f)
		{
			fadeAlphaV2 = 0.0f;
			fadeStateV2 = FadeState.FadeIdle;
		}
	}

	// If both faders are idle, stop the timer
	if (fadeStateV1 == FadeState.FadeIdle && fadeStateV2 == FadeState.FadeIdle)
	{
		// The timer keeps running while either fader is still moving. The redraw below still runs
		// after the stop, so the final alpha gets painted.
		fadeAnimationTimer.Stop();
	}

	// Post a redraw request to process whatever fade changes have been made
	this.Invalidate();
}


/// <method name="DoV1HandleEnterEvent" isLocal="true">
/// <summary>
///  The DoV1HandleEnterEvent method is called when the Mouse enters the V1 handle of a Dual Slider.
///  This method performs the behaviours specified in the state entitled MouseEnter.
/// </summary>
/// </method>
private void DoV1HandleEnterEvent()
{
	this.Cursor = Cursors.Hand;
	fadeStateV1 = FadeState.FadeIn;
	// A single timer drives both faders. The tick handler advances whichever fader is not idle.
	if (!fadeAnimationTimer.Enabled)
		fadeAnimationTimer.Start();
	cursorInV1HandleArea = true;
	SetInfoText(V1InfoTextID);
}


/// <method name="DoV1HandleLeaveEvent" isLocal="true">
/// <summary>
///  The DoV1HandleLeaveEvent method is called when the Mouse leaves the V1 handle of a Dual Slider.
///  This method reverses the behaviours described in the state entitled MouseEnter.
/// </summary>
/// </method>
private void DoV1HandleLeaveEvent()
{
	this.Cursor = Cursors.Default;
	fadeStateV1 = FadeState.FadeOut;
	if (!fadeAnimationTimer.Enabled)
		fadeAnimationTimer.Start();
	cursorInV1HandleArea = false;
	// Clears the info text. When the cursor moves straight onto the other handle, the enter event
	// fired afterwards sets it again.
	SetInfoText(TextAssets.ID.None);
}


/// <method name="DoV2HandleEnterEvent" isLocal="true">
/// <summary>
///  The DoV2HandleEnterEvent method is called when the Mouse enters the V2 handle of a Dual Slider.
///  This method performs the behaviours specified in the state entitled MouseEnter.
/// </summary>
/// </method>
private void DoV2HandleEnterEvent()
{
	this.Cursor = Cursors.Hand;
	fadeStateV2 = FadeState.FadeIn;
	if (!fadeAnimationTimer.Enabled)
		fadeAnimationTimer.Start();
	cursorInV2HandleArea = true;
	SetInfoText(V2InfoTextID);
}


/// <method name="DoV2HandleLeaveEvent" isLocal="true">
/// <summary>
///  The DoV2HandleLeaveEvent method is called when the Mouse leaves the V2 handle of a Dual Slider.
///  This method reverses the behaviours described in the state entitled MouseEnter.
/// </summary>
/// </method>
private void DoV2HandleLeaveEvent()
{
	this.Cursor = Cursors.Default;
	fadeStateV2 = FadeState.FadeOut;
	if (!fadeAnimationTimer.Enabled)
		fadeAnimationTimer.Start();
	cursorInV2HandleArea = false;
	SetInfoText(TextAssets.ID.None);
}
/// <method name="ConfigureDirection" isLocal="true">
/// <summary>
///  The ConfigureDirection method sets the direction of brightness sliders by looking at the respective X
///  positions of both handles. Colour sliders keep their current direction, which is toggled by
///  double-clicking a handle.
/// </summary>
/// </method>
private void ConfigureDirection()
{
	// A Brightness direction always follows handle order, so brightness always takes the
	// single-rectangle insert layout. Colour direction changes only through the Direction setter
	// or a double-click.
	if (type == DualSliderType.Brightness)
	{
		if (handleV1Area.X <= handleV2Area.X)
		{
			direction = DirectionMode.Increasing;
		}
		else
		{
			direction = DirectionMode.Decreasing;
		}		
	}
}


/// <method name="SetV1HandlePosition" isLocal="true">
/// <summary>
///  The SetV1HandlePosition method provides a way to change the position of the V1 Handle within the
///  DualSlider control. This method also redraws the DualSlider control when necessary.
/// </summary>
/// </method>
private void SetV1HandlePosition(int xPos)
{
	// Clamp the X position of the V1 handle within the valid range
	if (xPos < HANDLE_MIN_X)
		xPos = HANDLE_MIN_X;
	else if (xPos > HANDLE_MAX_X)
		xPos = HANDLE_MAX_X;

	// Only update when the position changes, to optimise painting performance
	if (handleV1Area.X != xPos)
	{
		// Do some updates
		handleV1Area.X = xPos;
		
		// Configure drawing
		ConfigureDirection();
		// ConfigureDirection has to come first, because the insert layout reads direction.
		ConfigureInsertAreas();
		Invalidate();
	}
}


/// <method name="SetV2HandlePosition" isLocal="true">
/// <summary>
///  The SetV2HandlePosition method provides a way to change the position of the V2 Handle within the
///  DualSlider control. This method also redraws the DualSlider control when necessary.
/// </summary>
/// </method>
private void SetV2HandlePosition(int xPos)
{
	// Clamp the X position of the V2 handle within the valid range
	if (xPos < HANDLE_MIN_X)
		xPos = HANDLE_MIN_X;
	else if (xPos > HANDLE_MAX_X)
		xPos = HANDLE_MAX_X;

	// Only update when the position changes, to optimise painting performance
	if (handleV2Area.X != xPos)
	{
		// Do some updates
		handleV2Area.X = xPos;

		// Configure drawing
		ConfigureDirection();
		ConfigureInsertAreas();
		Invalidate();
	}
}


/// <method name="DoV1HandleDragEvent" isLocal="true">
/// <summary>
///  The DoV1HandleDragEvent method implements the behaviour specified in the state entitled Mouse-Down-V1
///  when a mouse-move event occurs while the Left Mouse Button is still being held down. Given the mouse
///  position, as implied by the mouseX parameter, the V1 Handle will be moved as close to the position
///  as possible, allowing for the predefined limits of the handle's movements and the drag offset determined
///  when the Left-Mouse-Button was first pressed down.
/// 
///  This method is a helper function called within mouse-move event behaviours.
/// </summary>
/// </method>
private void DoV1HandleDragEvent(int mouseX)
{
	// The position is clamped inside SetV1HandlePosition, so dragging past either end stops the
	// handle at 93 or 385.
	SetV1HandlePosition(mouseX - handleDragOffset);
}


/// <method name="DoV2HandleDragEvent" isLocal="true">
/// <summary>
///  The DoV2HandleDragEvent method implements the behaviour specified in the state entitled Mouse-Down-V2
///  when a mouse-move event occurs while the Left Mouse Button is still being held down. Given the mouse
///  position, as implied by the mouseX parameter, the V2 Handle will be moved as close to the position
///  as possible, allowing for the predefined limits of the handle's movements and the drag offset determined
///  when the Left-Mouse-Button was first pressed down.
/// 
///  This method is a helper function called within mouse-move event behaviours.
/// </summary>
/// </method>
private void DoV2HandleDragEvent(int mouseX)
{
	SetV2HandlePosition(mouseX - handleDragOffset);
}


/// <method name="DualSlider_MouseMove" isLocal="true">
/// <termination/>
/// <summary>
///  The DualSlider_MouseMove method implements the behaviour surrounding the job of maintaining the status
///  related to the position of the Mouse cursor, and the Mouse Buttons. When a button is down, this
///  method will perform the necessary behaviour to move the handles. When no button is down, the method
///  detects the cursor entering or leaving the handles.
/// 
///  The code in this method is based on the behaviours specified in all of the individual states defined
///  for the DualSlider class.
/// </summary>
/// </method>
private void DualSlider_MouseMove(object sender, MouseEventArgs mouseEvent)
{
	// If the button is not down, then we're just doing something like detecting if the cursor has
	// moved in or out of a given zone.
	if (MouseButtons.None == mouseEvent.Button)
	{
	// The locals hold where the cursor is now, and the fields hold where it was at the previous
	// move. Because of the else-if below, at most one of them is true, so at most one field is
	// ever true.
	bool cursorIsInV1HandleArea = false;
	bool cursorIsInV2HandleArea = false;

		// Test if the cursor is within one of the slider handles, and is about to enter them
		if (handleV1Area.Contains(mouseEvent.Location))
			cursorIsInV1HandleArea = true;
		else if (handleV2Area.Contains(mouseEvent.Location))
			cursorIsInV2HandleArea = true;

		// Leave events are handled before enter events. Moving straight from one handle to the
		// other therefore ends with the Hand cursor and the new handle's info text, rather than
		// Default and None.
		if (!cursorIsInV1HandleArea && cursorInV1HandleArea)
			DoV1HandleLeaveEvent();
		if (!cursorIsInV2HandleArea && cursorInV2HandleArea)
			DoV2HandleLeaveEvent();

		if (cursorIsInV1HandleArea && !cursorInV1HandleArea)
			DoV1HandleEnterEvent();
		if (cursorIsInV2HandleArea && !cursorInV2HandleArea)
			DoV2HandleEnterEvent();
	}

	// If the button is down, we're in a drag operation
	else
	{
		// Any held button counts as a drag. Hover flags are not updated while a button is down, so
		// the handle under the cursor at press time keeps following the mouse even after the
		// cursor leaves its rectangle. If neither flag is set, nothing moves.
		if (cursorInV1HandleArea)
			DoV1HandleDragEvent(mouseEvent.X);
		else if (cursorInV2HandleArea)
			DoV2HandleDragEvent(mouseEvent.X);
	}
}


/// <method name="DualSlider_MouseDoubleClick" isLocal="true">
/// <termination/>
/// <summary>
///  The DualSlider_MouseDoubleClick method implements the behaviour surrounding the job of maintaining the status
///  related to a mouse-double-click event. This method is called whenever the Mouse is double-clicked, and
///  most importantly, this method switches the direction of the colour slider when this behaviour is required.
/// </summary>
/// </method>
private void DualSlider_MouseDoubleClick(object sender, MouseEventArgs mouseEvent)
{
	// Only process for colour sliders
	if (type == DualSliderType.Colour)
	{
		// If the cursor is within either handle, change direction
		if (cursorInV1HandleArea || cursorInV2HandleArea)
		{
			// Toggle the direction
			if (direction == DirectionMode.Decreasing)
				direction = DirectionMode.Increasing;
			else
				direction = DirectionMode.Decreasing;

			// Redraw
			ConfigureInsertAreas();
			// The toggle applies only while the cursor is over a handle on a Colour slider. The
			// insert has to be laid out again because the wrap test depends on direction.
			Invalidate();
		}
	}
}
/// <method name="DualSlider_MouseDown" isLocal="true">
/// <termination/>
/// <summary>
///  The DualSlider_MouseDown method overrides the implementation of the action that should take place
///  when a mouse button is detected as being pressed down. The action takes place when the cursor
///  is within one of the handles of the slider.
/// </summary>
/// </method>
private void DualSlider_MouseDown(object sender, MouseEventArgs mouseEvent)
{
	if (cursorInV1HandleArea)
	{
		// Keeps the grip point. For example, pressing at X = 110 on a handle at 100 gives an
		// offset of 10, so moving the mouse to 150 places the handle at 140.
		handleDragOffset = mouseEvent.X - handleV1Area.X;
	}
	else if (cursorInV2HandleArea)
	{
		handleDragOffset = mouseEvent.X - handleV2Area.X;
	}
}


/// <method name="DualSlider_Leave" isLocal="true">
/// <termination/>
/// <summary>
///  The DualSlider_Leave event handler method implements the action that should take place when the
///  Mouse leaves the control, or the control loses focus, while the cursor is over one of the handles of
///  the slider. In either case, the fade-out animation should occur, and the default cursor is restored.
/// </summary>
/// </method>
private void DualSlider_Leave(object sender, EventArgs mouseEvent)
{
	// Because at most one hover flag is set at a time, the else-if still covers every case.
	if (cursorInV1HandleArea)
		DoV1HandleLeaveEvent();
	else if (cursorInV2HandleArea)
		DoV2HandleLeaveEvent();
}
//------------------------------------------------------ SetInfoText functionality

[Description("Occurs when this widget wishes to set the Info Text.")]
[Category("DualSlider")]
public event SetInfoTextEventHandler SetInfoTextEvent;

protected void SetInfoText(TextAssets.ID textId)
{
	// There is no handler only if every subscriber has been removed, because the constructor
	// always adds one.
	if (SetInfoTextEvent != null)
	{
		SetInfoTextEvent(this, textId);
	}
}
//------------------------------------------------------ Conversions & Functions


/// <method name="ConvertHandlePositionToValue" isLocal="true">
/// <summary>
///  The ConvertHandlePositionToValue method provides a mechanism for converting the current X position of
///  a given slider handle into the equivalent value for either a colour or brightness slider.
/// </summary>
/// </method>
private int ConvertHandlePositionToValue(int handleValue, float valueMaximum)
{
float handleRange = (float)HANDLE_RANGE;
// Maps the handle's X (93 to 385) linearly onto 0 to valueMaximum. For example, X = 239 is 146 of
// 292 pixels, which gives 50 on a Brightness slider and 180 on a Colour slider. The result is
// rounded and then clamped, so an X outside the handle range still returns 0 or the maximum.
float temp = ((valueMaximum) * (handleValue - HANDLE_MIN_X)) / handleRange;

	// Clamp the result to the valid value range
	return Math.Max(0, Math.Min((int)valueMaximum, (int)Math.Round(temp)));
}


/// <method name="ConvertValueToHandlePosition" isLocal="true">
/// <summary>
///  The ConvertValueToHandlePosition method provides a mechanism for converting brightness and colour
///  values into the equivalent X position for the handles of the DualSlider instance.
/// </summary>
/// </method>
private int ConvertValueToHandlePosition(int value, float valueMaximum)
{
// Out-of-range values are clamped to the handle range. For example, a colour value of 400 gives X
// = 497, which is clamped to 385 and reads back as 360. A negative value ends at X = 93 and reads
// back as 0.
float handleRange = (float)HANDLE_RANGE;
// The inverse mapping, rounded to a whole pixel. Brightness has about 2.92 pixels per unit, so
// every brightness value reads back unchanged. Colour has about 0.81 pixels per degree, so
// neighbouring degrees share a pixel. For example, ColourStart = 3 gives X = 95.43, which rounds
// to 95, and that reads back as 2.
float temp = HANDLE_MIN_X + (handleRange * value) / valueMaximum;

	// Clamp the result to the valid handle range
	return Math.Max(HANDLE_MIN_X, Math.Min(HANDLE_MAX_X, (int)Math.Round(temp)));
}

} // of DualSlider
} // of namespace
