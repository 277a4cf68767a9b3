/*
 * Holds one lighting scene and saves and loads it as Scene{ID:00}.xml in a shared folder. Each
 * SceneDevice subclass keeps a saved snapshot of a fan, light or wall washer, and can show it in a
 * DeviceOverview or send it to the device. Snapshots are linked to live DeviceData only at run
 * time, by ValidateScene or GetSceneDevice. Display, RunNonAnimated and Save(true) rely on those
 * links. Run and Stop take the same path: a script for preset scenes, an AnimatedSceneRunner
 * thread for animated ones, or a one-off send for static ones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System.ComponentModel;

namespace Zentevik.velbeLio.DirectControlUI
{
    [Serializable]
    public class SceneData
    {
        /// <summary>
        /// XmlIgnore keeps this flag out of the file, so a loaded scene starts unmodified.
        /// </summary>
        [XmlIgnore()]
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Brightness
        {
            get { return brightness; }
            set { brightness = value; }
        }

        public ScenesList.SceneAnimatedState AnimatedState
        {
            get { return animatedState; }
            set { animatedState = value; }
        }

        public int IntensityStart
        {
            get { return intensityStart; }
            set { intensityStart = value; }
        }

        public int IntensityEnd
        {
            get { return intensityEnd; }
            set { intensityEnd = value; }
        }

        public DualSlider.DirectionMode IntensityDirection
        {
            get { return intensityDirection; }
            set { intensityDirection = value; }
        }

        public int ColourStart
        {
            get { return colourStart; }
            set { colourStart = value; }
        }

        public int ColourEnd
        {
            get { return colourEnd; }
            set { colourEnd = value; }
        }

        public DualSlider.DirectionMode ColourDirection
        {
            get { return colourDirection; }
            set { colourDirection = value; }
        }
        
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        
        /// <summary>
        /// XmlSerializer reads this array when saving and sets it when loading. The getter returns
        /// a fresh array, so adding to it does not change the list, while edits to its elements do.
        /// The setter replaces the list contents; AddRange throws ArgumentNullException for null.
        /// </summary>
        public SceneDevice[] DeviceData
        {
            get
            {
                return (sceneDeviceList.ToArray());
            }
            set
            {
                sceneDeviceList.Clear();
                sceneDeviceList.AddRange(value);
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the device list, the used-device list and
        /// the thread reference, so device edits made through either object show in both.
        /// </summary>
        public SceneData MakePreviewCopy()
        {
            return ((SceneData)this.MemberwiseClone());
        }

        /// <summary>
        /// Static, so Load and Save for every scene build their paths from this one folder.
        /// </summary>
        public static void SetFileDirectory(string path)
        {
            fileDirectory = path;
        }

        /// <summary>
        /// For ID 7 this reads Scene07.xml. Any failure, such as a missing file or unreadable XML,
        /// is logged and a default scene is returned, so callers always get an object. ID is set
        /// afterwards because it is a private field with no property and is never in the XML.
        /// Preset scenes are forced to Animated whatever the file says.
        /// </summary>
        public static SceneData Load(int ID)
        {
            StringBuilder fileName = new StringBuilder();
            fileName.AppendFormat("{0}\\Scene{1:00}.xml", fileDirectory, ID);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(SceneData));
            System.IO.StreamReader streamReader;
            SceneData newSceneData;

            try
            {
                using (streamReader = System.IO.File.OpenText(fileName.ToString()))
                {
                    newSceneData = (SceneData)xmlSerializer.Deserialize(streamReader);
                    streamReader.Close();
                }
            }
            catch (Exception e)
            {
                Report.Log(Report.Source.SceneData, "SceneDatabase: No file found for scene {0:00}, {1}", ID, e.Message);
                newSceneData = new SceneData();
            }

            newSceneData.ID = ID;            
            if (ScenesList.IsPresetScene(newSceneData.ID))
            {
                newSceneData.AnimatedState = ScenesList.SceneAnimatedState.Animated;
            }

            return (newSceneData);
        }

        /// <summary>
        /// Builds a default snapshot of the live device's type, copies its description, location
        /// and type, and links it back. The new entry joins sceneDeviceList and the live device
        /// joins actualDevicesUsed, so RunNonAnimated will not switch it off. Any type other than
        /// fan, light, speaker light or wall washer gives null and adds nothing.
        /// </summary>
        private SceneDevice CreateSceneDevice(DeviceData actualDevice)
        {
            SceneDevice newSceneDevice;

            switch (actualDevice.Type)
            {
                case DeviceType.Fan:
                    FanDeviceData fanDeviceData = (FanDeviceData)actualDevice;
                    SceneFanDevice newSceneFanDevice = new SceneFanDevice();
                    newSceneFanDevice.Description = fanDeviceData.Description;
                    newSceneDevice = newSceneFanDevice;
                    break;

                case DeviceType.Light:
                case DeviceType.SpeakerLight:
                    LightDeviceData lightDeviceData = (LightDeviceData)actualDevice;
                    SceneLightDevice newSceneLightDevice = new SceneLightDevice();
                    newSceneLightDevice.Description = lightDeviceData.Description;
                    newSceneDevice = newSceneLightDevice;
                    break;

                case DeviceType.WallWasher:
                    WallWasherDeviceData wallWasherDeviceData = (WallWasherDeviceData)actualDevice;
                    SceneWallWasherDevice newSceneWallWasherDevice = new SceneWallWasherDevice();
                    // SelectedLight is switched to each of the three lights in turn to read its
                    // Description, then restored so the shared live object is left as found.
                    WallWasherDeviceData.WallWasherLight oldSelectedLight = wallWasherDeviceData.SelectedLight;
                    wallWasherDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Left;
                    newSceneWallWasherDevice.LeftDescription = wallWasherDeviceData.Description;
                    wallWasherDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Middle;
                    newSceneWallWasherDevice.MiddleDescription = wallWasherDeviceData.Description;
                    wallWasherDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Right;
                    newSceneWallWasherDevice.RightDescription = wallWasherDeviceData.Description;
                    wallWasherDeviceData.SelectedLight = oldSelectedLight;
                    newSceneDevice = newSceneWallWasherDevice;
                    break;

                default:
                    newSceneDevice = null;
                    break;
            }

            if (newSceneDevice != null)
            {
                newSceneDevice.Location = actualDevice.Location;
                newSceneDevice.Type = actualDevice.Type;
                newSceneDevice.ActualDevice = actualDevice;
                sceneDeviceList.Add(newSceneDevice);
                actualDevicesUsed.Add(actualDevice);
            }

            return (newSceneDevice);
        }

        /// <summary>
        /// Finds the snapshot linked to this live device by reference and creates one if there is
        /// none. The result is null only for an unsupported type.
        /// </summary>
        public SceneDevice GetSceneDevice(DeviceData actualDevice)
        {
            SceneDevice sceneDevice = null;
            foreach (SceneDevice device in sceneDeviceList)
            {
                if (device.ActualDevice == actualDevice)
                {
                    sceneDevice = device;
                    break;
                }
            }
            if (sceneDevice == null)
            {
                sceneDevice = CreateSceneDevice(actualDevice);
            }

            return (sceneDevice);
        }

        /// <summary>
        /// Drops snapshots with no live device and copies each live device's current location into
        /// its snapshot. The index advances only when nothing is removed, because RemoveAt shifts
        /// the next entry into slot i.
        /// </summary>
        private void FilterSceneDevices()
        {
            for (int i = 0; i < sceneDeviceList.Count; )
            {
                SceneDevice sceneDevice = sceneDeviceList[i];
                if (sceneDevice.ActualDevice == null)
                {
                    sceneDeviceList.RemoveAt(i);
                }
                else if (sceneDevice.Location != sceneDevice.ActualDevice.Location)
                {
                    sceneDevice.Location = sceneDevice.ActualDevice.Location;
                    i++;
                }
                else
                {
                    i++;
                }
            }
        }

        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// Save(true) filters first, so any snapshot ValidateScene could not link is dropped from
        /// the file for good, while Save(false) writes the list as it is. The file is overwritten,
        /// and failures are logged, not thrown.
        /// </summary>
        public void Save(bool modifyData)
        {
            if (modifyData)
            {
                FilterSceneDevices();
            }

            StringBuilder fileName = new StringBuilder();
            fileName.AppendFormat("{0}\\Scene{1:00}.xml", fileDirectory, ID);

            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            try
            {
                System.IO.StreamWriter streamWriter;

                using (streamWriter = System.IO.File.CreateText(fileName.ToString()))
                {
                    xmlSerializer.Serialize(streamWriter, this);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
            catch (Exception e)
            {
                Report.Log(Report.Source.SceneData, "SceneDatabase: Failed to save scene {0:00}, {1}", ID, e);
            }
        }

        /// <summary>
        /// A snapshot matches when the types agree, the locations agree (checked only when
        /// exactMatch is true) and the description agrees. Wall washers compare only the middle
        /// light's description, and SelectedLight is restored on both exit paths. Any other type
        /// never matches.
        /// </summary>
        private bool DevicesMatch(SceneDevice sceneDevice, DeviceData actualDevice, bool exactMatch)
        {
            if (sceneDevice.Type == actualDevice.Type)
            {
                if ((sceneDevice.Location == actualDevice.Location) || (!exactMatch))
                {
                    switch (sceneDevice.Type)
                    {
                        case DeviceType.Fan:
                            if (((SceneFanDevice)sceneDevice).Description.Equals(actualDevice.Description))
                            {
                                return (true);
                            }
                            break;

                        case DeviceType.Light:
                        case DeviceType.SpeakerLight:
                            if (((SceneLightDevice)sceneDevice).Description.Equals(actualDevice.Description))
                            {
                                return (true);
                            }
                            break;

                        case DeviceType.WallWasher:
                            WallWasherDeviceData wallWasherDeviceData = (WallWasherDeviceData)actualDevice;
                            WallWasherDeviceData.WallWasherLight oldSelectedLight = wallWasherDeviceData.SelectedLight;
                            wallWasherDeviceData.SelectedLight = WallWasherDeviceData.WallWasherLight.Middle;
                            if (((SceneWallWasherDevice)sceneDevice).MiddleDescription.Equals(wallWasherDeviceData.Description))
                            {
                                wallWasherDeviceData.SelectedLight = oldSelectedLight;
                                return (true);
                            }
                            wallWasherDeviceData.SelectedLight = oldSelectedLight;
                            break;
                    }
                }
            }

            return (false);
        }

        /// <summary>
        /// Re-links every snapshot to the visible devices in two passes, using each live device at
        /// most once. The first pass needs type, location and description to agree; the second
        /// drops the location test. Example: a light saved at Left but now at Right misses the
        /// first pass, is linked in the second, and Save(true) later records Right.
        /// </summary>
        public void ValidateScene()
        {
            List<DeviceData> actualDevices = DeviceDatabase.GetInstance().VisibleDevices.GetOverviewDevices();

            // Cleared so that links from an earlier validation cannot hold devices back.
            actualDevicesUsed.Clear();

            // First look for exact position matches
            foreach (SceneDevice sceneDevice in sceneDeviceList)
            {
                // Reset so a snapshot whose device is gone stays null and is skipped by Display
                // and SendSetting.
                sceneDevice.ActualDevice = null;
                foreach (DeviceData actualDevice in actualDevices)
                {
                    if (DevicesMatch(sceneDevice, actualDevice, true))
                    {
                        if (!actualDevicesUsed.Contains(actualDevice))
                        {
                            sceneDevice.ActualDevice = actualDevice;
                            actualDevicesUsed.Add(actualDevice);
                            break;
                        }
                    }
                }
            }

            // Now look for non-position matches
            if (sceneDeviceList.Count != actualDevicesUsed.Count)
            {
                // The counts differ only while some snapshot is unlinked, since each link adds one
                // entry. Each free live device goes to the first unlinked snapshot with the same
                // type and description.
                foreach (DeviceData actualDevice in actualDevices)
                {
                    if (!actualDevicesUsed.Contains(actualDevice))
                    {
                        foreach (SceneDevice sceneDevice in sceneDeviceList)
                        {
                            if (sceneDevice.ActualDevice == null)
                            {
                                if (DevicesMatch(sceneDevice, actualDevice, false))
                                {
                                    sceneDevice.ActualDevice = actualDevice;
                                    actualDevicesUsed.Add(actualDevice);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults give a full hue circle from 0 to 360, intensity from 0 to 100, both increasing,
        /// a 5 s duration, no animation and no devices.
        /// </summary>
        public SceneData()
        {
            name = "";
            brightness = 100;
            animatedState = ScenesList.SceneAnimatedState.NotAnimated;
            intensityStart = 0;
            intensityEnd = 100;
            intensityDirection = DualSlider.DirectionMode.Increasing;
            colourStart = 0;
            colourEnd = 360;
            colourDirection = DualSlider.DirectionMode.Increasing;
            duration = 5;
            sceneDeviceList = new List<SceneDevice>();
            ID = 0;
            actualDevicesUsed = new List<DeviceData>();
            animatedSceneThread = null;
            modified = false;
        }

        /// <summary>
        /// All devices are disabled in the overview first, then each linked snapshot shows its own
        /// device, so devices outside the scene stay shown as disabled.
        /// </summary>
        public void Display(DeviceOverview overview)
        {
            overview.ApplySceneSettings(ID, animatedState);
            overview.DisableAllDevicesInScene();
            foreach (SceneDevice device in sceneDeviceList)
            {
                if (device.ActualDevice != null)
                {
                    device.Display(overview);
                }
            }
        }

        /// <summary>
        /// The thread is kept so StopAnimated can abort it; a preview caps each fade leg at 60 s.
        /// </summary>
        private void RunAnimated(bool animatedPreview)
        {
            AnimatedSceneRunner runner = new AnimatedSceneRunner(animatedPreview, this);
            animatedSceneThread = new System.Threading.Thread(runner.RunMethod);
            animatedSceneThread.Start();
        }

        /// <summary>
        /// Abort raises ThreadAbortException in RunMethod, which resets it and returns. Join waits
        /// at most 5000 ms, and the reference is dropped either way.
        /// </summary>
        private void StopAnimated()
        {
            animatedSceneThread.Abort();
            animatedSceneThread.Join(ANIMATED_SCENE_THREAD_JOIN_TIMEOUT);
            animatedSceneThread = null;
        }

        /// <summary>
        /// Preset IDs 11 to 15 each send their own embedded script resource; any other ID sends
        /// nothing.
        /// </summary>
        private void RunScripted()
        {
            string script;

            switch (ID)
            {
                case 11:
                    script = Properties.Resources.velbeLio_script_scene_11;
                    break;

                case 12:
                    script = Properties.Resources.velbeLio_script_scene_12;
                    break;

                case 13:
                    script = Properties.Resources.velbeLio_script_scene_13;
                    break;

                case 14:
                    script = Properties.Resources.velbeLio_script_scene_14;
                    break;

                case 15:
                    script = Properties.Resources.velbeLio_script_scene_15;
                    break;

                default:
                    script = null;
                    break;
            }

            if (script != null)
            {
                velbeLioSystem.SendScript(script);
            }
        }

        private void StopScripted()
        {
            velbeLioSystem.StopScript();
        }

        /// <summary>
        /// Every snapshot is sent with stopIfDisabledInScene set, so disabled parts are switched
        /// off. Then every visible device not in actualDevicesUsed is turned off. If the scene was
        /// never validated, snapshots are unlinked, nothing is sent for them, and all visible
        /// devices end up off.
        /// </summary>
        private void RunNonAnimated()
        {
            foreach (SceneDevice device in sceneDeviceList)
            {
                device.SendSetting(true);
            }

            // Now turn off all devices that are not in the scene. If the device is a wall washer, we need to turn off
            // left, middle and right individually.
            List<DeviceData> visibleDevices = DeviceDatabase.GetInstance().VisibleDevices.GetOverviewDevices();
            {
                SceneDatabase sceneDatabase = SceneDatabase.GetInstance();
                foreach (DeviceData device in visibleDevices)
                {
                    if (!actualDevicesUsed.Contains(device))
                    {
                        // Wall washer lights are turned off one at a time by selecting each, and
                        // the previous selection is restored.
                        if (device.Type == DeviceType.WallWasher)
                        {
                            WallWasherDeviceData wallWasherDevice = (WallWasherDeviceData)device;
                            WallWasherDeviceData.WallWasherLight oldSelected = wallWasherDevice.SelectedLight;
                            wallWasherDevice.SelectedLight = WallWasherDeviceData.WallWasherLight.Left;
                            sceneDatabase.SendDeviceOff(device);
                            wallWasherDevice.SelectedLight = WallWasherDeviceData.WallWasherLight.Middle;
                            sceneDatabase.SendDeviceOff(device);
                            wallWasherDevice.SelectedLight = WallWasherDeviceData.WallWasherLight.Right;
                            sceneDatabase.SendDeviceOff(device);
                            wallWasherDevice.SelectedLight = oldSelected;
                        }
                        else
                        {
                            sceneDatabase.SendDeviceOff(device);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A static scene has no running work, so stopping leaves devices at their last settings.
        /// </summary>
        private void StopNonAnimated()
        {
        }

        /// <summary>
        /// Preset IDs take the scripted path whatever animatedState says; otherwise animatedState
        /// picks animated or static.
        /// </summary>
        public void Run(bool animatedPreview)
        {
            if (ScenesList.IsPresetScene(ID))
            {
                Report.Log(Report.Source.SceneData, "Scripted animated scene");
                RunScripted();
            }
            else if (animatedState == ScenesList.SceneAnimatedState.Animated)
            {
                Report.Log(Report.Source.SceneData, "Animated scene, preview is {0}", animatedPreview);
                RunAnimated(animatedPreview);
            }
            else
            {
                Report.Log(Report.Source.SceneData, "Non-animated scene");
                RunNonAnimated();
            }
        }

        /// <summary>
        /// Stop makes the same choice as Run, so each stop matches its start; the animated branch
        /// uses the thread that RunAnimated stored.
        /// </summary>
        public void Stop()
        {
            if (ScenesList.IsPresetScene(ID))
            {
                Report.Log(Report.Source.SceneData, "Scripted animated scene");
                StopScripted();
            }
            else if (animatedState == ScenesList.SceneAnimatedState.Animated)
            {
                Report.Log(Report.Source.SceneData, "Animated scene");
                StopAnimated();
            }
            else
            {
                Report.Log(Report.Source.SceneData, "Non-animated scene");
                StopNonAnimated();
            }
        }

        const int ANIMATED_SCENE_THREAD_JOIN_TIMEOUT = 5000;

        string name;
        ScenesList.SceneAnimatedState animatedState;
        int intensityStart;
        int intensityEnd;
        DualSlider.DirectionMode intensityDirection;
        int colourStart;
        int colourEnd;
        DualSlider.DirectionMode colourDirection;
        int duration;
        List<SceneDevice> sceneDeviceList;
        int brightness;
        /// <summary>
        /// Not serialized: Load sets it from the requested number and Save uses it for the file
        /// name.
        /// </summary>
        int ID;
        static string fileDirectory = "";
        System.Threading.Thread animatedSceneThread;
        bool modified;
        /// <summary>
        /// Live devices linked to a snapshot; RunNonAnimated turns off every visible device not in
        /// this list.
        /// </summary>
        private List<DeviceData> actualDevicesUsed;
    }

    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the three concrete subclasses inside the
    /// DeviceData array.
    /// </summary>
    [XmlInclude(typeof(SceneFanDevice))]
    [XmlInclude(typeof(SceneWallWasherDevice))]
    [XmlInclude(typeof(SceneLightDevice))]
    [Serializable]
    public abstract class SceneDevice
    {
        public abstract void Display(DeviceOverview overview);

        /// <summary>
        /// With stopIfDisabledInScene set, a disabled part is switched off; without it, a disabled
        /// part is left alone.
        /// </summary>
        public abstract void SendSetting(bool stopIfDisabledInScene);

        /// <summary>
        /// The live link is never saved; after loading it is rebuilt by ValidateScene or
        /// CreateSceneDevice.
        /// </summary>
        [XmlIgnore()]
        public DeviceData ActualDevice
        {
            get { return actualDevice; }
            set { actualDevice = value; }
        }

        public DeviceType Type
        {
            get { return type; }
            set { type = value; }
        }

        public DeviceLocation Location
        {
            get { return location; }
            set { location = value; }
        }

        public SceneDevice()
        {
            type = DeviceType.Light;
            location = DeviceLocation.Center;
            actualDevice = null;
        }

        protected DeviceType type;
        protected DeviceLocation location;
        protected DeviceData actualDevice;
    }

    [Serializable]
    public class SceneLightDevice : SceneDevice
    {
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public HSBColour Colour
        {
            get { return colour; }
            set { colour = value; }
        }

        public SceneLightDevice()
        {
            enabled = false;
            description = "";
            colour = new HSBColour(0, 100, 100);
            type = DeviceType.Light;
        }

        public override void Display(DeviceOverview overview)
        {
            if (actualDevice != null)
            {
                overview.ApplyDeviceSettings(actualDevice, enabled, colour);
            }
        }

        /// <summary>
        /// Enabled sends the colour, disabled sends off only when asked, and an unlinked snapshot
        /// does nothing.
        /// </summary>
        public override void SendSetting(bool stopIfDisabledInScene)
        {
            if (actualDevice != null)
            {
                if (enabled)
                {
                    SceneDatabase.GetInstance().SendDeviceSetting(actualDevice, colour);
                }
                else if (stopIfDisabledInScene)
                {
                    SceneDatabase.GetInstance().SendDeviceOff(actualDevice);
                }
            }
        }

        protected string description;
        protected HSBColour colour;
        protected bool enabled;
    }

    [Serializable]
    public class SceneWallWasherDevice : SceneDevice
    {
        public bool LeftEnabled
        {
            get { return leftEnabled; }
            set { leftEnabled = value;  }
        }

        public string LeftDescription
        {
            get { return leftDescription;  }
            set { leftDescription = value; }
        }

        public HSBColour LeftColour
        {
            get { return leftColour; }
            set { leftColour = value; }
        }

        public bool MiddleEnabled
        {
            get { return middleEnabled; }
            set { middleEnabled = value; }
        }

        public string MiddleDescription
        {
            get { return middleDescription; }
            set { middleDescription = value; }
        }

        public HSBColour MiddleColour
        {
            get { return middleColour; }
            set { middleColour = value; }
        }


        public bool RightEnabled
        {
            get { return rightEnabled; }
            set { rightEnabled = value; }
        }

        public string RightDescription
        {
            get { return rightDescription; }
            set { rightDescription = value; }
        }

        public HSBColour RightColour
        {
            get { return rightColour; }
            set { rightColour = value; }
        }

        public SceneWallWasherDevice()
        {
            leftEnabled = false;
            leftDescription = "";
            leftColour = new HSBColour(0, 100, 100);

            middleEnabled = false;
            middleDescription = "";
            middleColour = new HSBColour(0, 100, 100);

            rightEnabled = false;
            rightDescription = "";
            rightColour = new HSBColour(0, 100, 100);

            type = DeviceType.WallWasher;
        }

        public override void Display(DeviceOverview overview)
        {
            // Built in left, middle, right order for the overview.
            bool[] enabled = new bool[3] { leftEnabled, middleEnabled, rightEnabled };
            HSBColour[] colour = new HSBColour[3] { leftColour, middleColour, rightColour };

            if (actualDevice != null)
            {
                overview.ApplyDeviceSettings(actualDevice, enabled, colour);
            }
        }

        /// <summary>
        /// Each light is selected on the shared live object before its own send, and the caller's
        /// selection is restored at the end. The cast holds because links are made only between
        /// devices of the same type.
        /// </summary>
        public override void SendSetting(bool stopIfDisabledInScene)
        {
            if (actualDevice != null)
            {
                WallWasherDeviceData wallWasherDevice = (WallWasherDeviceData)actualDevice;
                WallWasherDeviceData.WallWasherLight oldSelected = wallWasherDevice.SelectedLight;

                wallWasherDevice.SelectedLight = WallWasherDeviceData.WallWasherLight.Left;
                if (leftEnabled)
                {
                    SceneDatabase.GetInstance().SendDeviceSetting(actualDevice, leftColour);
                }
                else if (stopIfDisabledInScene)
                {
                    SceneDatabase.GetInstance().SendDeviceOff(actualDevice);
                }

                wallWasherDevice.SelectedLight = WallWasherDeviceData.WallWasherLight.Middle;
                if (middleEnabled)
                {
                    SceneDatabase.GetInstance().SendDeviceSetting(actualDevice, middleColour);
                }
                else if (stopIfDisabledInScene)
                {
                    SceneDatabase.GetInstance().SendDeviceOff(actualDevice);
                }

                wallWasherDevice.SelectedLight = WallWasherDeviceData.WallWasherLight.Right;
                if (rightEnabled)
                {
                    SceneDatabase.GetInstance().SendDeviceSetting(actualDevice, rightColour);
                }
                else if (stopIfDisabledInScene)
                {
                    SceneDatabase.GetInstance().SendDeviceOff(actualDevice);
                }

                wallWasherDevice.SelectedLight = oldSelected;
            }
        }

        protected HSBColour leftColour;
        protected HSBColour middleColour;
        protected HSBColour rightColour;
        protected string leftDescription;
        protected string middleDescription;
        protected string rightDescription;
        protected bool leftEnabled;
        protected bool middleEnabled;
        protected bool rightEnabled;
    }

    [Serializable]
    public class SceneFanDevice : SceneDevice
    {
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Intensity
        {
            get { return intensity; }
            set { intensity = value; }
        }

        public SceneFanDevice()
        {
            enabled = false;
            description = "";
            intensity = 100;
            type = DeviceType.Fan;
        }

        public override void Display(DeviceOverview overview)
        {
            if (actualDevice != null)
            {
                overview.ApplyDeviceSettings(actualDevice, enabled, intensity);
            }
        }

        /// <summary>
        /// Same rule as the light, but a fan sends its intensity instead of a colour.
        /// </summary>
        public override void SendSetting(bool stopIfDisabledInScene)
        {
            if (actualDevice != null)
            {
                if (enabled)
                {
                    SceneDatabase.GetInstance().SendDeviceSetting(actualDevice, intensity);
                }
                else if (stopIfDisabledInScene)
                {
                    SceneDatabase.GetInstance().SendDeviceOff(actualDevice);
                }
            }
        }

        protected string description;
        protected int intensity;
        protected bool enabled;
    }
}
