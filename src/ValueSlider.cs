/*
 * A Windows Forms control that draws a labelled slider: a background sprite, a name label, min and
 * max captions (plus a third caption on height sliders), and a child SliderHandle that is moved to
 * show an integer value. Orientation and background type pick the sprites and fixed pixel layout
 * in ConfigureValueSlider, which also locks the control's size and repositions the handle through
 * SetHandlePosition. Every value change goes through SetValue, which clamps to the range, moves
 * the handle and raises Changed only when asked to. A drag records the press point on MouseDown
 * and converts the handle position plus mouse travel into a value on MouseMove.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Forms;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// A slider widget with hard sprites.
	/// </summary>
	[Description("Slider widget with numeric value.")]
	public class ValueSlider : System.Windows.Forms.UserControl
	{
		#region Layout constants

		private const int HORZ_LABEL_TO_SLIDER_SPACER = 1;
		private const int HORZ_SLIDER_TO_END_SPACER = 10;
		/// <summary>
		/// Evaluates to 60 + 1 = 61; C# constants may refer to constants declared further down, so
		/// the order of these lines does not matter.
		/// </summary>
		private const int HORZ_SLIDER_BG_X = HORZ_LABEL_WIDTH + HORZ_LABEL_TO_SLIDER_SPACER;
		private const int HORZ_SLIDER_BG_Y = 13;
		private const int HORZ_CONTROL_HEIGHT = 50;
		private const int HORZ_LABEL_WIDTH = 60;
		private const int HORZ_LABEL_HEIGHT = 43;
		private const int HORZ_HANDLE_Y = 0;
		/// <summary>
		/// Horizontal handle travel, as the handle's Left, spans 53 to 167, which SetHandlePosition
		/// and the drag code treat as a range of 115 pixels.
		/// </summary>
		private const int HORZ_HANDLE_MIN_POS = 53;
		private const int HORZ_HANDLE_MAX_POS = 167;
		private const int HORZ_HANDLE_OFFSET_X = 11;
		private const int HORZ_HANDLE_OFFSET_Y = 11;
		private const int HORZ_MIN_LABEL_X = HORZ_SLIDER_BG_X;
		private const int HORZ_MIN_LABEL_Y = 35;
		private const int HORZ_MAX_LABEL_X = 185;
		private const int HORZ_MAX_LABEL_Y = HORZ_MIN_LABEL_Y;
		private const int HORZ_HEIGHT_ADDED_LABEL_X = HORZ_SLIDER_BG_X;
		private const int HORZ_HEIGHT_ADDED_LABEL_Y = HORZ_MIN_LABEL_Y;

		private const int VERT_LABEL_TO_SLIDER_SPACER = 1;
		private const int VERT_SLIDER_TO_END_SPACER = 10;
		private const int VERT_SLIDER_BG_X = 44;
		/// <summary>
		/// Evaluates to 25 + 1 = 26, so the vertical background starts just below the name label.
		/// </summary>
		private const int VERT_SLIDER_BG_Y = VERT_LABEL_HEIGHT + VERT_LABEL_TO_SLIDER_SPACER;
		private const int VERT_CONTROL_WIDTH = 107;
		private const int VERT_LABEL_WIDTH = 67;
		private const int VERT_LABEL_HEIGHT = 25;
		private const int VERT_HANDLE_X = 35;
		/// <summary>
		/// Vertical handle travel, as the handle's Top, spans 11 to 124, a range of 114 pixels; a
		/// smaller Top means a larger value.
		/// </summary>
		private const int VERT_HANDLE_MIN_POS = 11;
		private const int VERT_HANDLE_MAX_POS = 124;
		private const int VERT_HANDLE_OFFSET_X = 10;
		private const int VERT_HANDLE_OFFSET_Y = 16;
		
		private const int VERT_MIN_LABEL_X = 0;
		private const int VERT_MIN_LABEL_Y = 155;
		private const int VERT_MAX_LABEL_X = 0;
		private const int VERT_MAX_LABEL_Y = 29;
		private const int VERT_HEIGHT_ADDED_LABEL_X = 0;
		private const int VERT_HEIGHT_ADDED_LABEL_Y = 114;

		#endregion

		#region Fields

		private Rectangle labelArea;
		private Rectangle sliderBgArea;
		private Point minLabelLocation;
		private Point maxLabelLocation;
		private Point heightAddedLabelLocation;
		private StringFormat labelFormat;
		private ImageAttributes imgAttr;
		private ColorMatrix cMatrix;
		private Image sliderBgImage;
		private int handleMinPos;
		private int handleMaxPos;
		/// <summary>
		/// Mouse coordinate inside the handle at button press, along the slider axis, so a drag
		/// moves by the pointer's change rather than snapping the handle's edge to the pointer.
		/// </summary>
		private int handleDragOffset;
		private SliderOrientation orientation;
		private bool heightSlider;
		private SliderBackgroundType backgroundType;
		private int minValue;
		private int maxValue;
		private int value;
		private string labelText;
		private string minLabelText;
		private string maxLabelText;
		private string heightAddedLabelText;
		private Brush textBrush;
		/// <summary>
		/// Kept so the Label getter can return the ID, while labelText holds the resolved string
		/// that Paint draws.
		/// </summary>
		private TextAssets.ID labelTextId = TextAssets.ID.None;
		private System.ComponentModel.IContainer components = null;
		private SliderHandle sliderHandle;

		#endregion

		public enum SliderOrientation
		{
			Horizontal,
			Vertical
		};

		public enum SliderBackgroundType
		{
			Light,
			Dark
		};

		public delegate void ValueSliderChangedHandler(object sender, int newValue);

		/// <summary>
		/// Occurs when the Slider's value is changed via a mouse drag.
		/// </summary>
		[Description("Occurs when the ValueSlider value is changed by a mouse drag.")]
		[Category("ValueSlider")]
		public event ValueSliderChangedHandler Changed;

		[Category("ValueSlider")]
		[Description("Sets or gets the slider label. The text is referred to as a TextAssets.ID.")]
		public TextAssets.ID Label
		{
			get { return labelTextId; }
			// Only the label rectangle is repainted, because nothing else depends on the label
			// text.
			set
			{ 
				labelTextId = value;
				labelText = TextAssets.GetString( value );
				Invalidate( labelArea );
			}
		}

		[Category("ValueSlider")]
		[Description("The InfoText associated to this widget. Currently only appears when rolling over the slider handle.")]
		public TextAssets.ID InfoText
		{
			// Stored on the handle, not on this control.
			get { return sliderHandle.InfoTextID;}
			set { sliderHandle.InfoTextID = value; }
		}

		[Description("Enables height slider specific rendering.")]
		[Category("ValueSlider")]
		public bool HeightSlider
		{
			get { return heightSlider; }
			set
			{
				// Switching modes swaps the caption strings; in vertical layout it also shifts the
				// caption X positions.
				if ( heightSlider != value )
				{
					heightSlider = value;
					ConfigureLabelText();
					// The vertical label positions depend on the flag.
					ConfigureValueSlider();
					Invalidate();
				}
			}
		}

		[Description("Sets or gets the slider minimum value.")]
		[Category("ValueSlider")]
		public int Minimum
		{
			get { return minValue; }
			set 
			{ 
				if ( minValue != value )
				{
					// The minimum is capped at the current maximum, so the range never inverts.
					minValue = (value <= maxValue) ? value : maxValue;
					// The new minimum is passed to SetValue, which clamps it and raises Changed if
					// the value moves; when SetValue reports no change, the handle is still
					// repositioned because the changed range alters the value-to-pixel mapping.
					if ( false == SetValue( value, true ) )
					{
						SetHandlePosition();
					}
				}
			}
		}

		[Description("Sets or gets the slider maximum value.")]
		[Category("ValueSlider")]
		public int Maximum
		{
			get { return maxValue; }
			set 
			{ 
				if ( maxValue != value )
				{
					// The maximum is floored at the current minimum, so the range never inverts.
					maxValue = (value >= minValue) ? value : minValue;
					if ( false == SetValue( value, true ) )
					{
						SetHandlePosition();
					}
				}
			}
		}

		[Category("ValueSlider")]
		[Description("Sets or gets the slider value.")]
		public int Value
		{
			get { return value; }
			// Setting Value in code never raises Changed; only drags and Minimum/Maximum changes
			// do.
			set { SetValue( value, false ); }
		}

		[Category("ValueSlider")]
		[Description("Sets or gets the slider background type.")]
		public SliderBackgroundType BackgroundType
		{
			get { return backgroundType; }
			set
			{
				if ( backgroundType != value )
				{
					backgroundType = value;
					// Reloads the background sprite, which may have different dimensions, so the
					// layout and size are recomputed.
					ConfigureValueSlider();
				}
			}
		}

		[Category("ValueSlider")]
		[Description("Sets or gets the slider orientation.")]
		public SliderOrientation Orientation
		{
			get { return orientation; }
			set
			{
				if ( orientation != value )
				{
					orientation = value;
					// Rebuilds the whole layout, because every position, sprite and the control
					// size differ between orientations.
					ConfigureValueSlider();
				}
			}
		}

		public override Color ForeColor
		{
			set 
			{ 
				base.ForeColor = value;
				// The old brush is disposed before being replaced, because Paint draws all text
				// with textBrush.
				textBrush.Dispose();
				textBrush = new SolidBrush( this.ForeColor );
				Invalidate();
			}
		}

		/// <summary>
		/// Creates a new ValueSlider.
		/// </summary>
		public ValueSlider()
		{
			// Must run first, because ConfigureValueSlider below sets properties on sliderHandle,
			// which InitializeComponent creates.
			InitializeComponent();

			// Double buffering with all painting done in WM_PAINT avoids flicker, and the
			// transparent back-color support permits the zero-alpha BackColor below.
			SetStyle( ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | 
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			BackColor = Color.FromArgb(0,0,0,0);
			minValue = 0;
			maxValue = 100;
			value = 0;
			handleMinPos = 0;
			handleMaxPos = 0;
			handleDragOffset = 0;
			labelText = null;

			imgAttr = new ImageAttributes();
			cMatrix = new ColorMatrix();
			// Halves the alpha channel of images drawn through imgAttr. It is used only for the
			// disabled fade in Paint.
			cMatrix.Matrix33 = 0.5f;
			imgAttr.SetColorMatrix(cMatrix);

			minLabelLocation = new Point();
			maxLabelLocation = new Point();
			heightAddedLabelLocation = new Point();

			labelFormat = new StringFormat();
			textBrush = new SolidBrush( ForeColor );
			
			labelArea = new Rectangle(0,0,0,0);
			sliderBgImage = null;
			sliderBgArea = new Rectangle();
			heightSlider = false;
			orientation = SliderOrientation.Horizontal;
			backgroundType = SliderBackgroundType.Light;
			// Sets the layout, size and handle position for the default horizontal, light,
			// non-height configuration.
			ConfigureValueSlider();
			ConfigureLabelText();
		}

		/// <summary>
		/// Configures the label strings used on a height slider.
		/// </summary>
		private void ConfigureLabelText()
		{
			if ( heightSlider )
			{
				minLabelText = TextAssets.GetString( TextAssets.ID.id077_G_t_HeightNone );
				maxLabelText = TextAssets.GetString( TextAssets.ID.id074_G_t_HeightTop );
				heightAddedLabelText = TextAssets.GetString( TextAssets.ID.id076_G_t_HeightBottom );				
			}
			else
			{
				minLabelText = TextAssets.GetString( TextAssets.ID.id072_G_t_Minimum );
				maxLabelText = TextAssets.GetString( TextAssets.ID.id071_G_t_Maximum );
				heightAddedLabelText = null;
			}
		}
		
		/// <summary>
		/// Sets the sliderHandle position based on the current value.
		/// </summary>
		private void SetHandlePosition()
		{
			// Maps value to pixels: horizontal, range 0..100, value 50 gives handleRange 115,
			// offset 115 × 50 / 100 = 57.5, truncated to 57, so Left = 53 + 57 = 110.
			float handleRange = handleMaxPos - handleMinPos + 1;
			float valueRange = maxValue - minValue;
			// An empty range (Minimum equal to Maximum) puts the handle at the minimum end.
			float handlePosOffset = ( valueRange > 0 ) ? handleRange * (value - minValue) / valueRange : 0;
			sliderHandle.Invalidate();
			switch ( orientation )
			{
				case SliderOrientation.Horizontal:
					sliderHandle.Left = handleMinPos + (int)handlePosOffset;
					break;
				
				case SliderOrientation.Vertical:
					// Vertical measures from the bottom: with the same numbers offset 57.5 on
					// range 114 gives Top = 11 + (int)56.5 = 67, and value 0 gives Top = 125.
					sliderHandle.Top = handleMinPos + (int)(handleRange - handlePosOffset);
					break;
			}
		}

		/// <summary>
		/// Configures the strings, images and slider handle position based on
		/// the slider current orientation and background type.
		/// </summary>
		private void ConfigureValueSlider()
		{
			// Filled in by the branch for the current orientation, then applied as the fixed size
			// at the end.
			Size controlSize = new Size();
			switch ( orientation )
			{
				case SliderOrientation.Horizontal:
					switch ( backgroundType )
					{
						case SliderBackgroundType.Light:
							sliderBgImage = Properties.Resources.slider_bg_light_h;
							break;
						case SliderBackgroundType.Dark:
							sliderBgImage = Properties.Resources.slider_bg_dark_h;
							break;
					}
					labelArea.X = 0;
					labelArea.Width = HORZ_LABEL_WIDTH;
					labelArea.Height = HORZ_LABEL_HEIGHT;
					sliderBgArea.X = HORZ_SLIDER_BG_X;
					sliderBgArea.Y = HORZ_SLIDER_BG_Y;
					// The background area takes its size from the sprite, so the control size
					// below follows the chosen image.
					sliderBgArea.Width = sliderBgImage.Width;
					sliderBgArea.Height = sliderBgImage.Height;
					minLabelLocation.X = HORZ_MIN_LABEL_X;
					minLabelLocation.Y = HORZ_MIN_LABEL_Y;
					maxLabelLocation.X = HORZ_MAX_LABEL_X;
					maxLabelLocation.Y = HORZ_MAX_LABEL_Y;
					heightAddedLabelLocation.X = HORZ_HEIGHT_ADDED_LABEL_X;
					heightAddedLabelLocation.Y = HORZ_HEIGHT_ADDED_LABEL_Y;
					labelFormat.Alignment = StringAlignment.Far;
					labelFormat.LineAlignment = StringAlignment.Center;
					sliderHandle.Image = Properties.Resources.slider_handle_h;
					sliderHandle.ImageOffset = new Point( HORZ_HANDLE_OFFSET_X, HORZ_HANDLE_OFFSET_Y );
					sliderHandle.FaderImage = Properties.Resources.slider_handle_hl_h;
					sliderHandle.Top = HORZ_HANDLE_Y;
					handleMinPos = HORZ_HANDLE_MIN_POS;
					handleMaxPos = HORZ_HANDLE_MAX_POS;
					// Width is the right edge of the background plus a 10-pixel margin; height is
					// fixed at 50.
					controlSize.Width = sliderBgArea.Right + HORZ_SLIDER_TO_END_SPACER;
					controlSize.Height = HORZ_CONTROL_HEIGHT;
					break;
				
				case SliderOrientation.Vertical:
					switch ( backgroundType )
					{
						case SliderBackgroundType.Light:
							sliderBgImage = Properties.Resources.slider_bg_light_v;
							break;
						case SliderBackgroundType.Dark:
							sliderBgImage = Properties.Resources.slider_bg_dark_v;
							break;
					}
					labelArea.Width = VERT_LABEL_WIDTH;
					labelArea.Height = VERT_LABEL_HEIGHT;
					// In vertical layout the name label sits above the background, 12 pixels from
					// the left edge.
					labelArea.X = 12;
					sliderBgArea.X = VERT_SLIDER_BG_X;
					sliderBgArea.Y = VERT_SLIDER_BG_Y;
					sliderBgArea.Width = sliderBgImage.Width;
					sliderBgArea.Height = sliderBgImage.Height;
					// Only vertical layout varies with heightSlider; the horizontal captions use
					// the same positions either way.
					if ( heightSlider )
					{
						minLabelLocation.X = VERT_MIN_LABEL_X;
						minLabelLocation.Y = VERT_MIN_LABEL_Y;
						maxLabelLocation.X = VERT_MAX_LABEL_X;
						maxLabelLocation.Y = VERT_MAX_LABEL_Y;
						heightAddedLabelLocation.X = VERT_HEIGHT_ADDED_LABEL_X;
						heightAddedLabelLocation.Y = VERT_HEIGHT_ADDED_LABEL_Y;
					}
					else
					{
						minLabelLocation.X = 18;
						minLabelLocation.Y = VERT_MIN_LABEL_Y;
						maxLabelLocation.X = 18;
						maxLabelLocation.Y = VERT_MAX_LABEL_Y;
						heightAddedLabelLocation.X = 18;
						heightAddedLabelLocation.Y = VERT_HEIGHT_ADDED_LABEL_Y;
					}
					labelFormat.Alignment = StringAlignment.Center;
					labelFormat.LineAlignment = StringAlignment.Far;
					sliderHandle.Image = Properties.Resources.slider_handle_v;
					sliderHandle.ImageOffset = new Point( VERT_HANDLE_OFFSET_X, VERT_HANDLE_OFFSET_Y );
					sliderHandle.FaderImage = Properties.Resources.slider_handle_hl_v;
					sliderHandle.Left = VERT_HANDLE_X;
					handleMinPos = VERT_HANDLE_MIN_POS;
					handleMaxPos = VERT_HANDLE_MAX_POS;
					controlSize.Width = VERT_CONTROL_WIDTH;
					// Height is the bottom of the background plus 10; width is fixed at 107.
					controlSize.Height = sliderBgArea.Bottom + VERT_SLIDER_TO_END_SPACER;
					break;
			}
			// Equal minimum and maximum sizes stop layout or the designer from resizing the
			// control away from the sprite layout.
			MinimumSize = controlSize;
			MaximumSize = controlSize;
			Size = controlSize;
			// Needed because handleMinPos and handleMaxPos may have just changed.
			SetHandlePosition();
		}
		
		/// <summary>
		/// Sets a new slider value.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>True if the value has changed, false otherwise.</returns>
		private bool SetValue( int newValue, bool dispatchEvent )
		{
			// Out-of-range input is clamped, so Value is always within Minimum..Maximum.
			if ( newValue < minValue )
			{
				newValue = minValue;
			}
			else if ( newValue > maxValue )
			{
				newValue = maxValue;
			}

			if ( value != newValue )
			{	
				value = newValue;
				SetHandlePosition();

				// The handle has already moved when handlers run, so a handler reading Value sees
				// the new value.
				if ( dispatchEvent && Changed != null )
				{
					Changed( this, value );
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Draws the slider and position the handle on top.
		/// </summary>
		private void ValueSlider_Paint(object sender, PaintEventArgs paintEvent)
		{
			Graphics g = paintEvent.Graphics;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// Label (slider name).
			if ( labelText != null )
			{
				Rectangle clipRect = paintEvent.ClipRectangle;
				// The label is skipped when the repaint region does not touch it, such as when
				// only the label area was invalidated for another reason.
				if ( true == clipRect.IntersectsWith( labelArea ) )
				{
					g.DrawString( labelText, Font, textBrush, labelArea, labelFormat );
				}
			}

			// Background.
			g.DrawImage( sliderBgImage, sliderBgArea );
    			
			// Min and max label.
			g.DrawString( minLabelText, Font, textBrush, minLabelLocation );
			g.DrawString( maxLabelText, Font, textBrush, maxLabelLocation );

			// Height added label.
			if ( heightSlider )
			{
				// heightAddedLabelText is non-null only in height mode, so this guard matches
				// ConfigureLabelText.
				g.DrawString( heightAddedLabelText, Font, textBrush, heightAddedLabelLocation );				
			}

			// Fade.
			if ( false == Enabled && null != BackgroundImage )
			{	
				// Redraws the clipped part of BackgroundImage at half alpha through imgAttr, using
				// the clip rectangle as both source and destination, so the image lines up with
				// the control.
				g.DrawImage( BackgroundImage, paintEvent.ClipRectangle, 
						paintEvent.ClipRectangle.X, paintEvent.ClipRectangle.Y, 
						paintEvent.ClipRectangle.Width, paintEvent.ClipRectangle.Height, 
						GraphicsUnit.Pixel, imgAttr );
			}
		}

		/// <summary>
		/// Starts a slider drag sequence.
		/// </summary>
		private void sliderHandle_MouseDown(object sender, MouseEventArgs mouseEvent)
		{
			switch ( orientation )
			{
				case SliderOrientation.Horizontal:
					// The handle's own MouseEventArgs are in handle coordinates, so this is the
					// press point within the handle.
					handleDragOffset = mouseEvent.X;
					break;

				case SliderOrientation.Vertical:
					handleDragOffset = mouseEvent.Y;
					break;
			}
		}

		/// <summary>
		/// Continues a slider drag sequence.
		/// </summary>
		private void sliderHandle_MouseMove(object sender, MouseEventArgs mouseEvent)
		{
			// Moves without a held button are ignored, so hovering does not change the value.
			if ( MouseButtons.None != mouseEvent.Button )
			{
				float pixelRange = 0;
				// Here the value range counts both ends (+1) so the top pixel can reach Maximum
				// after truncation.
				float handleRange = handleMaxPos - handleMinPos + 1;
				float valueRange = maxValue - minValue + 1;
				switch ( orientation )
				{
					case SliderOrientation.Horizontal:
						// Pixels from the start of travel to where the handle would be: Left 53,
						// press at X 5, pointer now at X 62 gives 53 − 53 + 62 − 5 = 57.
						pixelRange = sliderHandle.Left - handleMinPos + mouseEvent.X - handleDragOffset;
						break;

					case SliderOrientation.Vertical:
						// Inverted so that dragging upward, which lowers Top, raises the value.
						pixelRange = handleRange - (sliderHandle.Top - handleMinPos + mouseEvent.Y - handleDragOffset);
						break;
				}
				// With the horizontal numbers above and range 0..100, 0 + 101 × 57 / 115 ≈ 50.06,
				// truncated to 50; results beyond either end are clamped by SetValue.
				float newValue = minValue + valueRange * pixelRange / handleRange;
				SetValue( (int)newValue, true );
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Releases the GDI+ objects created in the constructor, which the components
				// container does not track.
				textBrush.Dispose();
				imgAttr.Dispose();
				labelFormat.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sliderHandle = new SliderHandle();
			this.SuspendLayout();
			// 
			// sliderHandle
			// 
			this.sliderHandle.BackColor = System.Drawing.Color.FromArgb( 0, 0, 0, 0 );
			this.sliderHandle.Cursor = System.Windows.Forms.Cursors.Hand;
			this.sliderHandle.FadeInTickDelta = 0.1F;
			this.sliderHandle.FadeOutTickDelta = 0.1F;
			this.sliderHandle.FaderImage = null;
			this.sliderHandle.Image = null;
			this.sliderHandle.ImageOffset = new System.Drawing.Point( 5, 4 );
			this.sliderHandle.InfoTextID = TextAssets.ID.None;
			this.sliderHandle.Location = new System.Drawing.Point( 0, 0 );
			this.sliderHandle.Mode = FocusFader.FaderMode.Mouse;
			this.sliderHandle.Name = "sliderHandle";
			this.sliderHandle.Size = new System.Drawing.Size( 75, 23 );
			this.sliderHandle.TabIndex = 0;
			this.sliderHandle.MouseDown += new System.Windows.Forms.MouseEventHandler( this.sliderHandle_MouseDown );
			this.sliderHandle.MouseMove += new System.Windows.Forms.MouseEventHandler( this.sliderHandle_MouseMove );
			// 
			// ValueSlider
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.Controls.Add( this.sliderHandle );
			this.Name = "ValueSlider";
			this.Paint += new System.Windows.Forms.PaintEventHandler( this.ValueSlider_Paint );
			this.ResumeLayout( false );
		}
		#endregion
	}
}
