namespace Zentevik.velbeLio.DirectControlUI
{
	using System;
	using Zentevik.velbeLio.DirectControlUI.velbeLioData;
	using System.Text;

	/// <summary>
	/// This class is a Singleton
	/// </summary>
	class SceneDatabase
	{
		#region Public
		/// <summary>
		/// The first call creates the scene folder and loads all 15 scenes from disk, so it does
		/// file I/O.
		/// </summary>
		public static SceneDatabase GetInstance()
		{
			// if this is the first time this has been called create the singleton instance
			if (instance == null)
			{
				instance = new SceneDatabase();
			}
			
			return instance;
		}

		/// <param name="newName"> New user assigned name to the scene </param>
		/// <param name="ID"> ID of the scene </param>
		public void RenameScene(int ID, string newName)
		{	
			// loads the scene into memory, saves the new scene data, and then replaces the user name.
			//	(this will save user changes made to settings!)
			SceneData tempData = SceneData.Load(ID);
			// The file is reloaded first, so every setting stored on disk is written back with the
			// new name.
			tempData.Name = newName;
			tempData.Save(false);

			// Only the name of the cached copy changes. Its other settings stay as they were in
			// memory.
			sceneData[ID-1].Name = newName;
		}


		public SceneData GetSceneData(int ID)
		{
			// Scene IDs are 1-based, from 1 to 15. Passing 0 or 16 throws
			// IndexOutOfRangeException.
			return sceneData[ID-1];
		}		

		/// <summary>
		/// Create the scene file directory if it doesnt already exist
		/// </summary>
		private void PrepareSceneFileDirectory()
		{
			try
			{
				// Create the directory where the scene files are saved.
				string startupPath = System.Windows.Forms.Application.StartupPath +"";

				StringBuilder sceneFileDir = new StringBuilder();
				sceneFileDir.AppendFormat("{0}\\{1}", startupPath, Properties.Resources.folder_scenes);

				string sceneFileDirPath = sceneFileDir.ToString();

				if (!System.IO.Directory.Exists(sceneFileDirPath))
				{
					System.IO.Directory.CreateDirectory(sceneFileDirPath);
				}

				// If creating the folder throws, this call is skipped. The error is only logged
				// and scenes still load.
				SceneData.SetFileDirectory(sceneFileDirPath);
			}
			catch (Exception e)
			{
				Report.Log(Report.Source.SceneData,
					"SceneDatabase: Failed to create scene file dir, {0}", e.Message);
			}
		}

		/// <summary>
		/// Reloads a specific scene from disk
		/// </summary>
		public void ReloadScene(int ID)
		{
			// This replaces the cached object, so references taken earlier keep the old data.
			sceneData[ID - 1] = SceneData.Load(ID);
		}

		/// <summary>
		/// Loads all 15 scenes into memory
		/// </summary>
		private void LoadAllScenes()
		{
			// There are always 15 slots, and scene ID n lives at index n-1.
			sceneData = new SceneData[15];

			for (int id=0; id<15; id++)
			{
				sceneData[id] = SceneData.Load(id+1);
			}
		}

		/// <summary>
		/// Saves all the scenes to disk
		/// </summary>
		private void SaveAllScenes()
		{
			foreach (SceneData scene in sceneData)
			{
				scene.Save();
			}

		}
		#endregion

		#region Private

		/// <summary>
		/// Private Constructor, so only singleton can construct!
		/// </summary>
		private SceneDatabase()
		{
			this.PrepareSceneFileDirectory();
			// 0 means no scene is running, which is why valid IDs start at 1.
			this.runningSceneID = 0; // no scene running
			this.sceneBrightness = 0;

			this.LoadAllScenes();
		}

		public void RestartScene(int sceneBrightness)
		{
			if (this.runningSceneID != 0)
			{
				Report.Log(Report.Source.SceneData,
					"Restarting scene {0:00}", runningSceneID);

				// Copied here because StopScene resets runningSceneID to 0.
				int currentRunningSceneID = this.runningSceneID;
				// false leaves the devices on instead of sending STOP to all of them before the
				// rerun.
				this.StopScene(false);
				this.RunScene(currentRunningSceneID, sceneBrightness);
			}
		}

		public bool IsSceneRunning()
		{
			if (this.runningSceneID != 0)
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		public void RunScene(int id, int sceneBrightness)
		{
			// Running the scene that is already running does nothing and keeps the old brightness.
			// RestartScene applies a new brightness.
			if (this.runningSceneID != id)
			{
				// STOP goes to every device only when switching to a preset scene. The previous
				// scene is stopped before the ID changes.
				StopScene( ScenesList.IsPresetScene(id) );

				this.runningSceneID  = id;
				this.sceneBrightness = sceneBrightness;
				Report.Log(Report.Source.SceneData,
					"Running scene {0:00}", runningSceneID);

				this.GetSceneData(this.runningSceneID).Run(false); //don't re-save when running a scene 	

			}
		}

		public void StopScene(bool stopAllDevices)
		{
			if (this.runningSceneID != 0)
			{
				Report.Log(Report.Source.SceneData,
					"Stopping scene {0:00}", this.runningSceneID);

				this.GetSceneData(this.runningSceneID).Stop();

				if (stopAllDevices)
				{
					Report.Log(Report.Source.SceneData,
						"Sending STOP to all devices");
					DeviceDatabase.GetInstance().StopAllDevices();
				}

				this.runningSceneID = 0;
			}
		}
	
		public void SendDeviceSetting(DeviceData deviceData, int value)
		{
			if (!deviceData.Enabled)
			{
				// ignore
				return;
			}

			// While no scene runs, live adjustments are dropped and not queued.
			if (this.runningSceneID == 0)
			{
				// ignore, don't send device settings while no scene is running.
				return;
			}
			
			if (deviceData.Type == DeviceType.Fan)
			{
				FanDeviceData device = (FanDeviceData) deviceData;
				Report.Log(Report.Source.SceneData,
					"Sending '{0}' intensity {1}", 
					deviceData.Description, value);

				device.Intensity = value;
			}
			else
			{
				Report.Log(Report.Source.SceneData,
					"Device type mis-match when sending fan setting");
			}
		}

		public void SendDeviceSetting(DeviceData deviceData, HSBColour value)
		{
			if (!deviceData.Enabled)
			{
				// ignore
				return;
			}
			
			if (this.runningSceneID == 0)
			{
				// ignore, don't send device settings while no scene is running.
				return;
			}
			
			// Scene brightness scales only static scenes. For example, brightness 75 with scene
			// brightness 33 gives 75 × 0.33 = 24.75, which the cast truncates to 24.
			if( sceneData[this.runningSceneID-1].AnimatedState == ScenesList.SceneAnimatedState.NotAnimated )	// Do not change when animated.
			{
				float tmpBrightness = value.Brightness;
				
				// Modify brightness to include overall brightness setting(1 - 100%);
				tmpBrightness *= (this.sceneBrightness/100.0f);
				value.Brightness = (int)tmpBrightness;
			}


			RGBColour rgbColour = ColourConvertor.HSBToRGBColour(value);

			// Lights and speaker lights share LightDeviceData. Wall washers have their own type.
			if (deviceData.Type == DeviceType.Light || deviceData.Type == DeviceType.SpeakerLight)
			{
				LightDeviceData device = (LightDeviceData) deviceData;
				Report.Log(Report.Source.SceneData,
					"Sending '{0}' {1}", 
					deviceData.Description, rgbColour);

				device.Color = rgbColour;
			}
			else if (deviceData.Type == DeviceType.WallWasher)
			{
				WallWasherDeviceData device = (WallWasherDeviceData) deviceData;
				Report.Log(Report.Source.SceneData,
					"Sending '{0}' {1}", 
					deviceData.Description, rgbColour);

				device.Color = rgbColour;
			}
			else
			{
				Report.Log(Report.Source.SceneData,
					"Device type mis-match when sending light setting");
			}

		}

		public void SendDeviceOff(DeviceData deviceData)
		{
			if (!deviceData.Enabled)
			{
				// ignore
				return;
			}

			if (this.runningSceneID == 0)
			{
				// ignore, don't send device settings while no scene is running.
				return;
			}
			
			Report.Log(Report.Source.SceneData,
				"Sending '{0}' OFF.", deviceData.Description);

			deviceData.Stop();
		}


		private static SceneDatabase instance;

		private int runningSceneID;
		private int sceneBrightness;
		private SceneData[] sceneData;
	
		#endregion
	}
}
