#region Usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

namespace Zentevik.velbeLio.DirectControlUI
{
  #region FocusFader

  /// <summary>
  /// Draws FaderImage with a fading alpha. In Mouse mode the image fades in while the pointer is
  /// over the control and fades out when it leaves. On draws it fully, Off draws nothing. Entering
  /// and leaving also raise SetInfoTextEvent.
  /// </summary>
  public class FocusFader : System.Windows.Forms.Control
  {
    #region Constructor

    /// <summary>
    /// FocusFader constructor.
    /// </summary>
    public FocusFader()
      : base()
    {
      InitializeComponent();

      mode = FaderMode.Mouse;
      faderImage = null;

      // Both must exist before AlphaValue is assigned below, since its setter writes into them.
      imageAttributesForPaint = new ImageAttributes();
      colorMatrixForPaint = new ColorMatrix();
      AlphaValue = 0.0F;

      tickDelta = 0.0F;
      fadeInTickDelta = DEFAULT_TICK_DELTA;
      fadeOutTickDelta = DEFAULT_TICK_DELTA;

      // Set after InitializeComponent, which creates faderTimer. At 33 ms per tick and the default
      // delta of 0.1, a full fade from 0 to 1 takes about 10 ticks, roughly a third of a second.
      faderTimer.Interval = TIMER_PERIOD;

      // Control Styles
      SetStyle(ControlStyles.UserPaint |
        ControlStyles.SupportsTransparentBackColor |
        ControlStyles.AllPaintingInWmPaint |
        ControlStyles.DoubleBuffer, true);

      this.BackColor = Color.FromArgb(0, 0, 0, 0);

      // PB-13: add set info text support.
      SetInfoTextEvent += new SetInfoTextEventHandler(MainWindow.SetInfoTextHandler);
    }

    #endregion

    #region Private Properties

    private float AlphaValue
    {
      get { return alphaValue; }
      set
      {
        // Make sure the colorMatrixForPaint.Matrix33 and imageAttributesForPaint are set whenever
        // the AlphaValue is changed.
        alphaValue = value;
        // Matrix33 scales the alpha channel of every pixel drawn through imageAttributesForPaint:
        // 0 draws nothing, 1 draws the image at its own opacity.
        colorMatrixForPaint.Matrix33 = alphaValue;
        imageAttributesForPaint.SetColorMatrix(colorMatrixForPaint);
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// [Description(""), Category("FocusFader")] FadeInTickDelta
    /// </summary>
    [Description("Sets or gets the fade-in alpha change per tick."),
    Category("FocusFader")]
    public float FadeInTickDelta
    {
      get { return fadeInTickDelta; }
      set
      {
        // Make sure the FadeInTickDelta is set to a value between 0 and 1.
        if (value < 0.0F)
          fadeInTickDelta = 0.0F;
        else if (value > 1.0F)
          fadeInTickDelta = 1.0F;
        else
          fadeInTickDelta = value;
      }
    }

    /// <summary>
    /// [Description(""), Category("FocusFader")] FadeOutTickDelta
    /// </summary>
    [Description("Sets or gets the fade-out alpha change per tick."),
    Category("FocusFader")]
    public float FadeOutTickDelta
    {
      get { return fadeOutTickDelta; }
      set
      {
        // Make sure the FadeOutTickDelta is set to a value between 0 and 1.
        if (value < 0.0F)
          fadeOutTickDelta = 0.0F;
        else if (value > 1.0F)
          fadeOutTickDelta = 1.0F;
        else
          fadeOutTickDelta = value;
      }
    }

    /// <summary>
    /// [Description(""), Category("FocusFader")] Mode
    /// </summary>
    [Description("Sets or gets the fade mode."),
    Category("FocusFader")]
    public FaderMode Mode
    {
      get { return mode; }
      set
      {
        if (mode != value)
        {
          mode = value;
          // Switching mode restarts from fully transparent, so a return to Mouse mode begins faded
          // out.
          AlphaValue = 0.0F;
          Invalidate();
        }
      }
    }

    /// <summary> The InfoText that corresponds to this element. </summary>
    [Category("Button"),
    Description("The InfoText that corresponds to this element.")]
    public virtual TextAssets.ID InfoTextID
    {
      set
      {
        infoText = value;
      }

      get
      {
        return infoText;
      }
    }

    /// <summary>
    /// [Description(""), Category("FocusFader")] FaderImage
    /// </summary>
    [Category("FocusFader"),
    Description("Sets or gets the image to fade.")]
    public Image FaderImage
    {
      get { return faderImage; }
      set
      {
        faderImage = value;
        Size s = new Size();
        if (faderImage != null)
        {
          s.Width = faderImage.Width;
          s.Height = faderImage.Height;
        }
        else
        {
          s.Width = s.Height = 0;
        }
        // Minimum and maximum are pinned to the image size before Size is set, so the control ends
        // up exactly as large as the image and cannot be resized. A null image gives 0 by 0.
        MinimumSize = s;
        MaximumSize = s;
        Size = s;
        Invalidate();
      }
    }

    #endregion

    #region Events and event handling

    /// <summary> Occurs when this widget wishes to set the Info Text. </summary>
    [Category("FocusFader"),
    Description("Occurs when this widget wishes to set the Info Text.")]
    public event SetInfoTextEventHandler SetInfoTextEvent;

    #region event dispatchers

    /// <summary> Method to fire any subscribed set info text events. </summary>
    protected void SetInfoText()
    {
      // None is never sent from here. ResetInfoText below is the only path that sends None, which
      // clears the text.
      if ( InfoTextID != TextAssets.ID.None && SetInfoTextEvent != null)
        SetInfoTextEvent(this, InfoTextID);
    }

    /// <summary> Method to fire any subscribed set info text events. </summary>
    protected void ResetInfoText()
    {
      if (SetInfoTextEvent != null)
        SetInfoTextEvent(this, TextAssets.ID.None);
    }
    #endregion

    #endregion

    #region Private constants

    /// <summary>
    /// Fade timer period (as used when setting this.Interval of the faderTimer).
    /// Note: The timer should always run at 30 FPS, even if Fader Settings have been changed,
    /// so don't change this value.
    /// </summary>
    private const int TIMER_PERIOD = 33;

    /// <summary>
    /// Default tick delta if fade settings are default.
    /// Note: The timer should always run at 30 FPS, even if Fader Settings have been changed,
    /// so don't change this value.
    /// </summary>
    private const float DEFAULT_TICK_DELTA = 0.1F;

    #endregion

    #region private data members

    /// <summary> FaderMode: depends on focus vs. no focus. </summary>
    private FaderMode mode;

    /// <summary> AlphaValue. </summary>
    private float alphaValue;

    /// <summary> ImageAttributes for paint function. </summary>
    private ImageAttributes imageAttributesForPaint;

    /// <summary> ColorMatrix for paint function. </summary>
    private ColorMatrix colorMatrixForPaint;

    /// <summary> Current Tick Delta </summary>
    private float tickDelta;

    /// <summary> FadeIn Tick Delta </summary>
    private float fadeInTickDelta;

    /// <summary> FadeOut Tick Delta </summary>
    private float fadeOutTickDelta;

    /// <summary> The Image to fade. </summary>
    private Image faderImage;

    /// <summary>
    /// PB-13: the InfoText this object is mapped to.
    /// </summary>
    protected TextAssets.ID infoText = TextAssets.ID.None;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Timer faderTimer;

    #endregion

    #region Event Handlers

    /// <summary>
    /// FocusFader Paint Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="paintEvent">The Paint event parameters.</param>
    private void FocusFader_Paint(object sender, PaintEventArgs paintEvent)
    {
      if (faderImage != null)
      {
        Graphics graphics = paintEvent.Graphics;
        Rectangle rect = new Rectangle(0, 0, faderImage.Width, faderImage.Height);

        switch (mode)
        {
          case FaderMode.Mouse:
            // Only Mouse mode uses the alpha. On ignores it and draws at full opacity.
            graphics.DrawImage(faderImage, rect, 0, 0, faderImage.Width,
              faderImage.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributesForPaint);
            break;

          case FaderMode.On:
            graphics.DrawImage(faderImage, rect);
            break;

          // Intentionally ignoring FaderMode.Off
        }
      }
    }
    
    /// <summary>
    /// FocusFader MouseEnter Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="mouseEvent">The MouseEnter event parameters.</param>
    private void FocusFader_MouseEnter(object sender, EventArgs mouseEvent)
    {
      if (this.mode == FaderMode.Mouse)
      {
        // If the timer is still running a fade-out, only the direction changes, so the fade-in
        // continues from the current alpha. Example: alpha is 0.4 while fading out, the pointer
        // returns, and alpha climbs 0.5, 0.6 and so on.
        tickDelta = fadeInTickDelta;

        if (!faderTimer.Enabled)
          faderTimer.Start();
      }

      // PB-13
      this.SetInfoText();
    }

    /// <summary>
    /// FocusFader MouseLeave Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="mouseEvent">The MouseLeave event parameters.</param>
    private void FocusFader_MouseLeave(object sender, EventArgs mouseEvent)
    {
      if (this.mode == FaderMode.Mouse)
      {
        tickDelta = fadeOutTickDelta * -1.0F;

        if (!faderTimer.Enabled)
          faderTimer.Start();
      }

      // PB-13
      this.ResetInfoText();
    }

    /// <summary>
    /// FaderTimer_Tick Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="eventArgs">The Tick event parameters.</param>
    private void faderTimer_Tick(object sender, EventArgs eventArgs)
    {
      // Alpha moves by tickDelta each tick and is clamped at 0 and 1. At either end the timer
      // stops until the next enter or leave starts it again.
      AlphaValue = AlphaValue + tickDelta;

      if (AlphaValue >= 1.0F)
      {
        AlphaValue = 1.0F;
        faderTimer.Stop();
      }
      else if (AlphaValue <= 0.0F)
      {
        AlphaValue = 0.0F;
        faderTimer.Stop();
      }

      Invalidate();
    }

    #endregion

    #region Dispose override (generated)

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        imageAttributesForPaint.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// The FaderMode Enumeration.
    /// </summary>
    public enum FaderMode
    {
      Mouse,
      On,
      Off
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.faderTimer = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();

      this.faderTimer.Tick += new System.EventHandler(this.faderTimer_Tick);

      this.Cursor = Cursors.Hand;
      this.TabStop = false;

      this.MouseLeave += new System.EventHandler(this.FocusFader_MouseLeave);
      this.MouseEnter += new System.EventHandler(this.FocusFader_MouseEnter);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.FocusFader_Paint);

      this.ResumeLayout(false);
    }

    #endregion
  }

  #endregion  
}
