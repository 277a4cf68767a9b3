#region Usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zentevik.velbeLio.DirectControlUI;

#endregion

// C# conventions: Events have names that end in Ed. Event Handlers have names that end in Handler.

namespace Zentevik.velbeLio.DirectControlUI
{
  #region ActionButton

  /// <summary>
  /// The ActionButton is a control that raises an event when pressed.
  /// </summary>
  public class ActionButton : Zentevik.velbeLio.DirectControlUI.FocusFader, IButtonControl
  {
    #region protected and private data members

    protected Image normalImage;
    protected Image selectedImage;
    protected Image disabledWashImage;
    protected Point imageOffset;
    protected bool mouseDown;

    private ActionButtonLook look;
    private TextAssets.ID normalTextID;
    private string normalText;
    private StringFormat textFormat;
    private Brush textBrush;
    private System.ComponentModel.IContainer components;

    #endregion

    #region public event handling

    /// <summary>
    /// Define a delegate to handle the Clicked event fired by the ActionButton.
    /// </summary>
    public delegate void ActionButtonClickedHandler(object sender);
    
    /// <summary> Occurs when the ActionButton is clicked by the mouse. </summary>
    [Category("ActionButton"),
    Description("Occurs when the ActionButton is clicked by the mouse.")]
    public event ActionButtonClickedHandler Clicked;
    
    #endregion
    #region constructor and destructor
    
    /// <summary> Constructor. </summary>
    public ActionButton()
    {
      InitializeComponent();

      normalImage = null;
      selectedImage = null;
      imageOffset = new Point();
      mouseDown = false;

      this.ButtonTextID = TextAssets.ID.None;

      // Create and initialize the textFormat, which we use to render (centered) text on the button.
      this.textFormat = new StringFormat();
      // Centres the text both ways within the image rectangle used in Paint.
      this.textFormat.Alignment = StringAlignment.Center;
      this.textFormat.LineAlignment = StringAlignment.Center;

      // sizes and images are set automatically.
      this.Look = ActionButtonLook.Custom;
    }
    
    #endregion
    
    #region public enums

    /// <summary> Look options </summary>
    public enum ActionButtonLook
    {
      SmallLight,
      SmallDark,
      Medium,
      LargeLight,
      LargeDark,
      XLarge,
      Custom
    }

    #endregion

    #region public properties

    /// <summary> Look options </summary>
    [Category("Button"),
    Description("Sets or gets the ActionButton look. This dictates its size and background assets.\n" +
                 "Use the Custom look to dictate the look (images, offset etc) manually.")]
    public ActionButtonLook Look
    {
      get { return look; }
      set
      {
        look = value;
        // Each preset replaces FaderImage, which also resizes the control to that image, together
        // with the button images, offset and text colour. Properties set after Look overwrite the
        // preset's choices, so the order of these assignments in designer code matters. Custom
        // leaves every current value unchanged.
        switch (this.Look)
        {
          case ActionButtonLook.SmallLight:
            this.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_glow;
            this.NormalImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_light_normal;
            this.SelectedImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_light_hit;
            this.DisabledWashImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_disabled_wash;
            this.ImageOffset = new Point(0, 0);
            this.ForeColor = Color.FromArgb(51, 51, 51);
            break;

          case ActionButtonLook.SmallDark:
            this.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_glow;
            this.NormalImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_dark_normal;
            this.SelectedImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_dark_hit;
            this.DisabledWashImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_small_disabled_wash;
            this.ImageOffset = new Point(0, 0);
            this.ForeColor = System.Drawing.Color.White;
            break;

          case ActionButtonLook.Medium:
            this.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_medium_glow;
            this.NormalImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_medium_normal;
            this.SelectedImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_medium_hit;
            this.DisabledWashImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_medium_disabled_wash;
            this.ImageOffset = new Point(8, 8);
            this.ForeColor = Color.FromArgb(51, 51, 51);
            break;

          case ActionButtonLook.LargeLight:
            this.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_large_glow;
            this.NormalImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_large_light_normal;
            this.SelectedImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_large_light_hit;
            // The large looks have no wash image, so a disabled large button is drawn the same as
            // an enabled one.
            this.DisabledWashImage = null;
            this.ImageOffset = new Point(2, 2);
            this.ForeColor = Color.FromArgb(51, 51, 51);
            break;

          case ActionButtonLook.LargeDark:
            this.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_large_glow;
            this.NormalImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_large_dark_normal;
            this.SelectedImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_large_dark_hit;
            this.DisabledWashImage = null;
            this.ImageOffset = new Point(2, 2);
            this.ForeColor = System.Drawing.Color.White;
            break;

          case ActionButtonLook.XLarge:
            this.FaderImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_xlarge_glow;
            this.NormalImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_xlarge_normal;
            this.SelectedImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_xlarge_hit;
            this.DisabledWashImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_xlarge_disabled_wash;
            this.ImageOffset = new Point(3, 2);
            this.ForeColor = Color.FromArgb(51, 51, 51);
            break;

          case ActionButtonLook.Custom:
            break;

          default:
            // Only reached by a value cast from an integer outside the enum.
            Report.Log(Report.Source.CustomControls,
              "[EE] ActionButton: internal error, unknown Look.");
            break;
        }
      }
    }

    /// <summary> Sets or gets the toggle button text. </summary>
    [Category("Button"),
    Description("Sets or gets the toggle button text.")]
    public TextAssets.ID ButtonTextID
    {
      set 
      { 
        normalTextID = value;
        // The string is looked up once here. The text shown only changes when ButtonTextID is set
        // again.
        normalText = TextAssets.GetString(this.ButtonTextID);
        Invalidate();
      }
      
      get
      {
        return normalTextID;
      }
    }

    /// <summary> Sets or gets the button image offset - compared to the focus fader.  </summary>
    [Description("Sets or gets the button image offset compared to the focus fader.\n" +
                 "Use this only when you have set Look = ActionButtonLook.Custom.")]
    public Point ImageOffset
    {
      set
      {
        imageOffset = value;
        Invalidate();
      }
      
      get
      {
        return imageOffset;
      }
    }
    
    /// <summary> Sets or gets the button disabled wash image. </summary>
    [Description("Sets or gets the button disabled wash image.")]
    public Image DisabledWashImage
    {
      // If set to a null value this disables the wash.
      set
      { 
        disabledWashImage = value;
        Invalidate();
      }
      
      get { return disabledWashImage; }
    }

    /// <summary> Sets or gets the normal button image. </summary>
    [Description("Sets or gets the normal button image.\n" +
                 "Use this only when you have set Look = ActionButtonLook.Custom.")]
    public Image NormalImage
    {
      set
      {
        normalImage = value;
        Invalidate();
      }
      
      get { return normalImage; }
    }

    /// <summary> Sets or gets the selected button image. </summary>
    [Description("Sets or gets the selected button image.\n" +
                 "Use this only when you have set Look = ActionButtonLook.Custom.")]
    public Image SelectedImage
    {
      set
      {
        selectedImage = value;
        Invalidate();
      }
      
      get { return selectedImage; }
    }

    #endregion

    #region PAINT HELPERS

    /// <summary>
    /// The virtual method that the OnPaint method uses to obtain the image which should be drawn
    /// as part as part of the control. This method can be overwritten in subclasses to pass
    /// different image logic to the OnPaint.
    /// </summary>
    /// <returns>The Image to be drawn on the control.</returns>
    protected virtual Image ImageToRender()
    {
      Image tempImg;

      // Subclasses may override this. mouseDown is true from MouseDown to MouseUp while the
      // pointer stays inside.
      if (this.mouseDown == true)
        tempImg = this.selectedImage;
      else
        tempImg = this.normalImage;

      return tempImg;
    }

    /// <summary>
    /// The virtual method that the OnPaint method uses to obtain the text which should be drawn
    /// as part as part of the control. This method can be overwritten in subclasses to pass
    /// different text logic to the OnPaint.
    /// </summary>
    /// <returns>The text to be drawn on the control.</returns>
    protected virtual string TextToRender()
    {
      return this.normalText;
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Changes state of the mouseDown member variable.
    /// </summary>
    /// <param name="state">The new state (this.mouseDown) will get.</param>
    private void SetMouseDownState(bool state)
    {
      if (this.mouseDown != state)
      {
        this.mouseDown = state;
        this.Invalidate();
      }
    }

    /// <summary>
    /// ActionButton MouseDown Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="mouseEvent">The MouseDown event parameters.</param>
    private void ActionButton_MouseDown(object sender, MouseEventArgs mouseEvent)
    {
      SetMouseDownState(true);
    }

    /// <summary>
    /// ActionButton MouseUp Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="mouseEvent">The MouseUp event parameters.</param>
    private void ActionButton_MouseUp(object sender, MouseEventArgs mouseEvent)
    {
      SetMouseDownState(false);
    }

    /// <summary>
    /// ActionButton MouseMove Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="mouseEvent">The MouseMove event parameters.</param>
    private void ActionButton_MouseMove(object sender, MouseEventArgs mouseEvent)
    {
      if (mouseEvent.Button != MouseButtons.None)
      {
        // While any mouse button is held, the pressed image follows whether the pointer is inside
        // the control. Width and Height are exclusive: with a width of 71, X = 70 is inside and X
        // = 71 is outside.
        if (mouseEvent.X < 0 || mouseEvent.X >= Width ||
            mouseEvent.Y < 0 || mouseEvent.Y >= Height)
          SetMouseDownState(false);
        else
          SetMouseDownState(true);
      }
    }

    /// <summary>
    /// ActionButton MouseClick Event Handler.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="mouseEvent">The MouseClick event parameters.</param>
    private void ActionButton_MouseClick(object sender, MouseEventArgs mouseEvent)
    {
      // The handler does not check which mouse button was clicked.
      if (Clicked != null)
        Clicked(this);
    }

    #endregion

    #region Paint Event Handlers

    /// <summary>
    /// ActionButton paint event handler. 
    /// Renders the appropriate background image based on the image type.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="paintEvent">The paint event arguments that define the rectangle to paint in.</param>
    private void ActionButton_Paint(object sender, PaintEventArgs paintEvent)
    {
      // FocusFader's Paint handler is subscribed in the base constructor, before this one, so the
      // glow is drawn first and the button image and text land on top of it.
      Graphics graphics = paintEvent.Graphics;
      Rectangle rect;
      Image tempImg = ImageToRender();
      string tempText = TextToRender();

      if (tempImg != null)
      {
        // The text rectangle is the image rectangle, so text is centred on the button image, not
        // on the whole control. With no image, no text is drawn either.
        rect = new Rectangle(this.imageOffset.X, this.imageOffset.Y, tempImg.Width, tempImg.Height);
        graphics.DrawImage(tempImg, rect);
        graphics.DrawString(tempText, this.Font, textBrush, rect, textFormat);
      }

      // The wash is drawn last, over image and text, at the same offset.
      if (!Enabled && (this.DisabledWashImage != null))
      {
        rect = new Rectangle(this.imageOffset.X, this.imageOffset.Y, 
                             this.disabledWashImage.Width, this.disabledWashImage.Height);
        graphics.DrawImage(this.disabledWashImage, rect);
      }
    }
    
    #endregion

    #region Implements IButtonControl
    
    /// <summary>
    /// The text color of the button text.
    /// </summary>
    public override Color ForeColor
    {
      set
      {
        base.ForeColor = value;
        // Only the setter is overridden; the getter is inherited. The brush is rebuilt so the next
        // paint uses the new colour. The first set, from InitializeComponent, has no brush to
        // dispose yet.
        if (textBrush != null)
          textBrush.Dispose();
        textBrush = new SolidBrush(ForeColor);
      }
    }
    
    /// <summary>
    /// The dialog result of this button.
    /// </summary>
    private DialogResult m_DialogResult;
    public DialogResult DialogResult
    {
      get { return m_DialogResult; }
      set
      {
        // Values outside the DialogResult enum are ignored and the previous result is kept.
        if (Enum.IsDefined(typeof(DialogResult), value))
          m_DialogResult = value;
      }
    }

    /// <summary>
    /// Indicates whether the control should notify a Form that it is the default button.
    /// </summary>
    public void NotifyDefault(bool value)
    {
      // Just ignore this function. It is not needed for this control.
    }

    /// <summary>
    /// Triggers the PerformClick event for this control.
    /// </summary>
    public void PerformClick()
    {
      // Passing nulls works because the click handler reads neither argument. Clicked is raised
      // without changing mouseDown.
      ActionButton_MouseClick(null, null);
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
        textBrush.Dispose();
        textFormat.Dispose();
      }
      base.Dispose( disposing );
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();

      this.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);

      this.ForeColor = Color.FromArgb(51, 51, 51);
      
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ActionButton_MouseDown);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ActionButton_MouseMove);
      this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ActionButton_MouseClick);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.ActionButton_Paint);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ActionButton_MouseUp);

      this.ResumeLayout(false);
    }

    #endregion
  }
  #endregion
}
