using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System.Drawing.Imaging;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// A 768x523 big render panel.
	/// On this panel only background images can be rendered.
	/// Draggable controls are always on top of this panel.
	/// </summary>
	public class ViewPanel : UserControl
	{
		#region Public Events

		/// <summary>
		/// Fires whenever the state of the underlying DCUI state machine needs to be
		/// changed. This might not happen until the user releases the mouse button
		/// on this control. Listeners need to handle this by setting their state machine to the
		/// supplied new state.
		/// </summary>
		public event StateChangeEventHandler StateChangeEvent;

		#endregion
		#region Private Internal Logic

		public ViewPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// DeviceOverview is one shared instance. Each ViewPanel subscribes to it, so every
			// panel built receives its click and roll-over events.
			this.InitializeDeviceOverview();
		}

		private void InitializeDeviceOverview()
		{
			this.deviceOverview = DeviceOverview.GetInstance();
			this.deviceOverview.Location = new System.Drawing.Point(264, 1);
			this.deviceOverview.Name = "deviceOverview";
			this.deviceOverview.TabIndex = 2;
			this.deviceOverview.Text = "deviceOverview1";
			this.deviceOverview.DeviceClicked += new DeviceOverview.DeviceOverviewClickedHandler(deviceOverview_DeviceClicked);
			this.deviceOverview.DeviceRollOver += new DeviceOverview.DeviceOverviewRollOverHandler(deviceOverview_DeviceRollOver);
		}
		#endregion
		#region Public Visual Constructor

		/// <summary>
		/// BackgroundImage override to make sure refreshing happens and the background
		/// image is transparent for any transparent pixels.
		/// </summary>
		public override Image BackgroundImage
		{
			set
			{
				base.BackgroundImage = value;
				// The region is rebuilt from the image so that transparent pixels are cut out of
				// the control's shape.
				this.Region = TransparencyRegion.CreateFrom(this.BackgroundImage);
			}
		}

		/// <summary>
		/// Sets the ScrollingText.Text to the supplied ID.
		/// </summary>
		[Category("ViewPanel"), Description("The ID of the info text to show.")]
		public TextAssets.ID InfoText
		{
			set
			{
				this.infoText.DisplayTextID(value);
			}
		}
		#endregion
		#region State Management

		protected void ChangeState(MainWindow.DCUIState newState)
		{
			if(this.StateChangeEvent != null)
			{
				// Listeners are called synchronously on the caller's thread.
				this.StateChangeEvent(newState);
			}
		}

		/// <summary>
		/// Turn visibility of this panel on and off.
		/// </summary>
		public virtual bool Active
		{
			get{return this.Visible;}
			set
			{
				// Adding the shared overview moves it from whichever panel held it before.
				// Deactivating a panel does not remove it.
				if(value)
				{
					// add DeviceOverview menu as a child control to this ViewPanel
					this.Controls.Add(this.deviceOverview);
				}
				else
				{
					// remove ViewPanel info text when no longer visible
					this.InfoText = TextAssets.ID.None;
				}
				this.Visible = value;
			}
		}
		#endregion
		#region Visual Event Handling

		/// <summary>
		/// An override to provide transparency for any background image that has 1-bit transparency (any transparent pixels).
		/// </summary>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Source and destination rectangles are equal, so the image is drawn unscaled from the
			// panel's origin. Without a BackgroundImage the base paints the back colour.
			if (this.BackgroundImage == null)
			{
				base.OnPaintBackground(pevent);
				return;
			}
			pevent.Graphics.DrawImage(this.BackgroundImage, pevent.ClipRectangle, pevent.ClipRectangle, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Method to handle a DeviceClicked event.
		/// </summary>
		/// <param name="deviceData">the device that was clicked</param>
		protected virtual void deviceOverview_DeviceClicked(DeviceData deviceData)
		{
		}

		/// <summary>
		/// Method to handle an DeviceRollOver event.
		/// </summary>
		/// <param name="deviceData">the device that was hovered over</param>
		protected virtual void deviceOverview_DeviceRollOver(DeviceData deviceData, DeviceOverview.RollOverEventType type)
		{
		}
		#endregion
		#region Visual Constructor

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.infoText = new ScrollingText();
			this.SuspendLayout();
			// 
			// infoText
			// 
			this.infoText.Location = new System.Drawing.Point(230, 492);
			this.infoText.MaximumSize = new System.Drawing.Size(537, 31);
			this.infoText.MinimumSize = new System.Drawing.Size(537, 31);
			this.infoText.Name = "infoText";
			this.infoText.Size = new System.Drawing.Size(537, 31);
			this.infoText.TabIndex = 1;
			this.infoText.Text = "scrollingText1";
			this.infoText.Font = new System.Drawing.Font("Zentevik Screen Font 4", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			// 
			// ViewPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.infoText);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Name = "ViewPanel";
			this.Size = new System.Drawing.Size(768, 523);
			this.ResumeLayout(false);
		}
		#endregion
		#region Visual Control Declarations
		protected DeviceOverview deviceOverview;
		private System.ComponentModel.IContainer components;
		protected ScrollingText infoText;
		#endregion
	}
}
