using System;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zentevik.velbeLio.DirectControlUI.Properties;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// HueWheel is a widget that get mouse clicks and hue values from a colour wheel and returns a hue of 0-359.
	/// </summary>
	public class HueWheel : System.Windows.Forms.Control
	{
		//Constants for Click Region
		const int REGION_ORIGIN_X_OFFSET = -7;
		const int REGION_ORIGIN_Y_OFFSET = -7;
		const int OUTER_REGION_DIAMETER = 138;
		const int OUTER_REGION_X = -2;
		const int OUTER_REGION_Y = -2;
		const int INNER_REGION_DIAMETER = 68;
		const int INNER_REGION_X = 33;
		const int INNER_REGION_Y = 33;

		//Constants for Click Vector calculation
		const double ANGLE_OFFSET = 60;		//Angular offset between puck and 0,0 of widget
		const double COORD_ORIGIN_X = 67;	//Widget origin
		const double COORD_ORIGIN_Y = 67;	//Widget origin
		const double PUCK_RENDER_RADIUS = 51;	//Click radius in pixels to which to render the puck

		//Public delegate to allow users to be informed on hue value changes
		public delegate void HueWheelChangedHandler(object sender, int newValue);

		[Category("HueWheel"), Description("Occurs when the HueWheel value is changed by a mouse event.")]
		public event HueWheelChangedHandler Changed;

		/// <summary>
		/// Indicates the current hue in degrees.
		/// </summary>
		private int hueValue;

		[Category("HueWheel"), Description("Sets or gets the hue value.")]
		public int Hue
		{
			get { return hueValue; }
			// Setting Hue in code never raises Changed. Only mouse input does.
			set { SetHueValue(value, false); }
		}

		private TextAssets.ID hueInfoText = TextAssets.ID.None;

		Image bgImage;
		Image puckImage;
		Rectangle puckArea;
		bool ringPressed;

		public HueWheel()
		{
			//Apply styles to make sure the control is prepared for custom painting and transparency
			SetStyle(ControlStyles.UserPaint |
			ControlStyles.SupportsTransparentBackColor |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.DoubleBuffer, true);
			//Set the colour to transparent to make this work
			BackColor = Color.FromArgb(0, 0, 0, 0);

			//Set up resources
			bgImage = Resources.colour_wheel_bg;
			puckImage = Resources.colour_wheel_puck;

			puckArea = new Rectangle(0, 0, puckImage.Width, puckImage.Height);

			//Set the size
			Size bgSize = new System.Drawing.Size(bgImage.Width, bgImage.Height);
			// The size is locked to the background image because every coordinate constant assumes
			// that image's size.
			MinimumSize = bgSize;
			MaximumSize = bgSize;
			Size = bgSize;

			//Set the event handlers
			Paint += new PaintEventHandler(HueWheel_Paint);
			MouseDown += new MouseEventHandler(HueWheel_MouseDown);
			MouseMove += new MouseEventHandler(HueWheel_MouseMove);
			
			// Create a donut click region
			GraphicsPath gp = new GraphicsPath();
			gp.AddEllipse(OUTER_REGION_X, OUTER_REGION_Y, OUTER_REGION_DIAMETER, OUTER_REGION_DIAMETER);
			Region region = new Region(gp);
			GraphicsPath gp2 = new GraphicsPath();
			gp2.AddEllipse(INNER_REGION_X, INNER_REGION_Y, INNER_REGION_DIAMETER, INNER_REGION_DIAMETER);
			// The inner circle lies inside the outer one, so Xor leaves a ring. Clicks and
			// painting happen only on that ring.
			region.Xor(gp2);
			Region = region;

			//Pre-load puck clip region
			SetPuckPosition();
		}


		/// <summary>
		/// Calculates the puck image's position based on the current Hue value,
		/// </summary>
		private void SetPuckPosition()
		{
			//Calculation is based on the backgound HueWheel image
			double puckCoordX, puckCoordY;
			// Adding 180 here and subtracting cos and sin below cancel out, so the puck sits on
			// the ray from the centre toward the click, at radius 51. For example, hue 60 gives
			// 180 degrees and puts the puck at 118,67, straight right of the centre.
			double targetAngle = (hueValue + 180 - ANGLE_OFFSET) % 360;   //Static angular offset for Puck

			if (targetAngle < 0) 
				targetAngle += 360;

			double targetRadians = (targetAngle / 360) * (2 * Math.PI);	//Convert from degrees to radians

			//Calculate puck's radius from center
			puckCoordX = COORD_ORIGIN_X - (PUCK_RENDER_RADIUS * Math.Cos(targetRadians));
			puckCoordY = COORD_ORIGIN_Y - (PUCK_RENDER_RADIUS * Math.Sin(targetRadians));

			puckArea.X = (int)puckCoordX - (puckImage.Width / 2);
			puckArea.Y = (int)puckCoordY - (puckImage.Height / 2);
		}


		private void SetHueValue(int newValue, bool dispatchEvent)
		{
			if (newValue < 0) 
				newValue = 0;

			// Negative values clamp to 0, while values of 360 or more wrap, so -10 becomes 0 and
			// 365 becomes 5.
			newValue %= 360;
			//Don't redraw the control if the value hasn't even changed
			if (hueValue != newValue)
			{
				//Only update the puckArea
				Invalidate(puckArea);
				hueValue = newValue;
				SetPuckPosition();
				Invalidate(puckArea);

				//If we want to notify the user about value changes, do it here
				if (dispatchEvent && Changed != null)
					Changed(this, hueValue);
			}
		}


		private void SetHueFromCoords(int x, int y)
		{
			//Takes mouse click coordinates and works out hue value based on mouse position
			//Work off the basis that our widget is 135 wide and tall, giving us the centre point of 67,67
			double deltaX = x - COORD_ORIGIN_X;
			double deltaY = y - COORD_ORIGIN_Y;

			//Gives us the vector of the mouse click from the center of the widget as a polar coordinate
			double vectorLength = Math.Sqrt(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2));
			//The centre itself has no angle, so the hue stays as it is
			if (vectorLength == 0) return;
			double vectorAngle = Math.Acos(deltaX / vectorLength);

			//Fix problem where we're doing an arccos by checking if we're in one of the bottom two segments
			if (deltaY < 0) vectorAngle = (2 * Math.PI) - vectorAngle;

			//Now calculate the target hue, using an offset to make it work with our colour wheel
			double targetHue = (vectorAngle / (2 * Math.PI)) * 360;
			// The hue is the screen angle plus 60, truncated. A click straight right of the centre
			// gives 60, and a click straight above gives (270 + 60) % 360 = 330.
			int wheelAngle = (int)((targetHue + ANGLE_OFFSET) % 360);

			SetHueValue(wheelAngle, true);
		}


		#region Event Handlers

		void HueWheel_MouseDown(object sender, MouseEventArgs mouseEvent)
		{
			// Mono hands this control the presses in the ring's hole too; they belong to the
			// saturation slider beneath, which ColourSelector passes them on to.
			ringPressed = Region.IsVisible(mouseEvent.Location);
			if (ringPressed)
				SetHueFromCoords(mouseEvent.X, mouseEvent.Y);
		}

		void HueWheel_MouseMove(object sender, MouseEventArgs mouseEvent)
		{
			//If the mouse button is pressed as the mouse moves, act as if the user clicked on the widget
			if (mouseEvent.Button != MouseButtons.None && ringPressed)
				SetHueFromCoords(mouseEvent.X, mouseEvent.Y);
		}

		void HueWheel_Paint(object sender, PaintEventArgs paintEvent)
		{
			Graphics g = paintEvent.Graphics;
			// The control matches the image size, so the same rectangle serves as both source and
			// destination.
			g.DrawImage(bgImage, paintEvent.ClipRectangle, paintEvent.ClipRectangle, GraphicsUnit.Pixel);

			//Only draw the puck image if we have to
			if (paintEvent.ClipRectangle.IntersectsWith(puckArea))
				g.DrawImage(puckImage, puckArea);
		}

		#endregion

		#region InfoText handling

		[Category("HueWheel"), Description("The ID of the InfoText for the hue part of the colour picker.")]
		public TextAssets.ID HueInfoText
		{
			get { return hueInfoText; }
			set { hueInfoText = value; }
		}

		protected void SetInfoText(TextAssets.ID textId)
		{
			if (SetInfoTextEvent != null)
			{
				SetInfoTextEvent(this, textId);
			}
		}

		[Category("HueWheel"), Description("Occurs when this widget's hue part wishes to set the Info Text.")]
		public event SetInfoTextEventHandler SetInfoTextEvent;

		#endregion
	}
}
