/*
 * Draws a fixed-size overview of devices placed around a central monitor and figure, and lets the
 * user hover over, click and drag them between nine compass zones. Each device is an
 * OverviewDevice that holds its DeviceData, its centre point and its fade, pulse and frame state.
 * deviceArray sets the paint and hit-test order, and animatedDeviceArray feeds a 20 ms timer that
 * advances and repaints each entry until its animation ends. Zone slots are reference-counted in
 * devicePositionCounters, so devices spread over the predefined points in devicePositionBases. A
 * drop in configuration mode reallocates slots and swaps displaced devices into the old zone; it
 * can then lock the device until the host answers DeviceMoveRequest through DeviceMoveResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using Zentevik.velbeLio.DirectControlUI.Properties;

namespace Zentevik.velbeLio.DirectControlUI
{
	public class DeviceOverview : Control
	{
		#region Private constants
		// Component bounds constants.
		private const int CONTROL_WIDTH  = 504;
		/// <summary>
		/// Width and height are applied as Size, MinimumSize and MaximumSize, so the control cannot
		/// be resized.
		/// </summary>
		private const int CONTROL_HEIGHT = 492;

		// Background image constants.
		private const int MONITOR_IMAGE_X = 202;
		/// <summary>
		/// Top-left corners of the monitor and figure images, which every paint draws after the
		/// devices so they stay above them.
		/// </summary>
		private const int MONITOR_IMAGE_Y = 137;

		private const int FIGURE_IMAGE_X = 215;
		private const int FIGURE_IMAGE_Y = 249;

		private const int SUBWOOFER_X = 367;
		private const int SUBWOOFER_Y = 36;

		// Dragging constants.
		private const int INVALID_DROP_X_OFFSET =  15;
		/// <summary>
		/// Offset from a dragged device's centre to the top-left of the invalid-drop image: 15 px
		/// right and 35 px up.
		/// </summary>
		private const int INVALID_DROP_Y_OFFSET = -35;

		/// <summary>
		/// Clamp range for a dragged device's centre in client pixels; a pointer at (0, 500) with a
		/// zero grab offset gives a centre of (26, 478).
		/// </summary>
		private const int DEVICE_DRAG_X_MIN =  26;
		private const int DEVICE_DRAG_X_MAX = 477;
		private const int DEVICE_DRAG_Y_MIN =  56;
		private const int DEVICE_DRAG_Y_MAX = 478;

		/// <summary>
		/// Pointer travel in pixels needed after mouse-down before a press becomes a drag; shorter
		/// moves never set deviceDragActive.
		/// </summary>
		private const int DEVICE_DRAG_SAFE_ZONE = 5;

		// Animation constants.
		private const int ANIMATION_TIMER_PERIOD = 20;

		/// <summary>
		/// Candidate centre points for each zone, indexed by the DeviceLocation value; zones 2, 6
		/// and 8 have nine points and the rest have twelve. AllocateDeviceCentrePoint hands them
		/// out least-used first, so later entries in a row are reached only once the earlier ones
		/// hold as many devices. Each row is matched by one counter row in devicePositionCounters,
		/// and a slot can be released only when a point exactly equals one of these.
		/// </summary>
		private static Point[][] devicePositionBases = {
							// 0
							new Point[]{new Point(252, 170), new Point(182,  70), new Point(322,  70),
										new Point(212, 120), new Point(292, 120), new Point(252,  70),
										new Point(267, 175), new Point(197,  75), new Point(337,  75),
										new Point(227, 125), new Point(307, 125), new Point(267,  75)},

							// 1
							new Point[]{new Point(356, 210), new Point(426, 195), new Point(376, 160),
										new Point(446, 145), new Point(396, 110), new Point(466,  95),
										new Point(341, 215), new Point(411, 200), new Point(361, 165),
										new Point(431, 150), new Point(381, 115), new Point(451, 100)},

							// 2
							new Point[]{new Point(381, 275), new Point(461, 255), new Point(461, 295),
										new Point(396, 280), new Point(476, 260), new Point(476, 300),
										new Point(411, 285), new Point(491, 265), new Point(491, 305)},

							// 3
							new Point[]{new Point(356, 345), new Point(426, 360), new Point(376, 395),
										new Point(446, 410), new Point(396, 445), new Point(466, 460),
										new Point(341, 350), new Point(411, 365), new Point(361, 400),
										new Point(431, 415), new Point(381, 450), new Point(451, 465)},

							// 4
							new Point[]{new Point(252, 370), new Point(212, 410), new Point(292, 410),
										new Point(182, 450), new Point(252, 450), new Point(322, 450),
										new Point(262, 370), new Point(202, 410), new Point(302, 410),
										new Point(172, 450), new Point(262, 450), new Point(332, 450)},

							// 5
							new Point[]{new Point(150, 345), new Point( 80, 360), new Point(130, 395),
										new Point( 60, 410), new Point(110, 445), new Point( 40, 460),
										new Point(135, 350), new Point( 65, 365), new Point(115, 400),
										new Point( 45, 415), new Point( 95, 450), new Point( 25, 465)},

							// 6
							new Point[]{new Point(125, 275), new Point( 35, 255), new Point( 35, 295),
										new Point(140, 280), new Point( 50, 260), new Point( 50, 300),
										new Point(155, 285), new Point( 65, 265), new Point( 65, 305)},

							// 7
							new Point[]{new Point(150, 210), new Point( 80, 195), new Point(130, 160),
										new Point( 60, 145), new Point(110, 110), new Point( 40,  95),
										new Point(135, 215), new Point( 65, 200), new Point(115, 165),
										new Point( 45, 150), new Point( 95, 115), new Point( 25, 100)},

							// 8
							new Point[]{new Point(252, 250), new Point(202, 300), new Point(302, 300),
										new Point(267, 255), new Point(217, 305), new Point(317, 305),
										new Point(282, 260), new Point(232, 310), new Point(332, 310)}};
		#endregion

		#region Private variables
		// Device drop regions.
		private Region[] deviceDropRegions;

		// Device positions.
		private int[][] devicePositionCounters;

		// Background image.
		private Image monitorImage;
		/// <summary>
		/// The image areas take the sizes of the resource images, so replacing an image keeps its
		/// top-left anchor and changes only its extent.
		/// </summary>
		private Image figureImage;
		private Rectangle monitorArea;
		private Rectangle figureArea;
		private Rectangle subwooferArea;

		private Image invalidDeviceDropImage;

		// Animation.
		private ArrayList deviceArray;			// Array of OverviewDevice objects
		/// <summary>
		/// deviceArray order is paint order: later entries draw on top, and hit tests scan the list
		/// backwards. animatedDeviceArray holds devices whose AnimationTick still has work.
		/// AnimateDevice keeps it free of duplicates, and the timer removes entries as they finish.
		/// Each list is locked on itself wherever it is read or changed.
		/// </summary>
		private ArrayList animatedDeviceArray;	// Array of OverviewDevice objects

		// Device drag.
		private OverviewDevice deviceUnderCursor;
		/// <summary>
		/// Changed only on enter and leave transitions found by CheckSubwooferCursorMove.
		/// </summary>
		private bool subwooferUnderCursor;

		/// <summary>
		/// Centre minus pointer at mouse-down; adding it to later pointer positions keeps the grab
		/// point under the cursor.
		/// </summary>
		private Point deviceDragOffset;
		/// <summary>
		/// Slot point and zone the dragged device held at mouse-down. They are used to release its
		/// slot, to snap it back on an invalid drop, and to restore it when a move is refused.
		/// </summary>
		private Point deviceDragOriginalCentrePoint;
		private DeviceLocation deviceDragOriginalPosition;

		/// <summary>
		/// deviceDragActive turns true only once the pointer passes DEVICE_DRAG_SAFE_ZONE;
		/// deviceDropValid decides whether a release moves the device or snaps it back.
		/// </summary>
		private bool deviceDragActive;
		private bool deviceDropValid;
		/// <summary>
		/// True while a DeviceMoveRequest awaits DeviceMoveResponse; mouse-down and drag handling
		/// ignore the hovered device until it clears.
		/// </summary>
		private bool deviceDragLockout;

		/// <summary>
		/// Device last passed to the DeviceRollOver handler, or null after a Remove event;
		/// DeviceRemoved checks it so that a Remove is sent when that device disappears.
		/// </summary>
		private OverviewDevice lastRollOverDevice;

		// Notification event.
		private DeviceOverContentChanged contentChanged;
		/// <summary>
		/// Passed to ContentChanged subscribers; raised by AddDevice, DeviceRemoved, and a move
		/// that completes or is confirmed.
		/// </summary>
		public enum ChangeType { Added, Moved, Removed };
		public delegate void DeviceOverContentChanged(ChangeType type);
		[Category("DeviceOverview")]
		[Description("Occurs when a device in the overview is added, moved or removed.")]
		public event DeviceOverContentChanged ContentChanged
		{
			// Synchronized accessors lock on this instance while the delegate is combined or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { contentChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { contentChanged -= value; }
		}

		// Device clicked event.
		public delegate void DeviceOverviewClickedHandler(DeviceData deviceData);
		/// <summary>
		/// Raised only for a click on the current segment of the hovered device, and only when
		/// clicking is allowed for it; see DeviceOverview_MouseClick.
		/// </summary>
		private DeviceOverviewClickedHandler deviceClicked;
		[Category("DeviceOverview")]
		[Description("Occurs when a device in the overview is clicked by the mouse.")]
		public event DeviceOverviewClickedHandler DeviceClicked
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { deviceClicked += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { deviceClicked -= value; }
		}

		// Device roll over event.
		public enum RollOverEventType { In, Out, Remove };
		/// <summary>
		/// Receives the hovered device's data with In or Out as the pointer crosses devices or
		/// WallWasher segments, and null data with Remove when the last reported device is removed.
		/// </summary>
		public delegate void DeviceOverviewRollOverHandler(DeviceData deviceData, RollOverEventType type);
		private DeviceOverviewRollOverHandler deviceRollOver;
		[Category("DeviceOverview")]
		[Description("Occurs when the cursor is moved over or out of a device in the overview.")]
		public event DeviceOverviewRollOverHandler DeviceRollOver
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { deviceRollOver += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { deviceRollOver -= value; }
		}

		// Device move request event.
		public delegate void DeviceOverviewMoveRequestHandler(DeviceData deviceData);
		/// <summary>
		/// With a handler attached, a drop locks the device until the host calls
		/// DeviceMoveResponse; while locked it pulses and ignores hover and clicks. With no
		/// handler, the move is final at once.
		/// </summary>
		private DeviceOverviewMoveRequestHandler deviceMoveRequest;
		[Category("DeviceOverview")]
		[Description("Occurs when a device has been moved in the overview and requires confirmation. This event must resultBuilder in a call to the DeviceMoveResponse() method.")]
		public event DeviceOverviewMoveRequestHandler DeviceMoveRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { deviceMoveRequest += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { deviceMoveRequest -= value; }
		}

		// Scene animation.
		private ScenesList.SceneAnimatedState sceneAnimatedState;

		// Active scene.
		private int sceneID;

		// Mode.
		public enum OverviewMode { SceneSettings, DeviceConfiguration };
		/// <summary>
		/// Starts as DeviceConfiguration; dragging works only in that mode, and labels appear only
		/// in SceneSettings.
		/// </summary>
		private OverviewMode mode;

		// Device test mode.
		private bool deviceTestModeActive;
		
		// Singleton.
		private static DeviceOverview instance;

		// Device database.
		private DeviceDatabase database;

		// Animation timer.
		private System.Windows.Forms.Timer animationTimer;
		#endregion

		#region Public members
		/// <summary>
		/// Write-only. While true, MouseMove enters no new device in any mode, and AllowDeviceEnter
		/// refuses every device in DeviceConfiguration mode.
		/// </summary>
		public bool DeviceTestModeActive
		{
			set { deviceTestModeActive = value; }
		}

		[Category("DeviceOverview")]
		[Description("Sets or gets the overview mode.")]
		public OverviewMode Mode
		{
			// Labels appear only in SceneSettings, and BoundingRectangle depends on the mode, so
			// all devices are repainted on a change, with the bounds of the old mode and the new.
			set
			{
				if (mode != value)
				{
					InvalidateAllDevices();
					mode = value;
					InvalidateAllDevices();
				}
			}

			get { return mode; }
		}


		// Singleton accessor.
		public static DeviceOverview GetInstance()
		{
			// Creates the overview on first use; the constructor also sets instance itself before
			// it loads devices.
			if (instance == null)
			{
				instance = new DeviceOverview();
			}
			return instance;
		}


		// Protected constructor for singleton.
		protected DeviceOverview()
		{
			// Set first: AddDevice in InitializeData reaches GetInstance for devices already
			// registered, which would otherwise build overviews without end.
			instance = this;
			// InitializeComponent must run first because it creates animationTimer, whose Interval
			// InitializeVisuals sets. InitializeVisuals in turn creates the lists and counters
			// that AddDevice in InitializeData needs.
			InitializeComponent();
			InitializeVisuals();
			InitializeData();
		}
		#endregion


		#region Private members
		private void InitializeData()
		{
			// Subscribes to added and removed devices, then replays the devices already marked for
			// the overview through AddDevice, so each gets a slot and raises an Added
			// notification.
			Database = DeviceDatabase.GetInstance();

			Database.VisibleDevices.DeviceAddedEvent   += new DeviceAddedEventHandler(AddDevice);
			Database.VisibleDevices.DeviceRemovedEvent += new DeviceRemovedEventHandler(DeviceRemoved);

			List<DeviceData> restoreDevices = Database.VisibleDevices.GetOverviewDevices();
			foreach (DeviceData deviceData in restoreDevices)
			{
				AddDevice(deviceData);
			}
		}

		/// <summary>
		/// Releases the removed device's slot, clears its hover state and drops it from both lists.
		/// If the device is being dragged, the slot to free is the one recorded at mouse-down,
		/// because its CentrePoint then follows the pointer and matches no slot. Leave and Remove
		/// roll-over events go through Control.Invoke, so they run on the thread that owns the
		/// control.
		/// </summary>
		private void DeviceRemoved(DeviceData deviceData)
		{
			OverviewDevice overviewDevice = FindOverviewDevice(deviceData);
			if (overviewDevice == null)
			{
				DCTools.Log(DCTools.ReportType.Other, "Request to remove an unrecognized device: {0}.", deviceData);
				return;  // safe as we couldn't find it
			}

			if (overviewDevice == deviceUnderCursor)
			{
				if (deviceDragActive)
				{
					deviceDragActive = false;
					DeallocateDeviceCentrePoint(deviceDragOriginalPosition, deviceDragOriginalCentrePoint);
				}
				else
				{
					DeallocateDeviceCentrePoint(overviewDevice.deviceData.Location, overviewDevice.CentrePoint);
				}

				DoDeviceLeaveEventDelegate doDeviceLeaveEvent = new DoDeviceLeaveEventDelegate(DoDeviceLeaveEvent);
				// DoDeviceLeaveEvent fades the device out, resets the cursor and sends an Out
				// roll-over before the device leaves the lists.
				Invoke(doDeviceLeaveEvent, new object[]{overviewDevice});
			}
			else
			{
				DeallocateDeviceCentrePoint(overviewDevice.deviceData.Location, overviewDevice.CentrePoint);
			}

			if (overviewDevice == lastRollOverDevice)
			{
				RollOverRemoveHandler rollOverRemove = new RollOverRemoveHandler(DoRollOverRemoveEvent);
				Invoke(rollOverRemove);
			}

			// Taken out of the tick list first, so later timer ticks no longer advance it.
			lock (animatedDeviceArray)
			{
				animatedDeviceArray.Remove(overviewDevice);
			}

			lock (deviceArray)
			{
				deviceArray.Remove(overviewDevice);
			}
			// Invalidate uses the device's last bounds, so the area it covered is repainted
			// without it, since paint no longer finds it in deviceArray.
			Invalidate(overviewDevice);

			// Content change notification.
			if (contentChanged != null)
			{
				contentChanged(ChangeType.Removed);
			}
		}

		private void DeviceChanged(DeviceData deviceData)
		{
		}

		private DeviceDatabase Database
		{
			set { database = value; }
			get { return database; }
		}


		// Private methods.
		private void InitDeviceDropRegions()
		{
			// Builds nine drop regions as polygons that share vertices and together cover the 504
			// x 492 client area. Region i stands for DeviceLocation value i, and region 8 is the
			// central octagon. Example: (252, 100) lies in region 0, whose left and right edges at
			// y = 100 pass through about x = 138 and x = 366.
			int REGION_NUM = 9;

			Point[][] positions = new Point[][] {
			// 0
									new Point[]{new Point( 73, 0), new Point(431, 0),			// TL, TR
												new Point(287, 223), new Point(217, 223)},		// BR, BL

			// 1
									new Point[]{new Point(431, 0), new Point(503, 0),			// TL', TR
												new Point(503, 211), new Point(341, 254),		// RTR, RBR
												new Point(287, 223)},							// BL'
			// 2
									new Point[]{new Point(341, 254), new Point(503, 211),		// LT, RT
												new Point(503, 345), new Point(346, 302)},		// RBR, LB
			// 3
									new Point[]{new Point(346, 302), new Point(503, 345),		// LT', RT
												new Point(503, 491), new Point(390, 491),		// RB, BR
												new Point(293, 340)},							// LB'
			// 4
									new Point[]{new Point(293, 340), new Point(390, 491),		// RT', BR
												new Point(114, 491), new Point(211, 340)},

			// 5
									new Point[]{new Point(158, 302), new Point(211, 340),		// LT, RT
												new Point(114, 491), new Point(0, 491),			// BR, BL
												new Point(0, 345)},								// LB
			// 6
									new Point[]{new Point(0, 211), new Point(163, 254),			// LT, RT
												new Point(158, 302), new Point(0, 345)},
			// 7
									new Point[]{new Point(0, 0), new Point(73, 0),				// TL, TR
												new Point(217, 223), new Point(163, 254),
												new Point(0, 211)},
			// 8
									new Point[]{new Point(217, 223), new Point(287, 223),		// TL, TR
												new Point(341, 254), new Point(346, 302),		// RT, RB
												new Point(293, 340), new Point(211, 340),		// BR, BL
												new Point(158, 302), new Point(163, 254)}}; 	// LB, LT

			deviceDropRegions = new Region[REGION_NUM];
			for (int i = 0; i < REGION_NUM; ++i)
			{
				GraphicsPath gp = new GraphicsPath();
				// AddPolygon closes each path, so each list gives its corners once, in order
				// around the shape.
				gp.AddPolygon(positions[i]);
				deviceDropRegions[i] = new Region(gp);
			}
		}

		private void InitDevicePositionCounters()
		{
			int NUM = 9;

			devicePositionCounters = new int[NUM][];
			for (int i = 0; i < NUM; ++i)
			{
				// One counter per candidate point of each zone, all starting at zero; the rows
				// take their lengths from devicePositionBases so the two tables stay parallel.
				devicePositionCounters[i] = new int[devicePositionBases[i].GetLength(0)];
			}
		}

		private void InitializeVisuals()
		{
			// UserPaint, AllPaintingInWmPaint and DoubleBuffer make the control draw everything
			// itself in one buffered pass, so overlapping device images and per-tick repaints
			// appear without flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			this.BackColor = Color.Red;
			this.BackgroundImage = Resources.overview_bg;
			Size = new Size(CONTROL_WIDTH, CONTROL_HEIGHT);
			MaximumSize = Size;
			MinimumSize = Size;

			monitorImage = Resources.overview_monitor;
			monitorArea = new Rectangle(MONITOR_IMAGE_X, MONITOR_IMAGE_Y, monitorImage.Width, monitorImage.Height);
			figureImage = Resources.overview_figure;
			figureArea = new Rectangle(FIGURE_IMAGE_X, FIGURE_IMAGE_Y, figureImage.Width, figureImage.Height);

			invalidDeviceDropImage = Resources.overview_invalid_drop;

			mode = OverviewMode.DeviceConfiguration;
			deviceArray = new ArrayList();
			animatedDeviceArray = new ArrayList();

			InitDevicePositionCounters();

			deviceUnderCursor = null;
			subwooferUnderCursor = false;

			deviceDragActive = false;
			deviceDropValid = false;
			deviceDragLockout = false;

			sceneAnimatedState = ScenesList.SceneAnimatedState.NotAnimated;

			lastRollOverDevice = null;

			// 20 ms between ticks is about 50 ticks per second, so a 10-step highlight fade lasts
			// about 200 ms.
			animationTimer.Interval = ANIMATION_TIMER_PERIOD;

			InitDeviceDropRegions();

			deviceTestModeActive = false;
		}

		/// <summary>
		/// Copies only the clipped part of the background image at the same coordinates, without
		/// calling the base method, so a device repaint redraws a small patch rather than the whole
		/// control.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Overridden so no transparent screen capture takes place.
			pevent.Graphics.DrawImage(BackgroundImage, pevent.ClipRectangle, pevent.ClipRectangle, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Returns the least-used point of a zone and counts one more device on it. The scan starts
		/// with slot 0 and changes its choice only on a strictly smaller count, so ties go to the
		/// lowest index. Example: zone 2 with counters {1, 1, 1, 0, 0, ...} gives slot 3, point
		/// (396, 280), whose counter then becomes 1. Counters have no cap, so further devices share
		/// points once every slot is taken.
		/// </summary>
		private Point AllocateDeviceCentrePoint(DeviceLocation position)
		{
			// Get occupied point with fewest repeats.
			int index = (int)position;
			int maxCount = devicePositionCounters[index].GetLength(0);

			int i;
			int all = 0;
			int min = devicePositionCounters[index][all];
			for (i = 0; i < maxCount; ++i)
			{
				if (devicePositionCounters[index][i] < min)
				{
					all = i;
					min = devicePositionCounters[index][i];
				}
			}

			// Assign occupied point and return it.
			++devicePositionCounters[index][all];
			return devicePositionBases[index][all];
		}

		/// <summary>
		/// Re-reserves one exact point, as when a refused move is undone; a point that is not among
		/// the zone's candidates changes no counter.
		/// </summary>
		private void AllocateDeviceCentrePoint(DeviceLocation position, Point centrePoint)
		{
			// Get occupied point.
			int index = (int)position;
			int maxCount = devicePositionCounters[index].GetLength(0);

			int i;
			for (i = 0; i < maxCount; ++i)
			{
				if (devicePositionBases[index][i].Equals(centrePoint))
				{
					// Assign occupied point and return.
					++devicePositionCounters[index][i];
					return;
				}
			}
		}

		/// <summary>
		/// Undoes one allocation of the given point in that zone. The point must exactly equal a
		/// candidate, so callers pass the zone and point the device held when it was allocated, not
		/// a drag position. A point matching no candidate leaves the counters as they are.
		/// </summary>
		private void DeallocateDeviceCentrePoint(DeviceLocation position, Point centrePoint)
		{
			// Get occupied point.
			int index = (int)position;
			int maxCount = devicePositionCounters[index].GetLength(0);

			int i;
			for (i = 0; i < maxCount; ++i)
			{
				if (devicePositionBases[index][i].Equals(centrePoint))
				{
					// Unassign occupied point and return.
					--devicePositionCounters[index][i];
					return;
				}
			}
		}

		/// <summary>
		/// Gives the new device the least-used point of its zone and appends it, so it paints on
		/// top and hit tests find it first.
		/// </summary>
		public void AddDevice(DeviceData deviceData)
		{
			Point centrePoint = AllocateDeviceCentrePoint(deviceData.Location);
			OverviewDevice overviewDevice = new OverviewDevice(deviceData, centrePoint);

			lock (deviceArray)
			{
				deviceArray.Add(overviewDevice);
			}

			Invalidate(overviewDevice);

			// Content change notification.
			if (contentChanged != null)
			{
				contentChanged(ChangeType.Added);
			}
		}

		/// <summary>
		/// Starts or stops the looping test animation of one device. For a WallWasher, the selected
		/// light becomes the visible segment before the fade-in, so the animated strip matches that
		/// light.
		/// </summary>
		public void SetDeviceAnimation(DeviceData deviceData, bool animate)
		{
			OverviewDevice overviewDevice = FindOverviewDevice(deviceData);
			if (overviewDevice == null)
			{
				DCTools.Log(DCTools.ReportType.Important, "Request to set unknown (retracted?) device animation to {0}: {1}", animate, deviceData);
				return;
			}

			if (animate)
			{
				// WallWasher specific code. Not pretty, but it works.
				if (overviewDevice.deviceData.Type == DeviceType.WallWasher)
				{
					overviewDevice.SegmentIndex = (int)((WallWasherDeviceData)deviceData).SelectedLight;
				}

				overviewDevice.TestAnimationActive = true;
				overviewDevice.FadeIn();
				AnimateDevice(overviewDevice);
			}
			else
			{
				overviewDevice.TestAnimationActive = false;
				// Stopping clears the flag and starts a fade-out; the device is still in the tick
				// list, since test mode kept AnimationTick returning true, and it leaves once its
				// ticks report nothing left.
				overviewDevice.FadeOut();
			}
		}

		/// <summary>
		/// Advances each animating device by one tick. The index moves on only when the current
		/// entry stays, because RemoveAt shifts later entries down. Each device is invalidated even
		/// on its last tick, so its final state is drawn. The timer stops when the list empties,
		/// and AnimateDevice restarts it.
		/// </summary>
		private void animationTimer_Tick(object sender, EventArgs eventArgs)
		{
			int i = 0;

			// One animation tick each time the timer elapses.
			lock (animatedDeviceArray)
			{
				while (i < animatedDeviceArray.Count)
				{
					OverviewDevice device = (OverviewDevice)animatedDeviceArray[i];
					if (!device.AnimationTick())
					{
						animatedDeviceArray.RemoveAt(i);
					}
					else
					{
						++i;
					}
					Invalidate(device);
				}
				if (animatedDeviceArray.Count == 0)
				{
					animationTimer.Stop();
				}
			}
		}

		/// <summary>
		/// Repaints the device's BoundingRectangle, which includes its label in SceneSettings mode;
		/// a null device is logged and ignored.
		/// </summary>
		private void Invalidate(OverviewDevice device)
		{
			if (device == null)
			{
				DCTools.Log(DCTools.ReportType.Error, "Invalidate(null) called.");
				return;
			}

			Invalidate(device.BoundingRectangle);
		}


		/// <summary>
		/// Used when a mode or scene change alters what every device draws.
		/// </summary>
		private void InvalidateAllDevices()
		{
			lock (deviceArray)
			{
				foreach (OverviewDevice device in deviceArray)
				{
					Invalidate(device);
				}
			}
		}


		/// <summary>
		/// Maps a client point to the zone whose drop region contains it. Regions are tested in
		/// order, so a point on a shared edge goes to the lowest index, and a point inside no
		/// region yields Center.
		/// </summary>
		private DeviceLocation FindCompassPosition(Point point)
		{
			DeviceLocation compass = DeviceLocation.Center;

			int REGION_NUM = deviceDropRegions.GetLength(0);
			for (int i = 0; i < REGION_NUM; ++i)
			{
				if (deviceDropRegions[i].IsVisible(point))
				{
					compass = (DeviceLocation)i;
					break;
				}
			}

			return compass;
		}

		/// <summary>
		/// Puts the dragged device into the least-used slot of newPosition, then moves every other
		/// device of newPosition into the zone the dragged device left.
		/// </summary>
		private void MoveDraggedDevice(DeviceLocation newPosition)
		{
			// Free up old position.
			DeallocateDeviceCentrePoint(deviceDragOriginalPosition, deviceDragOriginalCentrePoint);

			// Set up new position.
			Point newCentrePoint = AllocateDeviceCentrePoint(newPosition);

			// Swap devices.
			DeviceLocation targetPosition = FindCompassPosition(deviceDragOriginalCentrePoint);
			// targetPosition is the zone holding the slot point the device left, read before the
			// device moves. When the drop lands in that same zone, nothing is swapped, and the
			// device only changes slots.
			deviceUnderCursor.CentrePoint = newCentrePoint;
			deviceUnderCursor.deviceData.Location = newPosition;
			lock (deviceArray)
			{
				foreach (OverviewDevice overviewDevice in deviceArray)
				{
					// Each displaced device gives up its old slot and takes the least-used slot of
					// the target zone. The invalidation before the move repaints where it was, and
					// the one after repaints where it lands.
					if ((overviewDevice != deviceUnderCursor) && (newPosition != targetPosition) && (overviewDevice.deviceData.Location == newPosition))
					{
						DeallocateDeviceCentrePoint(overviewDevice.deviceData.Location, overviewDevice.CentrePoint);
						Invalidate(overviewDevice);
						overviewDevice.deviceData.Location = targetPosition;
						overviewDevice.CentrePoint = AllocateDeviceCentrePoint(targetPosition);
						Invalidate(overviewDevice);
					}
				}
			}

			// Bring new device to front in list after a sort of move.
			lock (deviceArray)
			{
				// Moving the dragged device to the end of the list paints it above the others and
				// makes hit tests find it first.
				deviceArray.Remove(deviceUnderCursor);
				deviceArray.Add(deviceUnderCursor);
			}
		}

		/// <summary>
		/// Called by the host after DeviceMoveRequest, and does nothing unless a move is pending.
		/// Acceptance only raises Moved. Refusal releases the device's new slot, re-reserves its
		/// exact original point and puts it back in its original zone; each device located in the
		/// zone it leaves then gives up its slot and takes that zone's least-used one. Either way,
		/// the device is unlocked and the lockout cleared.
		/// </summary>
		public void DeviceMoveResponse(DeviceData deviceData, bool acceptMove)
		{
			if (deviceDragLockout)
			{
				OverviewDevice overviewDevice = FindOverviewDevice(deviceData);
				if (overviewDevice != null)
				{
					if (acceptMove == false)
					{
						// Free up new position.
						DeallocateDeviceCentrePoint(overviewDevice.deviceData.Location, overviewDevice.CentrePoint);

						// Set up old position.
						AllocateDeviceCentrePoint(deviceDragOriginalPosition, deviceDragOriginalCentrePoint);

						// Swap devices.
						DeviceLocation targetPosition = FindCompassPosition(overviewDevice.CentrePoint);
						// targetPosition was read from the new centre before that centre is
						// overwritten here.
						overviewDevice.CentrePoint = deviceDragOriginalCentrePoint;
						overviewDevice.deviceData.Location = deviceDragOriginalPosition;
						lock (deviceArray)
						{
							foreach (OverviewDevice ovdev in deviceArray)
							{
								if (ovdev.deviceData.Location == targetPosition)
								{
									DeallocateDeviceCentrePoint(ovdev.deviceData.Location, ovdev.CentrePoint);
									Invalidate(ovdev);
									ovdev.CentrePoint = AllocateDeviceCentrePoint(targetPosition);
									Invalidate(ovdev);
								}
							}
						}
					}
					else if (contentChanged != null)
					{
						contentChanged(ChangeType.Moved);
					}
					overviewDevice.DragUnlock();
				}
				deviceDragLockout = false;
				// For an unknown device overviewDevice is null, and Invalidate then only logs.
				Invalidate(overviewDevice);
			}
		}

		/// <summary>
		/// Adds a device to the tick list at most once and starts the timer if it is stopped;
		/// callers set the device's fade or pulse state first, so the ticks have something to
		/// advance.
		/// </summary>
		private void AnimateDevice(OverviewDevice device)
		{
			lock (animatedDeviceArray)
			{
				// Add device to the list of animating devices if it isn't already present.
				if (animatedDeviceArray.Contains(device) == false)
				{
					animatedDeviceArray.Add(device);
				}
			}
			// Start animation if not already running.
			if (animationTimer.Enabled == false)
			{
				animationTimer.Start();
			}
		}

		/// <summary>
		/// With a DeviceMoveRequest handler attached, drags and the device itself are locked before
		/// the request is raised. The handler may call DeviceMoveResponse before it returns, so the
		/// locks must already be in place. With no handler, the move stands and only Moved is
		/// raised.
		/// </summary>
		private void ProcessDeviceMoveRequest(OverviewDevice device)
		{
			if (deviceMoveRequest != null)
			{
				deviceDragLockout = true;
				deviceUnderCursor.DragLock();
				// The call also starts the pulse, because a drag-locked device keeps AnimationTick
				// returning true.
				AnimateDevice(deviceUnderCursor);				// Dummy call so image is redrawn without drop shadow!
				deviceMoveRequest(device.deviceData);
			}
			else if (contentChanged != null)
			{
				contentChanged(ChangeType.Moved);
			}
		}

		/// <summary>
		/// Makes the device the hovered one, shows the hand cursor and fades its highlight in
		/// through the timer.
		/// </summary>
		private void DoDeviceEnterEvent(OverviewDevice device)
		{
			deviceUnderCursor = device;
			this.Cursor = Cursors.Hand;
			deviceUnderCursor.FadeIn();
			AnimateDevice(device);
		}

		private delegate void DoDeviceLeaveEventDelegate(OverviewDevice device);
		/// <summary>
		/// Fades the highlight out, clears the hovered device and reports Out to roll-over
		/// handlers; callers that still need deviceUnderCursor must use it before this call.
		/// </summary>
		private void DoDeviceLeaveEvent(OverviewDevice device)
		{
			device.FadeOut();

			deviceUnderCursor = null;
			Cursor = Cursors.Default;
			DoDeviceRollOverEvent(device, RollOverEventType.Out);
			AnimateDevice(device);
		}

		/// <summary>
		/// Records the grab state at mouse-down without starting a drag; DoDeviceDrag starts it
		/// once the pointer has moved far enough.
		/// </summary>
		private void DoDeviceDragSetup(Point mouseLocation)
		{
			deviceDragActive = false;
			deviceDropValid = false;
			deviceDragOriginalCentrePoint = deviceUnderCursor.CentrePoint;
			deviceDragOriginalPosition = deviceUnderCursor.deviceData.Location;
			deviceDragOffset = new Point(deviceDragOriginalCentrePoint.X - mouseLocation.X, deviceDragOriginalCentrePoint.Y - mouseLocation.Y);
		}

		private void CheckDropValidity()
		{
			deviceDropValid = true;
		}

		/// <summary>
		/// Applies the grab offset to the pointer, then clamps each axis to the drag limits.
		/// Example: offset (4, -6) and pointer (20, 300) give (24, 294), and X is then raised to
		/// 26.
		/// </summary>
		private Point CalculateDragCentrePoint(Point mouseLocation)
		{
			Point centrePoint = mouseLocation;
			centrePoint.Offset(deviceDragOffset);

			if (centrePoint.X < DEVICE_DRAG_X_MIN)
			{
				centrePoint.X = DEVICE_DRAG_X_MIN;
			}
			else if (centrePoint.X > DEVICE_DRAG_X_MAX)
			{
				centrePoint.X = DEVICE_DRAG_X_MAX;
			}

			if (centrePoint.Y < DEVICE_DRAG_Y_MIN)
			{
				centrePoint.Y = DEVICE_DRAG_Y_MIN;
			}
			else if (centrePoint.Y > DEVICE_DRAG_Y_MAX)
			{
				centrePoint.Y = DEVICE_DRAG_Y_MAX;
			}

			return centrePoint;
		}

		private void DoDeviceDrag(Point mouseLocation)
		{
			if (deviceDragActive == false)
			{
				// This is the distance from the pointer plus grab offset to the original centre,
				// which equals the pointer's travel since mouse-down. Example: 3 px right and 4 px
				// down gives 5, which meets DEVICE_DRAG_SAFE_ZONE and starts the drag; DragActive
				// then hides the highlight and the animation frame.
				double distance = Math.Sqrt(Math.Pow(mouseLocation.X - deviceDragOriginalCentrePoint.X + deviceDragOffset.X, 2.0) + Math.Pow(mouseLocation.Y - deviceDragOriginalCentrePoint.Y + deviceDragOffset.Y, 2.0));
				if (distance >= DEVICE_DRAG_SAFE_ZONE) 
				{
					deviceDragActive = true;
					deviceUnderCursor.DragActive();
				}
			}

			if (deviceDragActive)
			{
				// The bounds are taken before and after the move and joined, so one invalidation
				// both clears the old image and draws the new one.
				Rectangle dirtyArea = deviceUnderCursor.BoundingRectangle;

				deviceUnderCursor.CentrePoint = CalculateDragCentrePoint(mouseLocation);
				CheckDropValidity();

				dirtyArea = Rectangle.Union(dirtyArea, deviceUnderCursor.BoundingRectangle);
				// base.Invalidate takes the rectangle directly, because the private overload
				// expects a device.
				base.Invalidate(dirtyArea);
			}
		}

		/// <summary>
		/// Finishes a drag on mouse-up. An invalid drop puts the device back at its original point.
		/// A valid drop reads the zone under the new centre, moves the device there, raises the
		/// move request and then leaves the device. That order matters because the request still
		/// reads deviceUnderCursor, which the leave clears.
		/// </summary>
		private void DoDeviceDragEnd()
		{
			deviceDragActive = false;

			if (deviceUnderCursor == null)
			{
				DCTools.Log(DCTools.ReportType.Other, "deviceUnderCursor is null. See CCR506 Analysis Notes [07.02.06 13:43:43(analyst)]: for an explanation.");
				return;
			}

			OverviewDevice device = deviceUnderCursor;
			if (deviceDropValid == false)
			{
				deviceUnderCursor.CentrePoint = deviceDragOriginalCentrePoint;
				Point mouseLocation = this.PointToClient(Cursor.Position);
				// If the pointer is still over the restored device, its highlight returns at full
				// strength, since DragActive had cleared it.
				if (deviceUnderCursor.Contains(mouseLocation))
				{
					deviceUnderCursor.DragInactive();
				}
			}
			else
			{
				// Repaints where the device was dropped before MoveDraggedDevice gives it a slot
				// point; the Invalidate at the end repaints the slot.
				Invalidate(device);

				DeviceLocation compass = FindCompassPosition(deviceUnderCursor.CentrePoint);
				MoveDraggedDevice(compass);
				ProcessDeviceMoveRequest(deviceUnderCursor);
				DoDeviceLeaveEvent(deviceUnderCursor);
			}

			Invalidate(device);
		}

		private delegate void RollOverRemoveHandler();
		/// <summary>
		/// Wrapped in a parameterless delegate so DeviceRemoved can pass it to Control.Invoke.
		/// </summary>
		private void DoRollOverRemoveEvent()
		{
			DoDeviceRollOverEvent(null, RollOverEventType.Remove);
		}

		/// <summary>
		/// Forwards a roll-over to the handler and remembers the device; with no handler attached,
		/// lastRollOverDevice is left unchanged.
		/// </summary>
		private void DoDeviceRollOverEvent(OverviewDevice device, RollOverEventType type)
		{
			if (deviceRollOver != null)
			{
				DeviceData deviceData = null;
				if (device != null)
				{
					deviceData = device.deviceData;
				}
				deviceRollOver(deviceData, type);
				lastRollOverDevice = device;
			}
		}

		/// <summary>
		/// Callers have already checked ClickEnabled, AllowDeviceClick and the current segment.
		/// </summary>
		private void DoDeviceClickEvent(OverviewDevice device)
		{
			if (deviceClicked != null)
			{			
				deviceClicked(device.deviceData);
			}
		}

		/// <summary>
		/// Paints the devices in list order, skipping any whose bounds miss the clip rectangle. The
		/// dragged device comes last so it stays above the rest, and the monitor and figure go over
		/// everything. Labels are drawn only in SceneSettings while the scene is not animated.
		/// </summary>
		private void DeviceOverview_Paint(object sender, PaintEventArgs paintEvent)
		{
			Graphics g = paintEvent.Graphics;

			// "Derived" display mode.
			bool overviewEnabledLabels = ((mode == OverviewMode.SceneSettings) && (sceneAnimatedState == ScenesList.SceneAnimatedState.NotAnimated));

			// Devices.
			lock (deviceArray)
			{
				OverviewDevice dragDevice = null;
				int count = deviceArray.Count;
				for (int i = 0; i < count; ++i)
				{
					OverviewDevice device = (OverviewDevice)deviceArray[i];
					if (paintEvent.ClipRectangle.IntersectsWith(device.BoundingRectangle))
					{
						// The dragged device is held back and drawn after the loop with dragActive
						// true, which leaves out its shadow.
						if (deviceDragActive && (device == deviceUnderCursor))
						{
							dragDevice = device;
						}
						else
						{
							device.Paint(g, overviewEnabledLabels, false);
						}
					}
				}

				if (dragDevice != null)
				{
					dragDevice.Paint(g, overviewEnabledLabels, true);
					if (deviceDropValid == false)
					{
						// The invalid-drop image is placed 15 px right of and 35 px above the
						// dragged centre.
						Point centrePoint = dragDevice.CentrePoint;
						centrePoint.Offset(INVALID_DROP_X_OFFSET, INVALID_DROP_Y_OFFSET);
						g.DrawImage(invalidDeviceDropImage, centrePoint.X, centrePoint.Y, invalidDeviceDropImage.Width, invalidDeviceDropImage.Height);
					}
				}
			}

			// Monitor.
			g.DrawImage(monitorImage, monitorArea);

			// Figure
			g.DrawImage(figureImage, figureArea);
		}


		private void DoSubwooferEnterEvent()
		{
			subwooferUnderCursor = true;
		}

		private void DoSubwooferLeaveEvent()
		{
			subwooferUnderCursor = false;
		}

		/// <summary>
		/// Calls the enter or leave step only when containment changes, so repeated moves inside or
		/// outside the area do nothing.
		/// </summary>
		private void CheckSubwooferCursorMove(Point mouseLocation)
		{
			bool mouseHasEntered = subwooferArea.Contains(mouseLocation);
			if (mouseHasEntered && !subwooferUnderCursor)
			{
				DoSubwooferEnterEvent();
			}
			else if (!mouseHasEntered && subwooferUnderCursor)
			{
				DoSubwooferLeaveEvent();
			}
		}


		/// <summary>
		/// In SceneSettings, a WallWasher takes clicks only when its currently selected light is
		/// enabled; every other case allows the click.
		/// </summary>
		private bool AllowDeviceClick(OverviewDevice device)
		{
			return ((mode != OverviewMode.SceneSettings) || (device.deviceData.Type != DeviceType.WallWasher) || ((WallWasherDeviceData)device.deviceData).Enabled);
		}

		private bool AllowDeviceEnter(OverviewDevice device)
		{
			// Animated scenes, rumblers and surface-disabled WallWasher devices virtually don't exist during the scene settings mode.
			if ((mode == OverviewMode.SceneSettings) && (sceneAnimatedState == ScenesList.SceneAnimatedState.Animated))
			{
				return false;
			}
			if ((mode == OverviewMode.SceneSettings) && (device.deviceData.Type == DeviceType.Rumbler))
			{
				return false;
			}
			if ((mode == OverviewMode.SceneSettings) && (device.compositeDeviceEnabled == OverviewDevice.CompositeDeviceEnabledFlags.Disabled))
			{
				return false;
			}
			if ((mode == OverviewMode.SceneSettings) && (device.deviceData.Type == DeviceType.WallWasher) && (((WallWasherDeviceData)device.deviceData).Enabled == false))
			{
				return false;
			}
			// In DeviceConfiguration, only test mode blocks entering.
			if ((mode == OverviewMode.DeviceConfiguration) && deviceTestModeActive)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// With no button held, finds the topmost device under the pointer and works out hover
		/// transitions. With a button held in DeviceConfiguration, and no move pending, it drags
		/// the hovered device instead.
		/// </summary>
		private void DeviceOverview_MouseMove(object sender, MouseEventArgs mouseEvent)
		{
			if (mouseEvent.Button == MouseButtons.None)
			{
				// Device.
				OverviewDevice overDevice = null;
				lock (deviceArray)
				{
					for (int i = deviceArray.Count - 1; i >= 0; --i)
					{
						OverviewDevice device = (OverviewDevice)deviceArray[i];
						if (device.Contains(mouseEvent.Location))
						{
							overDevice = device;
							break;
						}
					}
				}

				// Entering.
				bool enterDevice = false;
				bool deviceEntered = false;
				bool rollOver = false;
				// Pointer on a different device: the old one is left first, and the new one is
				// entered below unless test mode is on.
				if ((overDevice != null) && (overDevice != deviceUnderCursor))
				{
					if (deviceUnderCursor != null)
					{
						DoDeviceLeaveEvent(deviceUnderCursor);
					}
					if (deviceTestModeActive == false)
					{
						enterDevice = true;
					}
				}
				else if ((overDevice != null) && (overDevice == deviceUnderCursor))
				{
					// Same device: a first SelectSegment call without modifying reports a segment
					// change, so Out is sent for the old segment, and the second call selects the
					// new one. If the device has become locked or is no longer allowed, it is
					// left; otherwise a segment change re-animates it so the new strip is drawn.
					if (deviceUnderCursor.SelectSegment(mouseEvent.Location, false))
					{
						DoDeviceRollOverEvent(deviceUnderCursor, RollOverEventType.Out);
					}

					rollOver = deviceUnderCursor.SelectSegment(mouseEvent.Location, true);
					if ((deviceUnderCursor.EnterEnabled == false) || (AllowDeviceEnter(deviceUnderCursor) == false))
					{
						DoDeviceLeaveEvent(deviceUnderCursor);
					}
					else if (rollOver)
					{
						AnimateDevice(deviceUnderCursor);
					}
				}
				else if ((overDevice == null) && (deviceUnderCursor != null))
				{
					DoDeviceLeaveEvent(deviceUnderCursor);
				}

				if (enterDevice)
				{
					// The segment is selected before the entry check. A device that may not be
					// entered has its frame hidden again, which SelectSegment may have shown for a
					// WallWasher.
					rollOver = overDevice.SelectSegment(mouseEvent.Location, true);
					if ((overDevice.EnterEnabled) && (AllowDeviceEnter(overDevice)))
					{
						DoDeviceEnterEvent(overDevice);
						deviceEntered = true;
					}
					else
					{
						overDevice.RemoveAnimation();
					}
				}
				// In is sent after entering a device, or after moving to another segment of the
				// hovered one.
				if ((deviceUnderCursor != null) && ((deviceEntered) || (rollOver)))
				{
					DoDeviceRollOverEvent(deviceUnderCursor, RollOverEventType.In);
				}
			}
			else if ((mode == OverviewMode.DeviceConfiguration) && (deviceUnderCursor != null) && (deviceDragLockout == false))
			{
				DoDeviceDrag(mouseEvent.Location);
			}
		}

		private void DeviceOverview_MouseDown(object sender, MouseEventArgs mouseEvent)
		{
			// Only records the grab; no drag can begin while a move awaits confirmation.
			if ((mode == OverviewMode.DeviceConfiguration) && (deviceUnderCursor != null) && (deviceDragLockout == false))
			{
				DoDeviceDragSetup(mouseEvent.Location);
			}
		}

		private void DeviceOverview_MouseUp(object sender, MouseEventArgs mouseEvent)
		{
			// A press that never passed the safe zone leaves deviceDragActive false, so nothing is
			// dropped.
			if (deviceDragActive)
			{
				DoDeviceDragEnd();
			}
		}

		private void DeviceOverview_MouseClick(object sender, MouseEventArgs mouseEvent)
		{
			// A click that arrives while a drag is still active is ignored, so releasing a dragged
			// device does not also count as a click.
			if (deviceDragActive)
			{
				return;
			}

			// Device.
			OverviewDevice selectedDevice = null;
			lock (deviceArray)
			{
				int count = deviceArray.Count;
				// From the end, as in MouseMove: the topmost device under the pointer.
				for (int i = count - 1; i >= 0; --i)
				{
					OverviewDevice device = (OverviewDevice)deviceArray[i];
					if (device.Contains(mouseEvent.Location))
					{
						selectedDevice = device;
						break;
					}
				}
			}
			// The click counts only inside the hovered device's current segment, so another strip
			// of a WallWasher that MouseMove has not yet selected gets no click.
			if ((selectedDevice != null) && (selectedDevice == deviceUnderCursor) && deviceUnderCursor.CurrentSegmentContains(mouseEvent.Location) && (deviceUnderCursor.ClickEnabled) && (AllowDeviceClick(deviceUnderCursor)))
			{
				DoDeviceClickEvent(deviceUnderCursor);
			}
		}

		/// <summary>
		/// In SceneSettings, picks one of six help texts from sceneID and the animated state:
		/// preset, animated or plain scene, each in a running and a stopped form.
		/// DeviceConfiguration has a single text.
		/// </summary>
		private void DeviceOverview_MouseEnter(object sender, EventArgs eventArgs)
		{
			if (mode == OverviewMode.DeviceConfiguration)
			{
				MainWindow.SetInfoTextHandler(this, TextAssets.ID.id010_CO_h_Overview);
			}
			else
			{
				SceneDatabase sceneController = SceneDatabase.GetInstance();
				bool started = sceneController.IsSceneRunning();
				if (ScenesList.IsPresetScene(sceneID))
				{
					if (started)
					{
						MainWindow.SetInfoTextHandler(this, TextAssets.ID.id101_SO_h_Overview_LS_Started);
					}
					else
					{
						MainWindow.SetInfoTextHandler(this, TextAssets.ID.id100_SO_h_Overview_LS_Stopped);
					}	
				}
				else if (sceneAnimatedState == ScenesList.SceneAnimatedState.Animated)
				{
					if (started)
					{
						MainWindow.SetInfoTextHandler(this, TextAssets.ID.id099_SO_h_Overview_AS_Started);
					}
					else
					{
						MainWindow.SetInfoTextHandler(this, TextAssets.ID.id098_SO_h_Overview_AS_Stopped);
					}	
				}
				else
				{
					if (started)
					{
						MainWindow.SetInfoTextHandler(this, TextAssets.ID.id097_SO_h_Overview_NAS_Started);
					}
					else
					{
						MainWindow.SetInfoTextHandler(this, TextAssets.ID.id096_SO_h_Overview_NAS_Stopped);
					}	
				}
			}
		}

		private void DeviceOverview_MouseLeave(object sender, EventArgs mouseEvent)
		{
			// Leaving the control also ends hover, and the help text is then cleared.
			if (deviceUnderCursor != null)
			{
				DoDeviceLeaveEvent(deviceUnderCursor);
			}
			MainWindow.SetInfoTextHandler(this, TextAssets.ID.None);
		}


		/// <summary>
		/// Matches by reference to the DeviceData object rather than by Equals, so an equal copy
		/// finds nothing; misses and null input are logged and return null.
		/// </summary>
		private OverviewDevice FindOverviewDevice(DeviceData deviceData)
		{
			OverviewDevice foundDevice = null;
			if (deviceData != null)
			{
				lock (deviceArray)
				{
					foreach (OverviewDevice device in deviceArray)
					{
						if (ReferenceEquals(device.deviceData, deviceData))
						{
							foundDevice = device;
							break;
						}
					}
					if (foundDevice == null)
					{
						DCTools.Log(DCTools.ReportType.Important, "Could not find requested device: {0}.", deviceData);
					}
				}
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "Request to FindOverviewDevice for null DeviceData.");
			}
			return foundDevice;
		}

		/// <summary>
		/// Stores the scene's on flag and intensity for the first light. Labels show only in
		/// SceneSettings, so only that mode repaints.
		/// </summary>
		public void ApplyDeviceSettings(DeviceData deviceData, bool enabledInScene, int intensity)
		{
			OverviewDevice device = FindOverviewDevice(deviceData);
			if (device != null)
			{
				device.EnabledInScene(enabledInScene);
				device.Intensity(intensity);

				if (mode == OverviewMode.SceneSettings)
				{
					Invalidate(device);
				}
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Important, "Could not update requested device: {0}.", deviceData);
			}
		}

		/// <summary>
		/// sceneID picks the help texts, and the animated state hides labels and blocks hover in
		/// SceneSettings, so every device repaints in that mode.
		/// </summary>
		public void ApplySceneSettings(int ID, ScenesList.SceneAnimatedState animatedState)
		{
			sceneID = ID;
			sceneAnimatedState = animatedState;
			if (mode == OverviewMode.SceneSettings)
			{
				InvalidateAllDevices();
			}
		}

		/// <summary>
		/// Colour stores the brightness as the label intensity, and the hue and saturation at full
		/// brightness as the label colour.
		/// </summary>
		public void ApplyDeviceSettings(DeviceData deviceData, bool enabledInScene, HSBColour colour)
		{
			OverviewDevice device = FindOverviewDevice(deviceData);
			if (device != null)
			{
				device.EnabledInScene(enabledInScene);
				device.Colour(colour);

				if (mode == OverviewMode.SceneSettings)
				{
					Invalidate(device);
				}
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Important, "Could not update requested device: {0}.", deviceData);
			}

		}

		/// <summary>
		/// Reads entries 0 to 2 of both arrays, one per WallWasher light; shorter arrays throw
		/// IndexOutOfRangeException.
		/// </summary>
		public void ApplyDeviceSettings(DeviceData deviceData, bool[] enabledInScene, HSBColour[] colour)
		{
			OverviewDevice device = FindOverviewDevice(deviceData);
			if (device != null)
			{
				device.EnabledInScene(0, enabledInScene[0]);
				device.EnabledInScene(1, enabledInScene[1]);
				device.EnabledInScene(2, enabledInScene[2]);
				device.Colour(0, colour[0]);
				device.Colour(1, colour[1]);
				device.Colour(2, colour[2]);

				if (mode == OverviewMode.SceneSettings)
				{
					Invalidate(device);
				}
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Important, "Could not update requested device: {0}.", deviceData);
			}

		}

		/// <summary>
		/// Recomputes which lights are enabled and the resulting opacity, then repaints in any
		/// mode, because the base image and shadow depend on them.
		/// </summary>
		public void ApplyDeviceConfiguration(DeviceData deviceData)
		{
			OverviewDevice device = FindOverviewDevice(deviceData);
			if (device != null)
			{
				device.ApplyDeviceConfiguration();
				Invalidate(device);
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Important, "Could not update requested device: {0}.", deviceData);
			}
		}

		/// <summary>
		/// Clears all three scene flags on every device, which removes every label.
		/// </summary>
		public void DisableAllDevicesInScene()
		{
			lock (deviceArray)
			{
				foreach (OverviewDevice device in deviceArray)
				{
					device.EnabledInScene(0, false);
					device.EnabledInScene(1, false);
					device.EnabledInScene(2, false);
				}
			}

			if (mode == OverviewMode.SceneSettings)
			{
				InvalidateAllDevices();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing components also disposes animationTimer, which InitializeComponent created
			// in that container.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		#endregion


		#region Component designer generated code
		// Component designer generated code.
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			animationTimer = new System.Windows.Forms.Timer(components);
			this.SuspendLayout();
			// 
			// animationTimer
			// 
			this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
			// 
			// DeviceOverview
			// 
			this.MouseLeave += new System.EventHandler(this.DeviceOverview_MouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceOverview_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DeviceOverview_MouseMove);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DeviceOverview_MouseClick);
			this.MouseEnter += new System.EventHandler(this.DeviceOverview_MouseEnter);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DeviceOverview_Paint);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DeviceOverview_MouseUp);
			this.ResumeLayout(false);
		}
		#endregion
	

		// Class OverviewDevice - encapsulates device and animation data.
		private class OverviewDevice
		{
			#region Private constants
			// Label constants.
			private const int LABEL_INTENSITY_0_X = 10;
			/// <summary>
			/// Layout inside a label image: three columns at x 10, 47 and 84, with an intensity bar
			/// at y 8 and a colour swatch at y 22; each bar is at most 26 x 6 px.
			/// </summary>
			private const int LABEL_INTENSITY_0_Y = 8;
			private const int LABEL_INTENSITY_1_X = 47;
			private const int LABEL_INTENSITY_1_Y = 8;
			private const int LABEL_INTENSITY_2_X = 84;
			private const int LABEL_INTENSITY_2_Y = 8;
			private const int LABEL_COLOUR_0_X = 10;
			private const int LABEL_COLOUR_0_Y = 22;
			private const int LABEL_COLOUR_1_X = 47;
			private const int LABEL_COLOUR_1_Y = 22;
			private const int LABEL_COLOUR_2_X = 84;
			private const int LABEL_COLOUR_2_Y = 22;
			private const int LABEL_BLOCK_WIDTH = 26;
			private const int LABEL_BLOCK_HEIGHT = 6;

			// Animation constants.
			private const float FADE_ALPHA_TICK = 0.1f;

			/// <summary>
			/// Drag-lock pulse: opacity swings between 0.2 and 0.8 in steps of 0.02, which is 30
			/// ticks, about 0.6 s, per direction. The highlight fade moves 0.1 per tick.
			/// </summary>
			private const float DEVICE_ALPHA_MIN = 0.2f;
			private const float DEVICE_ALPHA_MAX = 0.8f;
			private const float DEVICE_ALPHA_TICK_BASE = 0.02f;

			// Colour constants.
			private const float DISABLED_DEVICE_ALPHA = 0.5f;
			/// <summary>
			/// The shadow's opacity is this fraction of the device's own opacity, and it is drawn 8
			/// px below the image.
			/// </summary>
			private const float DEVICE_SHADOW_ALPHA = 0.2f;
			private const int DEVICE_SHADOW_OFFSET = 8;

			// Surface constants.
			private const int ORIENTATION_BOUNDARY = 253;

			// Animation frames.
			private static Image[,] animationFrames = {
				// Light (lamp)
				{Resources.overview_light_01, Resources.overview_light_02, Resources.overview_light_03, Resources.overview_light_04, Resources.overview_light_05, Resources.overview_light_06, Resources.overview_light_07, Resources.overview_light_08,
				Resources.overview_light_09, Resources.overview_light_10, Resources.overview_light_11, Resources.overview_light_12, Resources.overview_light_13, Resources.overview_light_14, Resources.overview_light_15, Resources.overview_light_16},

				// WallWasher (big)
				{Resources.overview_wallwasher_01, Resources.overview_wallwasher_02, Resources.overview_wallwasher_03, Resources.overview_wallwasher_04, Resources.overview_wallwasher_05, Resources.overview_wallwasher_06, Resources.overview_wallwasher_07, Resources.overview_wallwasher_08,
				Resources.overview_wallwasher_09, Resources.overview_wallwasher_10, Resources.overview_wallwasher_11, Resources.overview_wallwasher_12, Resources.overview_wallwasher_13, Resources.overview_wallwasher_14, Resources.overview_wallwasher_15, Resources.overview_wallwasher_16},

				// Fan
				{Resources.overview_fan_01, Resources.overview_fan_02, Resources.overview_fan_03, Resources.overview_fan_04, Resources.overview_fan_05, Resources.overview_fan_06, Resources.overview_fan_07, Resources.overview_fan_08,
				Resources.overview_fan_09, Resources.overview_fan_10, Resources.overview_fan_11, Resources.overview_fan_12, Resources.overview_fan_13, Resources.overview_fan_14, Resources.overview_fan_15, Resources.overview_fan_16},

				// SpeakerLight (left)
				{Resources.overview_speakerlight_left_01, Resources.overview_speakerlight_left_02, Resources.overview_speakerlight_left_03, Resources.overview_speakerlight_left_04, Resources.overview_speakerlight_left_05, Resources.overview_speakerlight_left_06, Resources.overview_speakerlight_left_07, Resources.overview_speakerlight_left_08,
				Resources.overview_speakerlight_left_09, Resources.overview_speakerlight_left_10, Resources.overview_speakerlight_left_11, Resources.overview_speakerlight_left_12, Resources.overview_speakerlight_left_13, Resources.overview_speakerlight_left_14, Resources.overview_speakerlight_left_15, Resources.overview_speakerlight_left_16},

				// SpeakerLight (right)
				{Resources.overview_speakerlight_right_01, Resources.overview_speakerlight_right_02, Resources.overview_speakerlight_right_03, Resources.overview_speakerlight_right_04, Resources.overview_speakerlight_right_05, Resources.overview_speakerlight_right_06, Resources.overview_speakerlight_right_07, Resources.overview_speakerlight_right_08,
				Resources.overview_speakerlight_right_09, Resources.overview_speakerlight_right_10, Resources.overview_speakerlight_right_11, Resources.overview_speakerlight_right_12, Resources.overview_speakerlight_right_13, Resources.overview_speakerlight_right_14, Resources.overview_speakerlight_right_15, Resources.overview_speakerlight_right_16},

				// Rumbler
				{Resources.overview_rumbler_01, Resources.overview_rumbler_02, Resources.overview_rumbler_03, Resources.overview_rumbler_04, Resources.overview_rumbler_05, Resources.overview_rumbler_06, Resources.overview_rumbler_07, Resources.overview_rumbler_08,
				Resources.overview_rumbler_09, Resources.overview_rumbler_10, Resources.overview_rumbler_11, Resources.overview_rumbler_12, Resources.overview_rumbler_13, Resources.overview_rumbler_14, Resources.overview_rumbler_15, Resources.overview_rumbler_16}};

			// Device images.
			private static Image[] baseImages = {
				Resources.overview_light_base,
				Resources.overview_wallwasher_base,
				null,
				Resources.overview_speakerlight_left_base,
				Resources.overview_speakerlight_right_base,
				null};

			/// <summary>
			/// Indexed by compositeDeviceEnabled (left 1, middle 2, right 4), so the eight images
			/// cover every combination; left and right enabled gives index 5.
			/// </summary>
			private static Image[] wallwasherBaseImages = {
				Resources.overview_wallwasher_base_0,			// Off
				Resources.overview_wallwasher_base_1,			// Left
				Resources.overview_wallwasher_base_2,			// Middle
				Resources.overview_wallwasher_base_3,			// Left Middle
				Resources.overview_wallwasher_base_4,			// Right
				Resources.overview_wallwasher_base_5,			// Left Right
				Resources.overview_wallwasher_base_6,			// Middle Right
				Resources.overview_wallwasher_base_7};			// All

			// Device positioning within bounding rectangle.
			private static Rectangle[] baseAreas = {
				new Rectangle(- 34, -  24, baseImages[0].Width, baseImages[0].Height),
				new Rectangle(- 58, -  20, baseImages[1].Width, baseImages[1].Height),
				new Rectangle(- 33, -  22,  animationFrames[(int)DeviceIndex.Fan, 0].Width,  animationFrames[(int)DeviceIndex.Fan, 0].Height),
				new Rectangle(- 41, -  29, baseImages[3].Width, baseImages[3].Height),
				new Rectangle(- 42, -  29, baseImages[4].Width, baseImages[4].Height),
				new Rectangle(- 55, -  18, animationFrames[(int)DeviceIndex.Rumbler, 0].Width,  animationFrames[(int)DeviceIndex.Rumbler, 0].Height)};

			// Device fader images.
			private static Image[] faderImages = {
				Resources.overview_light_hl,							// Light
				Resources.overview_wallwasher_hl,						// WallWasher
				Resources.overview_fan_hl,								// Fan
				Resources.overview_speakerlight_left_hl,				// SpeakerLight (left)
				Resources.overview_speakerlight_right_hl,				// SpeakerLight (right)
				Resources.overview_rumbler_hl};							// Rumbler

			// Device fader positioning within bounding rectangle.
			private static Rectangle[] faderAreas = {
				new Rectangle(- 42, -  32, faderImages[0].Width, faderImages[0].Height),
				new Rectangle(- 66, -  28, faderImages[1].Width, faderImages[1].Height),
				new Rectangle(- 42, -  31, faderImages[2].Width, faderImages[2].Height),
				new Rectangle(- 51, -  38, faderImages[3].Width, faderImages[3].Height),
				new Rectangle(- 51, -  38, faderImages[4].Width, faderImages[4].Height),
				new Rectangle(- 60, -  25, faderImages[5].Width, faderImages[5].Height)};

			/// <summary>
			/// One hit-testable, drawable part of a device. Bounds is its hit area and DstArea its
			/// drawing area, both relative to the centre point; SrcArea is the part of each
			/// animation frame drawn there.
			/// </summary>
			private struct DeviceSegment
			{
				public Rectangle Bounds;
				public Rectangle SrcArea;
				public Rectangle DstArea;
				public DeviceSegment(Rectangle bounds, Rectangle srcArea, Rectangle dstArea)
				{
					Bounds = bounds;
					SrcArea = srcArea;
					DstArea = dstArea;
				}
			}
			
			/// <summary>
			/// Segments per DeviceIndex. Each device has one, except the WallWasher, whose base is
			/// split into strips 37, 42 and 37 px wide, each drawing its own slice of the frame.
			/// Example: a pointer 40 px right of the base's left edge falls in segment 1.
			/// </summary>
			private static DeviceSegment[][] segmentData = new DeviceSegment[][]{
				new DeviceSegment[]{
					new DeviceSegment(baseAreas[(int)DeviceIndex.Light], new Rectangle(0, 0, animationFrames[(int)DeviceIndex.Light, 0].Width, animationFrames[(int)DeviceIndex.Light, 0].Height), new Rectangle(-20, -49, animationFrames[(int)DeviceIndex.Light, 0].Width, animationFrames[(int)DeviceIndex.Light, 0].Height))},

				new DeviceSegment[]{
					new DeviceSegment(new Rectangle(baseAreas[(int)DeviceIndex.WallWasher].X,					baseAreas[(int)DeviceIndex.WallWasher].Y,						37,	baseAreas[(int)DeviceIndex.WallWasher].Height),	new Rectangle(	0, 0, 27, animationFrames[(int)DeviceIndex.WallWasher, 0].Height),	new Rectangle(-51, -36, 27, animationFrames[(int)DeviceIndex.WallWasher, 0].Height)),
					new DeviceSegment(new Rectangle(baseAreas[(int)DeviceIndex.WallWasher].X + 37,				baseAreas[(int)DeviceIndex.WallWasher].Y,						42, baseAreas[(int)DeviceIndex.WallWasher].Height),	new Rectangle(33,	0, 35, animationFrames[(int)DeviceIndex.WallWasher, 0].Height),	new Rectangle(-18, -38, 35, animationFrames[(int)DeviceIndex.WallWasher, 0].Height)),
					new DeviceSegment(new Rectangle(baseAreas[(int)DeviceIndex.WallWasher].X + 37 + 42, baseAreas[(int)DeviceIndex.WallWasher].Y,						37, baseAreas[(int)DeviceIndex.WallWasher].Height),	new Rectangle(73, 0, 27, animationFrames[(int)DeviceIndex.WallWasher, 0].Height),	new Rectangle( 22, -37, 27, animationFrames[(int)DeviceIndex.WallWasher, 0].Height))},

				new DeviceSegment[]{
					new DeviceSegment(baseAreas[(int)DeviceIndex.Fan], new Rectangle(0, 0, animationFrames[(int)DeviceIndex.Fan, 0].Width, animationFrames[(int)DeviceIndex.Fan, 0].Height), baseAreas[(int)DeviceIndex.Fan])},

				new DeviceSegment[]{
					new DeviceSegment(baseAreas[(int)DeviceIndex.SpeakerLight_L], new Rectangle(0, 0, animationFrames[(int)DeviceIndex.SpeakerLight_L, 0].Width, animationFrames[(int)DeviceIndex.SpeakerLight_L, 0].Height), new Rectangle(-29, -38, animationFrames[(int)DeviceIndex.SpeakerLight_L, 0].Width, animationFrames[(int)DeviceIndex.SpeakerLight_L, 0].Height))},

				new DeviceSegment[]{
					new DeviceSegment(baseAreas[(int)DeviceIndex.SpeakerLight_R], new Rectangle(0, 0, animationFrames[(int)DeviceIndex.SpeakerLight_R, 0].Width, animationFrames[(int)DeviceIndex.SpeakerLight_R, 0].Height), new Rectangle(2, -38, animationFrames[(int)DeviceIndex.SpeakerLight_R, 0].Width, animationFrames[(int)DeviceIndex.SpeakerLight_R, 0].Height))},

				new DeviceSegment[]{
					new DeviceSegment(baseAreas[(int)DeviceIndex.Rumbler], new Rectangle(0, 0, animationFrames[(int)DeviceIndex.Rumbler, 0].Width, animationFrames[(int)DeviceIndex.Rumbler, 0].Height), baseAreas[(int)DeviceIndex.Rumbler])}};

			// Label images.
			private static Image simpleLabelImage = Resources.overview_label_simple;
			private static Image extendedLabelImage = Resources.overview_label_extended;
			private static Image defaultLabelImage = Resources.overview_label_default;
			private static Image labelIntensityBgImage = Resources.overview_label_extended_intensity;
			private static Image labelColourBgImage = Resources.overview_label_extended_colour;

			/// <summary>
			/// Label kind per DeviceIndex: extended for the WallWasher, simple for Fan and Rumbler,
			/// default for the rest. Paint chooses the layout by comparing these references.
			/// </summary>
			private static Image[] labelImages = {
				defaultLabelImage, extendedLabelImage, simpleLabelImage, defaultLabelImage, defaultLabelImage, simpleLabelImage};

			// Label positioning within bounding rectangle.
			private static Rectangle[] labelAreas = {
				new Rectangle(- 23, + 28, labelImages[(int)DeviceIndex.Light].Width,			labelImages[(int)DeviceIndex.Light].Height),
				new Rectangle(- 60, + 22, labelImages[(int)DeviceIndex.WallWasher].Width,		labelImages[(int)DeviceIndex.WallWasher].Height),
				new Rectangle(- 23, + 28, labelImages[(int)DeviceIndex.Fan].Width,				labelImages[(int)DeviceIndex.Fan].Height),
				new Rectangle(- 22, + 32, labelImages[(int)DeviceIndex.SpeakerLight_L].Width,	labelImages[(int)DeviceIndex.SpeakerLight_L].Height),
				new Rectangle(- 23, + 33, labelImages[(int)DeviceIndex.SpeakerLight_R].Width,	labelImages[(int)DeviceIndex.SpeakerLight_R].Height),
				new Rectangle(- 23, + 26,											0,  											0)};

			// Image attributes.
			private static System.Drawing.Imaging.ImageAttributes fadeImgAttr = new System.Drawing.Imaging.ImageAttributes();
			/// <summary>
			/// Shared by every device: Matrix33 scales alpha, so Paint sets it before each draw
			/// that needs a different opacity.
			/// </summary>
			private static System.Drawing.Imaging.ColorMatrix fadeCMatrix = new System.Drawing.Imaging.ColorMatrix();
			
			// Device indexes.
			private enum DeviceIndex : int { Light = 0, WallWasher, Fan, SpeakerLight_L, SpeakerLight_R, Rumbler };

			// Fade states.
			private enum FadeState : int { In = 0, Out, Idle };
			#endregion

			#region Device data
			/// <summary>
			/// Row into the static tables, chosen from the device type and, for a SpeakerLight,
			/// from which side of the screen it sits on.
			/// </summary>
			private DeviceOverview.OverviewDevice.DeviceIndex deviceIndex;

			// Animation data - control.
			private FadeState fadeState;
			/// <summary>
			/// True while a move awaits confirmation; it blocks enter and click and drives the
			/// pulse in AnimationTick.
			/// </summary>
			private bool dragLocked;

			// Animation data - tick.
			private float fadeAlpha;
			/// <summary>
			/// deviceAlpha is the drawing opacity: 1 when any light is enabled and 0.5 otherwise,
			/// pulsing while drag-locked.
			/// </summary>
			private float deviceAlpha;
			private float deviceAlphaTick;

			// Animation data - fixed.
			private Point centrePoint;

			// Animation data - dynamic.
			private bool showAnimationFrame;
			/// <summary>
			/// showAnimationFrame follows hover; testAnimationActive keeps frames running
			/// regardless of hover.
			/// </summary>
			private bool testAnimationActive;

			// Animation - current frame.
			private int frameIndex;

			// Device data.
			internal DeviceData deviceData;
			/// <summary>
			/// Index into this device's segmentData row; only a WallWasher has values other than 0.
			/// </summary>
			private int segmentIndex;

			// Device data - per scene.
			private bool[] enabledInSceneSetting;
			/// <summary>
			/// Bit set of enabled lights; a device other than a WallWasher uses only LeftEnabled.
			/// </summary>
			internal CompositeDeviceEnabledFlags compositeDeviceEnabled;
			private int[] intensitySetting;
			private Color[] colourSetting;
			#endregion

			#region Public data
			public Rectangle BoundingRectangle
			{
				// Union of the highlight area and the current segment's drawing area, plus the
				// label in SceneSettings, all moved to the centre point. It reads the mode through
				// GetInstance, which is why the Mode setter repaints both before and after
				// changing it.
				get
				{
					Rectangle boundingRect;

					Rectangle faderBounds = faderAreas[(int)deviceIndex];
					faderBounds.Offset(centrePoint);
					Rectangle segmentBounds = segmentData[(int)deviceIndex][segmentIndex].DstArea;
					segmentBounds.Offset(centrePoint);
					boundingRect = Rectangle.Union(faderBounds, segmentBounds);

					if ((DeviceOverview.GetInstance().Mode == OverviewMode.SceneSettings))
					{
						Rectangle labelBounds = labelAreas[(int)deviceIndex];
						labelBounds.Offset(centrePoint);
						boundingRect = Rectangle.Union(boundingRect, labelBounds);
					}
					return boundingRect;
				}
			}

			// Test mode flag.
			public bool TestAnimationActive
			{
				set { testAnimationActive = value; }
				get { return testAnimationActive; }
			}

			// Animation data - fixed.
			public Point CentrePoint
			{
				// Changing the centre reselects the device index, so a SpeakerLight switches
				// images when dragged across x = 253.
				set
				{
					if (centrePoint.Equals(value) == false)
					{
						centrePoint = value;
						SelectDeviceIndex();
					}
				}
				get { return centrePoint; }
			}

			// Animation data - control.
			public bool EnterEnabled
			{
				// EnterEnabled and ClickEnabled are both false only while the device is
				// drag-locked.
				get { return !dragLocked; }
			}

			public bool ClickEnabled
			{
				get { return !dragLocked; }
			}

			// Device data.
			public int SegmentIndex
			{
				// For a WallWasher, the new index is written back as SelectedLight, which switches
				// the light that Enabled reports, as CalculateCompositeDeviceEnabled relies on.
				set
				{
					segmentIndex = value;
					if (deviceData is WallWasherDeviceData)
					{
						((WallWasherDeviceData)deviceData).SelectedLight = (WallWasherDeviceData.WallWasherLight)SegmentIndex;
					}
				}
				get { return segmentIndex; }
			}

			public void Colour(HSBColour colour)
			{
				this.Colour(0, colour);
			}

			/// <summary>
			/// Brightness becomes the label bar length, and the colour is rebuilt from hue and
			/// saturation at brightness 100. Example: brightness 40 gives a bar of 40 * 26 / 100 =
			/// 10 px and a full-strength swatch.
			/// </summary>
			public void Colour(int index, HSBColour colour)
			{
				intensitySetting[index] = colour.Brightness;
				colourSetting[index]    = ColourConvertor.HSBToColor(colour.Hue, colour.Saturation, 100);
			}

			public void Intensity(int value)
			{
				intensitySetting[0] = value;
			}

			public void EnabledInScene(bool value)
			{
				enabledInSceneSetting[0] = value;
			}

			public void EnabledInScene(int index, bool value)
			{
				enabledInSceneSetting[index] = value;
			}


			/// <summary>
			/// Starts a fade-in, and shows frames only if at least one light is enabled; the caller
			/// must put the device in the tick list for the fade to run.
			/// </summary>
			public void FadeIn()
			{
				fadeState = FadeState.In;
				showAnimationFrame = (!(compositeDeviceEnabled == CompositeDeviceEnabledFlags.Disabled));
			}

			public void FadeOut()
			{
				fadeState = FadeState.Out;
				showAnimationFrame = false;
			}

			public void RemoveAnimation()
			{
				showAnimationFrame = false;
			}

			/// <summary>
			/// At drag start the highlight vanishes at once and frames stop, leaving only the base
			/// image under the pointer.
			/// </summary>
			public void DragActive()
			{
				fadeState = FadeState.Idle;
				fadeAlpha = 0.0f;
				showAnimationFrame = false;
			}

			public void DragInactive()
			{
				fadeAlpha = 1.0f;
				showAnimationFrame = (!(compositeDeviceEnabled == CompositeDeviceEnabledFlags.Disabled));
			}

			/// <summary>
			/// Starts the pulse going down. The first tick clamps full opacity straight to 0.8,
			/// since 0.98 already exceeds DEVICE_ALPHA_MAX.
			/// </summary>
			public void DragLock()
			{
				dragLocked = true;
				deviceAlphaTick = -DEVICE_ALPHA_TICK_BASE;
			}

			/// <summary>
			/// Restores the opacity the enabled state calls for, which ends the pulse.
			/// </summary>
			public void DragUnlock()
			{
				dragLocked = false;
				deviceAlpha = (compositeDeviceEnabled != CompositeDeviceEnabledFlags.Disabled) ? 1.0f : DISABLED_DEVICE_ALPHA;
			}
			
			
			/// <summary>
			/// Finds the segment holding the pointer, tested relative to the centre. With modify
			/// false it only reports whether a different segment was hit. With modify true it also
			/// selects that segment and, for a WallWasher, shows frames only if the selected light
			/// is enabled. A pointer on no segment keeps the current one and returns false.
			/// </summary>
			public bool SelectSegment(Point mousePoint, bool modify)
			{
				bool segmentChanged = false;
				// Only devices with more than one segment need checking.
				if (segmentData[(int)deviceIndex].GetLength(0) > 1)
				{
					int newSegment = -1;
					Point mouseOffsetPoint = mousePoint;
					mouseOffsetPoint.Offset(-centrePoint.X, -centrePoint.Y);

					int SEGMENT_NUM = segmentData[(int)deviceIndex].GetLength(0);
					for (int i = 0; i < SEGMENT_NUM; i++)
					{
						if (segmentData[(int)deviceIndex][i].Bounds.Contains(mouseOffsetPoint))
						{
							newSegment = i;
							break;
						}
					}

					if ((newSegment != -1) && (segmentIndex != newSegment))
					{
						if (modify)
						{
							SegmentIndex = newSegment;
						}
						segmentChanged = true;
					}

					if (deviceData.Type == DeviceType.WallWasher)
					{
						if (modify)
						{
							showAnimationFrame = ((WallWasherDeviceData)deviceData).Enabled;
						}
					}
				}

				return segmentChanged;				
			}

			
			/// <summary>
			/// Advances the fade, pulse and frame by one step and returns whether another tick is
			/// wanted. A fade-in counts as active on the tick it reaches 1, but a fade-out does not
			/// on the tick it reaches 0, so a fully faded device can leave the list at once. Frames
			/// wrap after 16, and a test animation or a drag lock keeps the device ticking until it
			/// ends.
			/// </summary>
			public bool AnimationTick()
			{
				bool animationActive = false;

				// Fade in/out engine.
				if (fadeState == FadeState.In)
				{
					fadeAlpha += FADE_ALPHA_TICK;
					if (fadeAlpha >= 1.0f)
					{
						fadeAlpha = 1.0f;
						fadeState = FadeState.Idle;
					}
					animationActive = true;
				}
				else if (fadeState == FadeState.Out)
				{
					fadeAlpha -= FADE_ALPHA_TICK;
					if (fadeAlpha <= 0.0f)
					{
						fadeAlpha = 0.0f;
						fadeState = FadeState.Idle;
					}
					else
					{
						animationActive = true;
					}
				}
				
				// Drag lock engine.
				if (dragLocked)
				{
					deviceAlpha += deviceAlphaTick;
					if (deviceAlpha <= DEVICE_ALPHA_MIN)
					{
						deviceAlpha = DEVICE_ALPHA_MIN;
						deviceAlphaTick = DEVICE_ALPHA_TICK_BASE;	// Reverse direction.
					}
					else if (deviceAlpha >= DEVICE_ALPHA_MAX)
					{
						deviceAlpha = DEVICE_ALPHA_MAX;
						deviceAlphaTick = -DEVICE_ALPHA_TICK_BASE;	// Reverse direction.
					}
					animationActive = true;
				}

				// Frame index engine.
				if (showAnimationFrame || testAnimationActive)
				{
					++frameIndex;
					if (frameIndex == animationFrames.GetLength(1))
					{
						frameIndex = 0;
					}
					animationActive = true;
				}
				
				// Keep test animation running.
				if (testAnimationActive)
				{
					animationActive = true;
				}

				return animationActive;
			}
			
			/// <summary>
			/// A type not listed here leaves deviceIndex unchanged, which is Light for a new
			/// device.
			/// </summary>
			private void SelectDeviceIndex()
			{
				switch(deviceData.Type)
				{
					case DeviceType.Fan:
						deviceIndex = DeviceOverview.OverviewDevice.DeviceIndex.Fan;
						break;

					case DeviceType.Light:
						deviceIndex = DeviceOverview.OverviewDevice.DeviceIndex.Light;
						break;

					case DeviceType.SpeakerLight:
						if (centrePoint.X <= ORIENTATION_BOUNDARY)
						{
							deviceIndex = DeviceOverview.OverviewDevice.DeviceIndex.SpeakerLight_L;
						}
						else
						{
							deviceIndex = DeviceOverview.OverviewDevice.DeviceIndex.SpeakerLight_R;
						}
						break;

					case DeviceType.WallWasher:
						deviceIndex = DeviceOverview.OverviewDevice.DeviceIndex.WallWasher;
						break;

					case DeviceType.Rumbler:
						deviceIndex = DeviceOverview.OverviewDevice.DeviceIndex.Rumbler;
						break;
				}
			}
			#endregion

			/// <summary>
			/// Reads each WallWasher light's Enabled by selecting that light in turn, then restores
			/// the saved selection. Example: left and middle enabled gives 1 | 2 = 3, the Left
			/// Middle base image. Other devices get LeftEnabled or Disabled.
			/// </summary>
			private void CalculateCompositeDeviceEnabled()
			{
				compositeDeviceEnabled = CompositeDeviceEnabledFlags.Disabled;
				
				if (deviceData.Type == DeviceType.WallWasher)
				{
					// Store selection.
					WallWasherDeviceData wwDeviceData = (WallWasherDeviceData)deviceData;
					WallWasherDeviceData.WallWasherLight savedSelection = wwDeviceData.SelectedLight;

					// Get each sensor.
					wwDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Left;
					if (wwDeviceData.Enabled)
					{
						compositeDeviceEnabled |= CompositeDeviceEnabledFlags.LeftEnabled;
					}

					wwDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Middle;
					if (wwDeviceData.Enabled)
					{
						compositeDeviceEnabled |= CompositeDeviceEnabledFlags.MiddleEnabled;
					}

					wwDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Right;
					if (wwDeviceData.Enabled)
					{
						compositeDeviceEnabled |= CompositeDeviceEnabledFlags.RightEnabled;
					}

					// Restore selection.
					wwDeviceData.SelectedLight = savedSelection;
				}
				else
				{
					if (deviceData.Enabled)
					{
						compositeDeviceEnabled |= CompositeDeviceEnabledFlags.LeftEnabled;
					}
				}
			}

			internal enum CompositeDeviceEnabledFlags : int { Disabled = 0, LeftEnabled = 1, MiddleEnabled = 2, RightEnabled = 4 };

			#region Constructor
			// Parameterless constructor not possible as centrePoint can't be defaulted.
			public OverviewDevice(DeviceData deviceData, Point centrePoint)
			{
				// deviceData and centrePoint are set before SelectDeviceIndex, which reads both.
				// Scene settings start off, at intensity 100 and red. SegmentIndex goes through
				// the property, so a WallWasher's SelectedLight is set to the value 0 before its
				// enabled lights are read.
				this.deviceData  = deviceData;
				this.centrePoint = centrePoint;
				
				SelectDeviceIndex();

				fadeAlpha  = 0.0f;
				fadeState  = OverviewDevice.FadeState.Idle;

				showAnimationFrame = false;
				testAnimationActive = false;

				this.enabledInSceneSetting = new bool[3];
				this.intensitySetting = new int[]{100, 100, 100};
				this.colourSetting = new Color[]{Color.FromArgb(255, 000, 000), Color.FromArgb(255, 000, 000), Color.FromArgb(255, 000, 000)};

				SegmentIndex = 0;
				frameIndex   = 0;

				dragLocked = false;

				CalculateCompositeDeviceEnabled();
				deviceAlpha = ((compositeDeviceEnabled != CompositeDeviceEnabledFlags.Disabled) ? 1.0f : DISABLED_DEVICE_ALPHA);
			}
			#endregion

			public void ApplyDeviceConfiguration()
			{
				CalculateCompositeDeviceEnabled();
				deviceAlpha = ((compositeDeviceEnabled != CompositeDeviceEnabledFlags.Disabled) ? 1.0f : DISABLED_DEVICE_ALPHA);
			}

			/// <summary>
			/// Hit test on the base image area only, not on the highlight or label.
			/// </summary>
			public bool Contains(Point mousePoint)
			{
				Rectangle compareArea = baseAreas[(int)deviceIndex];
				compareArea.Offset(centrePoint);

                return compareArea.Contains(mousePoint);
			}

			public bool CurrentSegmentContains(Point mousePoint)
			{
				Point mouseOffsetPoint = mousePoint;
				mouseOffsetPoint.Offset(-centrePoint.X, -centrePoint.Y);

				return segmentData[(int)deviceIndex][segmentIndex].Bounds.Contains(mouseOffsetPoint);
			}

			/// <summary>
			/// A WallWasher shows the base image for its combination of enabled lights. Fan and
			/// Rumbler have null base images and are drawn from their animation frames instead.
			/// </summary>
			private Image FetchBaseImage()
			{
				if (deviceData.Type == DeviceType.WallWasher)
				{
					return wallwasherBaseImages[(int)compositeDeviceEnabled];
				}

				return baseImages[(int)deviceIndex];
			}

			public void Paint(Graphics gfx, bool overviewEnabledLabels, bool dragActive)
			{
				Rectangle dstArea;

				// Not entirely accurate but accurate enough!
				bool labelEnabled;
				// True when some light is both on in the scene and enabled on the device; the
				// non-short-circuit operators evaluate every term.
				if (deviceData.Type == DeviceType.WallWasher)
				{
					labelEnabled = (enabledInSceneSetting[0] & ((compositeDeviceEnabled & CompositeDeviceEnabledFlags.LeftEnabled)   != 0)) |
						(enabledInSceneSetting[1] & ((compositeDeviceEnabled & CompositeDeviceEnabledFlags.MiddleEnabled) != 0)) |
						(enabledInSceneSetting[2] & ((compositeDeviceEnabled & CompositeDeviceEnabledFlags.RightEnabled)  != 0));
				}
				else
				{
					labelEnabled = (enabledInSceneSetting[0] & (compositeDeviceEnabled != CompositeDeviceEnabledFlags.Disabled));
				}

				// Base bit.
				Image img = FetchBaseImage();

				// Rollover fader.
				if (fadeAlpha > 0.0f)
				{
					// The highlight is drawn first, under the base image, at the current fade
					// opacity.
					dstArea = faderAreas[(int)deviceIndex];
					dstArea.Offset(centrePoint);

					fadeCMatrix.Matrix33 = fadeAlpha;
					fadeImgAttr.SetColorMatrix(fadeCMatrix);

					gfx.DrawImage(faderImages[(int)deviceIndex], dstArea, 0, 0, faderImages[(int)deviceIndex].Width, faderImages[(int)deviceIndex].Height, GraphicsUnit.Pixel, fadeImgAttr);
				}

				// Base image.
				if (img != null)
				{
					dstArea = baseAreas[(int)deviceIndex];
					dstArea.Offset(centrePoint);

					// The shadow is left out while dragging and for a device with no enabled
					// light.
					if ((compositeDeviceEnabled != CompositeDeviceEnabledFlags.Disabled) && (!dragActive))
					{
						Rectangle shadow = dstArea;
						shadow.Offset(0, DEVICE_SHADOW_OFFSET);

						fadeCMatrix.Matrix33 = DEVICE_SHADOW_ALPHA * deviceAlpha;
						fadeImgAttr.SetColorMatrix(fadeCMatrix);
						
                        gfx.DrawImage(img, shadow, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, fadeImgAttr);
					}

					fadeCMatrix.Matrix33 = deviceAlpha;
					fadeImgAttr.SetColorMatrix(fadeCMatrix);
                    gfx.DrawImage(img, dstArea, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, fadeImgAttr);
				}

				// A device with no base image always draws its frame, so it has something to show,
				// and it then draws its own shadow from that frame.
				if (showAnimationFrame || testAnimationActive || (img == null))
				{
					// Animation bit.
					dstArea = segmentData[(int)deviceIndex][segmentIndex].DstArea;
					dstArea.Offset(centrePoint);

					if ((img == null) && (compositeDeviceEnabled != CompositeDeviceEnabledFlags.Disabled) && (!dragActive))
					{
						Rectangle shadow = dstArea;
						shadow.Offset(0, DEVICE_SHADOW_OFFSET);

						fadeCMatrix.Matrix33 = DEVICE_SHADOW_ALPHA * deviceAlpha;
						fadeImgAttr.SetColorMatrix(fadeCMatrix);

                        gfx.DrawImage(animationFrames[(int)deviceIndex, frameIndex], shadow, segmentData[(int)deviceIndex][segmentIndex].SrcArea.X, segmentData[(int)deviceIndex][segmentIndex].SrcArea.Y, segmentData[(int)deviceIndex][segmentIndex].SrcArea.Width, segmentData[(int)deviceIndex][segmentIndex].SrcArea.Height, System.Drawing.GraphicsUnit.Pixel, fadeImgAttr);
					}

					fadeCMatrix.Matrix33 = deviceAlpha;
					fadeImgAttr.SetColorMatrix(fadeCMatrix);

                    gfx.DrawImage(animationFrames[(int)deviceIndex, frameIndex], dstArea, segmentData[(int)deviceIndex][segmentIndex].SrcArea.X, segmentData[(int)deviceIndex][segmentIndex].SrcArea.Y, segmentData[(int)deviceIndex][segmentIndex].SrcArea.Width, segmentData[(int)deviceIndex][segmentIndex].SrcArea.Height, System.Drawing.GraphicsUnit.Pixel, fadeImgAttr);
				}

				// HUD overview label.
				if (overviewEnabledLabels)
				{
					if (labelEnabled)
					{
						dstArea = labelAreas[(int)deviceIndex];
						dstArea.Offset(centrePoint);
						gfx.DrawImage(labelImages[(int)deviceIndex], dstArea);

						// Brushes are created and disposed for each label. A bar's width scales
						// intensity to the 26 px block, so 50 gives 13 px and 0 gives none.
						Brush white = new SolidBrush(Color.White);
						int width;
						if (ReferenceEquals(labelImages[(int)deviceIndex], simpleLabelImage))
						{
							width = intensitySetting[0] * LABEL_BLOCK_WIDTH / 100;
							gfx.FillRectangle(white, dstArea.X + LABEL_INTENSITY_0_X, dstArea.Y + LABEL_INTENSITY_0_Y, width, LABEL_BLOCK_HEIGHT);
						}
						else if (ReferenceEquals(labelImages[(int)deviceIndex], defaultLabelImage))
						{
							width = intensitySetting[0] * LABEL_BLOCK_WIDTH / 100;
							gfx.FillRectangle(white, dstArea.X + LABEL_INTENSITY_0_X, dstArea.Y + LABEL_INTENSITY_0_Y, width, LABEL_BLOCK_HEIGHT);

							Brush colour = new SolidBrush(colourSetting[0]);
							gfx.FillRectangle(colour, dstArea.X + LABEL_INTENSITY_0_X, dstArea.Y + LABEL_COLOUR_0_Y, LABEL_BLOCK_WIDTH, LABEL_BLOCK_HEIGHT);
							colour.Dispose();
						}
						else
						{
							// Each light of a WallWasher that is on in the scene and enabled gets
							// its own column: background images 1 px up and left of the bar and
							// swatch, then the bar and swatch themselves.
							Rectangle offset = new Rectangle(0, 0, labelIntensityBgImage.Width, labelIntensityBgImage.Height);
							if (enabledInSceneSetting[0] && ((compositeDeviceEnabled & CompositeDeviceEnabledFlags.LeftEnabled) != 0))
							{
								offset.X = dstArea.X + LABEL_INTENSITY_0_X - 1;
								offset.Y = dstArea.Y + LABEL_INTENSITY_0_Y - 1;
								gfx.DrawImage(labelIntensityBgImage, offset);
								width = intensitySetting[0] * LABEL_BLOCK_WIDTH / 100;
								gfx.FillRectangle(white, dstArea.X + LABEL_INTENSITY_0_X, dstArea.Y + LABEL_INTENSITY_0_Y, width, LABEL_BLOCK_HEIGHT);

								offset.X = dstArea.X + LABEL_INTENSITY_0_X - 1;
								offset.Y = dstArea.Y + LABEL_COLOUR_0_Y - 1;
								gfx.DrawImage(labelColourBgImage, offset);
								Brush colour = new SolidBrush(colourSetting[0]);
								gfx.FillRectangle(colour, dstArea.X + LABEL_INTENSITY_0_X, dstArea.Y + LABEL_COLOUR_0_Y, LABEL_BLOCK_WIDTH, LABEL_BLOCK_HEIGHT);
								colour.Dispose();
							}
							if (enabledInSceneSetting[1] && ((compositeDeviceEnabled & CompositeDeviceEnabledFlags.MiddleEnabled) != 0))
							{
								offset.X = dstArea.X + LABEL_INTENSITY_1_X - 1;
								offset.Y = dstArea.Y + LABEL_INTENSITY_1_Y - 1;
								gfx.DrawImage(labelIntensityBgImage, offset);
								width = intensitySetting[1] * LABEL_BLOCK_WIDTH / 100;
								gfx.FillRectangle(white, dstArea.X + LABEL_INTENSITY_1_X, dstArea.Y + LABEL_INTENSITY_1_Y, width, LABEL_BLOCK_HEIGHT);

								offset.X = dstArea.X + LABEL_INTENSITY_1_X - 1;
								offset.Y = dstArea.Y + LABEL_COLOUR_1_Y - 1;
								gfx.DrawImage(labelColourBgImage, offset);
								Brush colour = new SolidBrush(colourSetting[1]);
								gfx.FillRectangle(colour, dstArea.X + LABEL_INTENSITY_1_X, dstArea.Y + LABEL_COLOUR_1_Y, LABEL_BLOCK_WIDTH, LABEL_BLOCK_HEIGHT);
								colour.Dispose();
							}
							if (enabledInSceneSetting[2] && ((compositeDeviceEnabled & CompositeDeviceEnabledFlags.RightEnabled) != 0))
							{
								offset.X = dstArea.X + LABEL_INTENSITY_2_X - 1;
								offset.Y = dstArea.Y + LABEL_INTENSITY_2_Y - 1;
								gfx.DrawImage(labelIntensityBgImage, offset);
								width = intensitySetting[2] * LABEL_BLOCK_WIDTH / 100;
								gfx.FillRectangle(white, dstArea.X + LABEL_INTENSITY_2_X, dstArea.Y + LABEL_INTENSITY_2_Y, width, LABEL_BLOCK_HEIGHT);

								offset.X = dstArea.X + LABEL_INTENSITY_2_X - 1;
								offset.Y = dstArea.Y + LABEL_COLOUR_2_Y - 1;
								gfx.DrawImage(labelColourBgImage, offset);
								Brush colour = new SolidBrush(colourSetting[2]);
								gfx.FillRectangle(colour, dstArea.X + LABEL_INTENSITY_2_X, dstArea.Y + LABEL_COLOUR_2_Y, LABEL_BLOCK_WIDTH, LABEL_BLOCK_HEIGHT);
								colour.Dispose();
							}
						}
						white.Dispose();
					}
				}
			}
			
			#region Debug
			public override string ToString()
			{
				// Debug text that combines the current bounds with the device data.
				return "Area=" + BoundingRectangle + ", Device=" + deviceData;
			}
			#endregion
		}
	}
}
