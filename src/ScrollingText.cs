/*
 * Shows one text asset at a time inside a fixed 537x31 trapezoid-shaped control. The text is
 * rendered once into a bitmap. A timer then moves it left from x 417 until its right edge reaches
 * 517, fading it in at the same time. A request made while text is shown is queued while the
 * current text fades out; when the fade ends the queued ID is applied, or the control goes blank
 * if it is None.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;

namespace Zentevik.velbeLio.DirectControlUI
{
	public class ScrollingText : System.Windows.Forms.Control
	{	
		private const int CONTROL_WIDTH = 537;
		private const int CONTROL_HEIGHT = 31;
		private const int REGION_LEFT_WIDTH = 34;
		private const int REGION_RIGHT_WIDTH = 34;
		private const int TIMER_PERIOD = 33;
		/// <summary>
		/// Four ticks take the text from transparent to opaque or back.
		/// </summary>
		private const float ALPHA_TICK = 0.25f;
		/// <summary>
		/// Pixels moved per tick: text 200 px wide starts with its right edge at 617 and needs 50
		/// ticks, about 1.65 s, to reach the end boundary, ending at x 317.
		/// </summary>
		private const int SCROLL_TICK = 2;
		private const int SCROLL_Y = 10;
		private const int SCROLL_START_POSITION = 417;
		private const int SCROLL_END_BOUNDARY = 517;
		
		// text render options
		private TextAssets.ID currentID;
		private TextAssets.ID queuedID;
		
		// fade animation option
		private ImageAttributes imgAttr;
		private ColorMatrix cMatrix;
		private float alpha;
		
		// render image and positioning options
		private Image textImage;
		private Rectangle textArea;
		
		private enum ScrollState {ScrollActive, ScrollIdle};
		private enum FadeState {FadeIn, FadeOut, FadeIdle};
		
		private ScrollState scrollState;
		private FadeState fadeState;
		
		// animation items
		private System.Windows.Forms.Timer animationTimer;
		
		#region Internal Functions
		/// <summary>
		/// For None it releases the bitmap and zeroes the size. Otherwise it measures the string in
		/// the control's Font and renders it in ForeColor onto a bitmap of the rounded-up size,
		/// leaving only X for the scroll to set.
		/// </summary>
		private void ConfigureTextImage()
		{
			Graphics gfx;
			if (currentID == TextAssets.ID.None) {
				if (textImage != null) {
					textImage.Dispose();
					textImage = null;
				}
				textArea.Width = 0;
				textArea.Height = 0;
				
				return;
			}
			
			gfx = CreateGraphics();
			string displayText = TextAssets.GetString(currentID);
			Brush textBrush = new SolidBrush(ForeColor);
			gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
			SizeF renderArea = gfx.MeasureString(displayText, Font);
			textArea.Width = (int)Math.Ceiling(renderArea.Width);
			textArea.Height = (int)Math.Ceiling(renderArea.Height);
				
			// The previous text's bitmap is released first. The new bitmap takes its resolution
			// from the control's graphics, so it is created before that object is disposed.
			if (textImage != null) {
				textImage.Dispose();
			}
			textImage = new Bitmap(textArea.Width, textArea.Height, gfx);
			gfx.Dispose();
			
			gfx = Graphics.FromImage(textImage);
			gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			gfx.DrawString(displayText, Font, textBrush, 0.0f, 0.0f);
			gfx.Dispose();
			textBrush.Dispose();
		}
		
		/// <summary>
		/// Applying None leaves the control blank and starts no animation.
		/// </summary>
		private void ApplyTextID(TextAssets.ID ID)
		{
			currentID = ID;
			ConfigureTextImage();
			if (currentID != TextAssets.ID.None) {
				StartScrollAndFadeIn();
			}
		}
		
		private void StartScrollAndFadeIn()
		{
			textArea.X = SCROLL_START_POSITION;
			scrollState = ScrollState.ScrollActive;
			alpha = 0.0f;
			fadeState = FadeState.FadeIn;
			if (animationTimer.Enabled == false) {
				animationTimer.Start();
			}
		}
		
		private void StartFadeOut()
		{
			fadeState = FadeState.FadeOut;
			if (animationTimer.Enabled == false) {
				animationTimer.Start();
			}
		}
		#endregion
		
		// Exposed function
		
		public void DisplayTextID(TextAssets.ID ID)
		{
			// Text starts at once if nothing is shown; otherwise the ID waits for the fade-out to
			// end, so a second request during a fade replaces the first.
			if (currentID == TextAssets.ID.None) {
				ApplyTextID(ID);
			} else {
				queuedID = ID;
				StartFadeOut();
			}
		}

		#region Constructor
		public ScrollingText()
		{
			InitializeComponent();
			
			// Disable background drawing
			this.SetStyle(ControlStyles.UserPaint | 
			              ControlStyles.AllPaintingInWmPaint | 
			              ControlStyles.DoubleBuffer, true);
			this.BackColor = Color.FromArgb(255, 0, 0, 0);
			
			// make it NOT rectangular
			
			Point[] pArray = {
				new Point(0, CONTROL_HEIGHT),
				new Point(REGION_LEFT_WIDTH, 0),
				new Point(CONTROL_WIDTH, 0),
				new Point(CONTROL_WIDTH - REGION_RIGHT_WIDTH, CONTROL_HEIGHT)
			};
			// Trapezoid with slanted ends, 34 px in from the bottom-left and the bottom-right;
			// drawing outside it is clipped.
			GraphicsPath gPath = new GraphicsPath();
			gPath.AddPolygon(pArray);
			this.Region = new Region(gPath);
			
			Size unsizableRect = new Size(CONTROL_WIDTH, CONTROL_HEIGHT);
			this.MaximumSize = unsizableRect;
			this.MinimumSize = unsizableRect;
			this.Size = unsizableRect;
			
			animationTimer.Interval = TIMER_PERIOD;
			
			scrollState = ScrollState.ScrollIdle;
			fadeState = FadeState.FadeIdle;
			
			currentID = TextAssets.ID.None;
			queuedID = TextAssets.ID.None;
			imgAttr = new ImageAttributes();
			cMatrix = new ColorMatrix();
			alpha = 0.0f;
			textImage = null;
			textArea = new Rectangle();
			textArea.Y = SCROLL_Y;
		}
		#endregion
		
		// Animation Interval Tick Action

		private void animationTimer_Tick(object sender, EventArgs eventArgs)
		{
			if (scrollState == ScrollState.ScrollActive) {
				textArea.X -= SCROLL_TICK;
				if (textArea.Right <= SCROLL_END_BOUNDARY) {
					// Snaps the right edge exactly onto the boundary; text up to 102 px wide gets
					// there on the first tick, so 60 px text ends at x 457.
					textArea.X = SCROLL_END_BOUNDARY - textArea.Width;
					scrollState = ScrollState.ScrollIdle;
				}
			}
			if (fadeState == FadeState.FadeIn) {
				alpha += ALPHA_TICK;
				if (alpha >= 1.0f) {
					alpha = 1.0f;
					fadeState = FadeState.FadeIdle;
				}
				cMatrix.Matrix33 = alpha;
				imgAttr.SetColorMatrix(cMatrix);
				
			} else if (fadeState == FadeState.FadeOut) {
				alpha -= ALPHA_TICK;
				// At zero the faded text is replaced by the queued ID, which restarts scroll and
				// fade-in unless it is None.
				if (alpha <= 0.0f) {
					alpha = 0.0f;
					fadeState = FadeState.FadeIdle;
					scrollState = ScrollState.ScrollIdle;
					
					TextAssets.ID temp = queuedID;
					queuedID = TextAssets.ID.None;
					ApplyTextID(temp);
				}
				cMatrix.Matrix33 = alpha;
				imgAttr.SetColorMatrix(cMatrix);
			}
			
			// The timer stops only when both scroll and fade are idle; each tick repaints the
			// whole control.
			if ((scrollState == ScrollState.ScrollIdle) && 
				(fadeState == FadeState.FadeIdle)) {
				this.animationTimer.Stop();
			}
			this.Invalidate();
		}
		
		// Paint function

		private void ScrollingText_Paint(object sender, PaintEventArgs paintEvent)
		{
			// we'll draw our image if we have something to draw
			if (currentID != TextAssets.ID.None) {
				Graphics gfx = paintEvent.Graphics;
				// Below full alpha the image is drawn through the color matrix set on the last
				// tick.
				if (alpha < 1.0f) {
					gfx.DrawImage(textImage, textArea, 0, 0, 
					              textImage.Width, textImage.Height, 
					              GraphicsUnit.Pixel, imgAttr);
				} else {
					gfx.DrawImage(textImage, textArea);
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.animationTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			this.animationTimer.Tick += new EventHandler(this.animationTimer_Tick);
			this.Paint += new PaintEventHandler(this.ScrollingText_Paint);
			this.ResumeLayout(false);
		}
	}
}
