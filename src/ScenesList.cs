/*
 * Draws a fixed-size list of fifteen numbered scene lines under a centered title and lets the user
 * pick one with the mouse. Mouse moves track the line under the cursor. Each change tells the old
 * line to fade out and the new one to fade in, and a shared timer advances every animating line
 * until none is still changing. A click selects a line only when it is the line under the cursor,
 * and raises Selected with the new and previous 1-based line numbers. Each line object owns its
 * own layout, fade level and painting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Zentevik.velbeLio.DirectControlUI
{
	public class ScenesList : System.Windows.Forms.Control
	{	
		/// <summary>
		/// Height of the title strip above the background image; the background and all line
		/// positions start below it, and the control's fixed height adds it to the image height.
		/// </summary>
		private const int TITLE_HEIGHT = 20;
		private const int LINE_BASE_X = 7;
		private const int LINE_BASE_Y = 26;
		/// <summary>
		/// Timer interval in milliseconds for hover fades, about 30 ticks per second.
		/// </summary>
		private const int ANIMATION_TIMER_PERIOD = 33;
		
		public delegate void ScenesListSelectedHandler(object sender, int selection, int lastSelection);
		
		private string listTitle;
		private StringFormat listTitleFormat;
		private Rectangle listTitleArea;
		
		private Image bgImage;
		private Rectangle bgArea;
		
		/// <summary>
		/// NO_LINE marks that no line is under the cursor; lines numbered PRESET_SCENE_BOUNDARY_ID
		/// and up are created locked.
		/// </summary>
		public const int NO_LINE = -1;
		public const int PRESET_SCENE_BOUNDARY_ID = 11;
		public const int SCENE_LINE_COUNT = 15;
		
		/// <summary>
		/// selection starts at 1 and SetSelection clamps every change to 1..SCENE_LINE_COUNT;
		/// lineUnderCursor is either NO_LINE or a 1-based line found by hit testing.
		/// </summary>
		private int selection;
		private int lastSelection;
		private int lineUnderCursor;
		
		/// <summary>
		/// Index i holds line number i + 1, so every lookup by line number subtracts one.
		/// </summary>
		private ScenesListLine[] lineArray;
		
		// events
		private ScenesListSelectedHandler selectedHandler;
		
		// animation item fields
		private System.Windows.Forms.Timer animationTimer;
		
		/// <summary>
		/// Tests whether a scene ID belongs to a preset scene
		/// </summary>
		public static bool IsPresetScene(int ID)
		{
			return ID >= PRESET_SCENE_BOUNDARY_ID;
		}
		
		[Category("ScenesList"),
        Description("Occurs when a scene is selected by a mouse click.")]
		public event ScenesListSelectedHandler Selected
		{
			// Synchronized accessors lock the instance, so concurrent adds and removes of handlers
			// do not lose a subscription.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.selectedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.selectedHandler -= value;
			}
		}
		
		private TextAssets.ID infoText = TextAssets.ID.None;
		[Description("Sets or gets the list info text ID."),
		Category("ScenesList")]
		public TextAssets.ID InfoText
		{
			get {
				return infoText;
			}
			set {
				infoText = value;
			}
		}
		
		private TextAssets.ID titleTextId = TextAssets.ID.None;
		[Description("Sets or gets the list title text."),
		Category("ScenesList")]
		public TextAssets.ID Title
		{
			get {
				return titleTextId;
			}
			set {
				titleTextId = value;
				// The string is resolved when the ID is set, so Paint only draws the cached text;
				// only the title strip is repainted.
				listTitle = TextAssets.GetString(value);
				Invalidate(listTitleArea);
			}
		}
		
		[Category("ScenesList"),
		Description("Sets or gets the currently selected line.")]
		public int Selection
		{
			get {
				return selection;
			}
			// Out-of-range values are clamped to 1..15 by SetSelection.
			set {
				// setSelection will fire event if needed
				SetSelection(value, false);
			}
		}
		
		private void SetInfoText(TextAssets.ID id)
		{
			// Passes the ID to the main window's handler with this control as sender; mouse leave
			// passes ID None.
			MainWindow.SetInfoTextHandler(this, id);
		}
		
		private void ApplySelectedLook(int line)
		{
			// Converts the 1-based line number to an array index; only that line's bounds are
			// repainted.
			ScenesListLine theLine = lineArray[line - 1];
			theLine.Selected = true;
			Invalidate(theLine);
		}
		
		private void ApplyDeslectedLook(int line)
		{
			ScenesListLine theLine = lineArray[line - 1];
			theLine.Selected = false;
			Invalidate(theLine);
		}
		
		/// <summary>
		/// Clamps first, so 0 becomes 1 and 20 becomes 15. Setting the line already selected does
		/// nothing and raises no event. On a change the old value moves to lastSelection, the event
		/// fires before any repaint is requested, and the old line loses its selected look before
		/// the new one gains it.
		/// </summary>
		private void SetSelection(int line, bool dispatchEvent)
		{
			if (line < 1) {
				line = 1;
			} else if (line > SCENE_LINE_COUNT) {
				line = SCENE_LINE_COUNT;
			}
			
			if (selection != line) {
				lastSelection = selection;
				selection = line;
				if (dispatchEvent) {
					if (selectedHandler != null) {
						selectedHandler(this, selection, lastSelection);
					}
				}
				ApplyDeslectedLook(lastSelection);
				ApplySelectedLook(selection);
			}
		}
		
		private void SetLineLabel(int lineNumber, string label)
		{
			ScenesListLine theLine = lineArray[lineNumber - 1];
			theLine.Label = label;
			Invalidate(theLine);
		}
		
		private void SetLineAnimatedState(int lineNumber, SceneAnimatedState state)
		{
			ScenesListLine theLine = lineArray[lineNumber - 1];
			theLine.AnimatedState = state;
			Invalidate(theLine);
		}
		
		/// <summary>
		/// Updates one line's label and animated icon state and repaints it; lineNumber is 1-based
		/// like Selection and is not clamped here.
		/// </summary>
		public void SetSceneData(int lineNumber, string label, SceneAnimatedState state)
		{
			SetLineLabel(lineNumber, label);
			SetLineAnimatedState(lineNumber, state);
		}
		
		public void SetSceneData(int lineNumber, string label)
		{
			SetLineLabel(lineNumber, label);
		}
		
		public void SetSceneData(int lineNumber, SceneAnimatedState state)
		{
			SetLineAnimatedState(lineNumber, state);
		}
		
		/// <summary>
		/// Acts only when the hovered line changes. The old line starts fading out and the new one
		/// fading in, both driven by the same timer, which is started only if it is not already
		/// running. The hand cursor shows while any line is hovered.
		/// </summary>
		private void SetLineUnderCursor(int line)
		{
			if (lineUnderCursor != line) {
				bool startAnimation = false;
				if (lineUnderCursor != NO_LINE) {
					lineArray[lineUnderCursor - 1].FadeOut();
					lineUnderCursor = NO_LINE;
					startAnimation = true;
				}
				if (line != NO_LINE) {
					lineUnderCursor = line;
					lineArray[lineUnderCursor - 1].FadeIn();
					startAnimation = true;
				}
				if (startAnimation) {
					if (animationTimer.Enabled == false) {
						animationTimer.Start();
					}
				}
				if (lineUnderCursor == NO_LINE) {
					Cursor = System.Windows.Forms.Cursors.Default;
				} else {
					Cursor = System.Windows.Forms.Cursors.Hand;
				}
			}
		}
		
		public enum SceneLockedState {
			NotLocked, Locked
		};
		
		public enum SceneAnimatedState {
			NotAnimated, Animated
		};
		
		/// <summary>
		/// One row of the list, with its layout rectangles, label, lock and animation icons, and a
		/// hover fade level from 0 to 1 that the owning control advances on each timer tick.
		/// </summary>
		private class ScenesListLine {
			
			private const int TOP_OFFSET_Y = 6;
			private const int MIDDLE_BOTTOM_OFFSET_Y = 0;
			
			private const int LINE_NUMBER_X = 0;
			private const int LINE_NUMBER_WIDTH = 33;
			
			private const int LINE_WIDTH = 190;
		
			private const int LABEL_X = 40;
			private const int LABEL_WIDTH = 120;
			
			private const int LOCKED_ICON_X = 155;
			private const int ANIMATED_ICON_X = 166;
			
			private const int TEXT_HEIGHT = 16;
			
			/// <summary>
			/// Per-tick fade steps: fading in reaches full in two ticks (0, 0.5, 1.0), fading out
			/// takes about ten ticks of 0.1.
			/// </summary>
			private const float LINE_FADE_IN_DELTA = 0.5f;
			private const float LINE_FADE_OUT_DELTA = 0.1f;
			
			// line top images
			private static Image topSelectedImage = Properties.Resources.scenes_list_blue_line_top;
			private static Image topFadeImage = Properties.Resources.scenes_list_grey_line_top;
			
			// blue (selected) and grey (highlighted)
			private static Image middleSelectedImage
				= Properties.Resources.scenes_list_blue_line_middle;
			private static Image middleFadeImage
				= Properties.Resources.scenes_list_grey_line_middle;
			
			private static Image bottomSelectedImage
				= Properties.Resources.scenes_list_blue_line_bottom;
			private static Image bottomFadeImage
				= Properties.Resources.scenes_list_grey_line_bottom;
			
			// icons for locked and animated presets
			private static Image animatedImage
				= Properties.Resources.scenes_list_animated_icon;
			private static Image lockedImage
				= Properties.Resources.scenes_list_lock_icon;
			
			// this image attribute is used for fading effects
			private static System.Drawing.Imaging.ImageAttributes fadeImgAttr = 
				new System.Drawing.Imaging.ImageAttributes();
			private static System.Drawing.Imaging.ColorMatrix fadeCMatrix = 
				new System.Drawing.Imaging.ColorMatrix();
			
			private enum FadeState {
				In, Out, Idle
			};
			
			private string labelString;
			private string lineNumberString;
			
			private Rectangle lockedArea;
			private Rectangle animatedArea;
			private Rectangle labelArea;
			private Rectangle lineNumberArea;
			
			private StringFormat labelFormat;
			private StringFormat lineNumberFormat;
			
			private FadeState fadeState;
			private int lineNumber;
			
			public bool IsAnimating()
			{
				// A selected line never animates, because it is drawn with the full selected image
				// whatever its fade level.
				return fadeState != FadeState.Idle && selected == false;
			}
			
			public string Label
			{
				get {
					return labelString;
				}
				set {
					labelString = value;
				}
			}

			private bool selected;
			public bool Selected
			{
				get {
					return selected;
				}
				set {
					// Changing selection cancels any fade and resets the hover level to 0, so the
					// selected image or a plain row shows at once.
					fadeState = FadeState.Idle;
					fadeAlpha = 0.0f;
					selected = value;
				}
			}
			
			public void FadeIn()
			{
				fadeState = FadeState.In;
			}
			
			public void FadeOut()
			{
				fadeState = FadeState.Out;
			}
			
			public int LineHeight
			{
				get {
					// The height comes from the line's top, middle or bottom image, so the first
					// and last lines may differ from the rest.
					return bounds.Height;
				}
			}
			
			SceneAnimatedState animatedState;
			public SceneAnimatedState AnimatedState
			{
				get {
					return animatedState;
				}
				set {
					animatedState = value;
				}
			}
			
			SceneLockedState lockedState;
			public SceneLockedState LockedState
			{
				get {
					return lockedState;
				}
				set {
					lockedState = value;
				}
			}
			
			private Rectangle bounds;
			public Rectangle Bounds
			{
				get {
					return bounds;
				}
			}
			
			public bool Contains(Point mousePoint)
			{
				return bounds.Contains(mousePoint);
			}
			
			private Image selectedImage;
			private Image fadeImage;
			private Rectangle imageArea;
			
			private float fadeAlpha;
			
			
			/// <summary>
			/// Places the text and icon rectangles at fixed offsets from x. The first and last
			/// lines take the top and bottom images and the rest take the middle ones. Bounds, used
			/// for hit testing and repaint, are LINE_WIDTH wide and as tall as the chosen image.
			/// </summary>
			public ScenesListLine(int line, int x, int y)
			{
				StringBuilder sb = new StringBuilder();
				
				// add UI item offsets to the area rectangles
				labelArea = new Rectangle(x + LABEL_X, y, 
				                          LABEL_WIDTH, TEXT_HEIGHT);
				lineNumberArea = new Rectangle(x, y, LINE_NUMBER_WIDTH, TEXT_HEIGHT);
				// Both icon rectangles take the lock image's size.
				animatedArea = new Rectangle(x + ANIMATED_ICON_X, y, 
				                             lockedImage.Width, lockedImage.Height);
				lockedArea = new Rectangle(x + LOCKED_ICON_X, y, 
				                           lockedImage.Width, lockedImage.Height);
				
				lineNumber = line;
				if (lineNumber == 1) {
					// first line
					this.selectedImage = topSelectedImage;
					this.fadeImage = topFadeImage;
					labelArea.Offset(0, TOP_OFFSET_Y);
					lineNumberArea.Offset(0, TOP_OFFSET_Y);
					lockedArea.Offset(0, TOP_OFFSET_Y);
					animatedArea.Offset(0, TOP_OFFSET_Y);
				} else if (lineNumber == SCENE_LINE_COUNT) {
					this.selectedImage = bottomSelectedImage;
					this.fadeImage = bottomFadeImage;
					labelArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
					lineNumberArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
					lockedArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
					animatedArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
				} else {
					this.selectedImage = middleSelectedImage;
					this.fadeImage = middleFadeImage;
					labelArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
					lineNumberArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
					lockedArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
					animatedArea.Offset(0, MIDDLE_BOTTOM_OFFSET_Y);
				}
				imageArea = new Rectangle(x, y, selectedImage.Width, 
				                          selectedImage.Height);
				bounds = new Rectangle(x, y, LINE_WIDTH, selectedImage.Height);
				
				fadeAlpha = 0.0f;
				fadeState = FadeState.Idle;
				
				// init values
				animatedState = SceneAnimatedState.NotAnimated;
				selected = false;
				labelString = "";
				labelFormat = new StringFormat();
				labelFormat.Alignment = StringAlignment.Near;
				labelFormat.LineAlignment = StringAlignment.Center;
				labelFormat.Trimming = StringTrimming.EllipsisCharacter;
				labelFormat.FormatFlags = StringFormatFlags.NoWrap;
				
				sb.AppendFormat("{0:00}", lineNumber);
				lineNumberString = sb.ToString();
				
				lineNumberFormat = new StringFormat();
				lineNumberFormat.Alignment = StringAlignment.Center;
				lineNumberFormat.LineAlignment = StringAlignment.Center;
			}
			
			/// <summary>
			/// Moves the fade one step and reports whether it is still in progress. It returns
			/// false when the line is not animating, or when the level has just reached 1 or 0 and
			/// the state is back to idle. Fading in, 0 to 0.5 returns true and 0.5 to 1.0 returns
			/// false.
			/// </summary>
			public bool AnimationTick()
			{
				if (!IsAnimating()) {
					return false;
				}
				if (fadeState == FadeState.In) {
					fadeAlpha += LINE_FADE_IN_DELTA;
					if (fadeAlpha >= 1.0f) {
						fadeAlpha = 1.0f;
						fadeState = FadeState.Idle;
						return false;
					}
				} else if (fadeState == FadeState.Out) {
					fadeAlpha -= LINE_FADE_OUT_DELTA;
					if (fadeAlpha <= 0.0f) {
						fadeAlpha = 0.0f;
						fadeState = FadeState.Idle;
						return false;
					}
				}
				return true;
			}
			
			public void Paint(Graphics gfx, Font font, Brush textBrush)
			{
				// Selected lines draw the opaque selected image. Other lines draw the grey image
				// only while their level is above 0, and ColorMatrix entry Matrix33 scales the
				// image alpha by that level.
				if (selected) {
					gfx.DrawImage(selectedImage, imageArea);
				} else {
					// only draw the image if crutial
					if (fadeAlpha > 0.0f) {
						fadeCMatrix.Matrix33 = fadeAlpha;
						fadeImgAttr.SetColorMatrix(fadeCMatrix);
						gfx.DrawImage(fadeImage, imageArea, 0, 0, 
						              fadeImage.Width, fadeImage.Height,
						              GraphicsUnit.Pixel, fadeImgAttr);
					}
				}
				// The number, the label and any set icons are drawn whatever the line's selection
				// or fade state.
				gfx.DrawString(lineNumberString, font, textBrush, 
				               lineNumberArea, lineNumberFormat);
				gfx.DrawString(labelString, font, textBrush, labelArea, labelFormat);
				if (AnimatedState == SceneAnimatedState.Animated) {
					gfx.DrawImage(animatedImage, animatedArea);
				}
				if (LockedState == SceneLockedState.Locked) {
					gfx.DrawImage(lockedImage, lockedArea);
				}
			}
		}
		
		#region Constructor

		public ScenesList()
		{
			// Runs first because it creates the timer that is configured below.
			InitializeComponent();
			
			// Disable background drawing
			this.SetStyle(ControlStyles.UserPaint | 
			              ControlStyles.SupportsTransparentBackColor |
			              ControlStyles.AllPaintingInWmPaint |
			              ControlStyles.DoubleBuffer, true);
			// Fully transparent back color, which SupportsTransparentBackColor permits; the parent
			// shows through where nothing is drawn.
			this.BackColor = Color.FromArgb(0, 0, 0, 0);
			
			// Initialize background
			bgImage = Properties.Resources.scenes_list_bg;
			bgArea = new Rectangle(0, TITLE_HEIGHT, bgImage.Width, bgImage.Height);
			
			// Equal minimum and maximum sizes of background plus title height keep the control
			// from being resized.
			Size unsizableRect = new Size(bgImage.Width, 
			                              bgImage.Height + TITLE_HEIGHT);
			this.MaximumSize = unsizableRect;
			this.MinimumSize = unsizableRect;
			this.Size = unsizableRect;
			
			animationTimer.Interval = ANIMATION_TIMER_PERIOD;
			
			listTitleFormat = new StringFormat();
			listTitleFormat.Alignment = StringAlignment.Center;
			listTitleFormat.LineAlignment = StringAlignment.Far;
			
			listTitleArea = new Rectangle(0, 0, bgImage.Width, TITLE_HEIGHT);

			// intializing the line objects
			int i;
			int x = LINE_BASE_X;
			int y = LINE_BASE_Y;
			lineArray = new ScenesListLine[SCENE_LINE_COUNT];
			for (i = 0; i < SCENE_LINE_COUNT; i++) {
				lineArray[i] = new ScenesListLine(i + 1, x, y);
				y += lineArray[i].LineHeight;
				if (IsPresetScene(i + 1)) {
					lineArray[i].LockedState = SceneLockedState.Locked;
				} else {
					lineArray[i].LockedState = SceneLockedState.NotLocked;
				}
			}
			
			// there will ALWAYS be one item selected
			selection = 1;
			lastSelection = NO_LINE;
			lineUnderCursor = NO_LINE;
			
			ApplySelectedLook(selection);
		}
		#endregion
		
		/// <summary>
		/// Ticks every animating line and repaints each one, including a line whose fade just
		/// finished, so its final level is drawn; the timer stops once no line reports it is still
		/// fading.
		/// </summary>
		private void animationTimer_Tick(object sender, EventArgs eventArgs)
		{
			int i;
			bool active = false;
			for (i = 0; i < SCENE_LINE_COUNT; i++) {
				ScenesListLine line = lineArray[i];
				if (line.IsAnimating()) {
					if (line.AnimationTick()) {
						active = true;
					}
					Invalidate(line);
				}
			}
			if (!active) {
				animationTimer.Stop();
			}
		}
		
		private void Invalidate(ScenesListLine theLine)
		{
			Invalidate(theLine.Bounds);
		}
		
		/// <summary>
		/// Title and background are drawn on every paint, but a line is repainted only if it meets
		/// the clip rectangle, such as the single line's bounds from Invalidate(ScenesListLine).
		/// </summary>
		private void ScenesList_Paint(object sender, PaintEventArgs paintEvent)
		{
			Graphics gfx = paintEvent.Graphics;
			Brush textBrush = new SolidBrush(Color.Black);
			gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
			gfx.DrawString(listTitle, Font, textBrush, listTitleArea, listTitleFormat);
			gfx.DrawImage(bgImage, bgArea);
			
			int i;
			for (i = 0; i < SCENE_LINE_COUNT; i++) {
				ScenesListLine line = lineArray[i];
				if (paintEvent.ClipRectangle.IntersectsWith(line.Bounds)) {
					line.Paint(gfx, Font, textBrush);
				}
			}
			textBrush.Dispose();
		}
		
		private void ScenesList_MouseMove(object sender, MouseEventArgs mouseEvent)
		{
			// Hover tracking runs only with no button held, so a drag keeps the current highlight.
			if (mouseEvent.Button == MouseButtons.None) {
				int i;
				
				Point mousePoint = mouseEvent.Location;
				
				for (i = 0; i < SCENE_LINE_COUNT; i++) {
					if (lineArray[i].Contains(mousePoint)) {
						SetLineUnderCursor(i + 1);
						return;
					}
				}
				SetLineUnderCursor(NO_LINE);
			}
		}
		
		private void ScenesList_MouseClick(object sender, MouseEventArgs mouseEvent)
		{
			int i;
			
			Point mousePoint = mouseEvent.Location;
			
			for (i = 0; i < SCENE_LINE_COUNT; i++) {
				if (lineArray[i].Contains(mousePoint)) {
					// Selects only the line already under the cursor as set by MouseMove; clicks
					// anywhere else are ignored.
					if (i + 1 == lineUnderCursor) {
						SetSelection(i + 1, true);
						return;
					}
				}
			}
		}
		
		void ScenesList_MouseEnter(object sender, EventArgs eventArgs)
		{
			SetInfoText(infoText);
		}
		
		/// <summary>
		/// Clears the hover so the highlighted line fades out, and clears the info text.
		/// </summary>
		void ScenesList_MouseLeave(object sender, EventArgs eventArgs)
		{
			SetLineUnderCursor(NO_LINE);
			SetInfoText(TextAssets.ID.None);
		}
		
		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes the animation timer created in
			// InitializeComponent.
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
			this.MouseLeave += new EventHandler(this.ScenesList_MouseLeave);
			this.MouseMove += new MouseEventHandler(this.ScenesList_MouseMove);
			this.MouseClick += new MouseEventHandler(this.ScenesList_MouseClick);
			this.MouseEnter += new EventHandler(this.ScenesList_MouseEnter);
			this.Paint += new PaintEventHandler(this.ScenesList_Paint);
			this.ResumeLayout(false);
		}
	}
}
