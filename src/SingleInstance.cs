/*
 * Detects whether another copy of this program holds a machine-wide named mutex and, if so, brings
 * that copy's window to the front. The public methods delegate to the nested implementor and log
 * and swallow any exception, so IsAlreadyRunning then answers NotRunning. The implementor names
 * the mutex after the assembly's GuidAttribute value or module name and maps creation outcomes and
 * exceptions to a RunningState. Switching looks for another process with the same executable path,
 * takes its window handle, and then restores and foregrounds it.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;

namespace Zentevik.velbeLio.DirectControlUI
{
	public class SingleInstance
	{
		public enum RunningState
		{
			NotRunning		= 0, // Important - do not change numeration!!!
			RunningByThisUser = 1,
			RunningByOtherUser = 2
		};

		public static RunningState IsAlreadyRunning ()
		{
			// The default applies when the check throws, so a failure lets this instance start.
			RunningState result = RunningState.NotRunning;
			try
			{
				result = SingleInstanceImplementor.IsAlreadyRunning ();
			}
			catch (Exception ex) 
			{
				Report.Log (Report.Source.Settings, "Cannot check for existing instance: {0}.", ex.Message);
			}
			return result;
		}

		public static void SwitchToExistingInstance ()
		{
			try
			{
				SingleInstanceImplementor.SwitchToExistingInstance ();
			}
			catch (Exception ex) 
			{
				Report.Log (Report.Source.Settings, "Cannot switch to existing instance: {0}.", ex.Message);
			}
		}

		private static class SingleInstanceImplementor
		{
			// non-interop constants...
			private const uint WM_SYSCOMMAND = 0x0112;
			private const uint SC_RESTORE    = 0xF120;
			// Mutex object, visible through the entire AppDomain.
			private static Mutex appMutex = null;
			
			// import function SetForegroundWindow from user32.
			[DllImport("user32.dll")]
			static extern int SetForegroundWindow(IntPtr hWnd);
	 
	 
			// import function PostMessage from user32.
			[DllImport("user32.dll")]
			static extern int PostMessage(IntPtr hWnd, UInt32 sadf, uint l, UInt32 w);
			
			[DllImport("user32.dll")]
			static extern IntPtr FindWindow(string s, string s2);

			// Gets the process ID of the thread which created the specified window
			[DllImport("user32.dll")]
			static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint pid);

			/// <summary>
			/// Check if another instance is already running.
			/// Logs activities.
			/// </summary>
			/// <returns>
			/// The running state of an existing instance.
			/// </returns>
			public static RunningState IsAlreadyRunning ()
			{
				RunningState result;
				bool mutexGranted = true;
				// The Global prefix makes the name visible across sessions, so instances started
				// by other users are found too; with no GuidAttribute and a module named App.exe,
				// the name is Global\App.exe.
				string mutexId = "Global\\" + GetMyUniqueStringID ();
				try 
				{
					// mutexGranted is true only when this call created the mutex; if it already
					// existed, this thread does not own it and another instance is assumed.
					appMutex = new Mutex (true, mutexId, out mutexGranted);

					if (mutexGranted)
					{
						result = RunningState.NotRunning;
					}
					else
					{
						result = RunningState.RunningByThisUser;
					}
				}
				catch (System.UnauthorizedAccessException ex) // The named mutex exists, but it cannot be modified by the user.
				{
					Report.Log (Report.Source.Settings, "IsAlreadyRunning(): DCUI is already running under different user: {0}", ex.Message);
					result = RunningState.RunningByOtherUser;
				}
				catch (System.IO.IOException ex) // IOException - A Win32 error occurred.
				{
					Report.Log (Report.Source.Settings, "IsAlreadyRunning(): A Win32 error occurred: {0}", ex.Message);
					// Errors other than access denial fall back to NotRunning, so the program
					// still starts.
					result = RunningState.NotRunning;
				}
				catch (System.ApplicationException ex) // ApplicationException - A named system semaphore cannot be created, probably because the operating system is exhausted.
				{
					Report.Log (Report.Source.Settings, "IsAlreadyRunning(): ApplicationException creating mutex: {0}", ex.Message);
					result = RunningState.NotRunning;
				}
				catch (System.ArgumentException ex) // internal error
				{
					Report.Log (Report.Source.Settings, "IsAlreadyRunning(): Internal error: invalid name length: {0}", ex.Message);
					result = RunningState.NotRunning;
				}
				return result;
			}

			private static string GetMyUniqueStringID ()
			{
				string result;
				Assembly ass = Assembly.GetExecutingAssembly ();
				GuidAttribute ga = System.Attribute.GetCustomAttribute (ass, typeof (GuidAttribute)) as GuidAttribute;
				if (ga != null)
				{
					result = ga.Value;
				}
				else
				{
					result = ass.ManifestModule.Name;
				}
				return result;
			}

			public static void SwitchToExistingInstance ()
			{
				IntPtr handle = GetExistingWindowHandle ();
				if (handle != IntPtr.Zero )
				{
					// SC_RESTORE brings a minimized window back before it is foregrounded;
					// PostMessage queues the message without waiting for it to be handled.
					PostMessage (handle, WM_SYSCOMMAND, SC_RESTORE, 0);
					SetForegroundWindow (handle);
				}
				else
				{
					Report.Log (Report.Source.Other, "Could not get a handle on the existing DCUI. Won't switch to it.");
				}
			}

			private static IntPtr GetExistingWindowHandle ()
			{
				IntPtr hResult = IntPtr.Zero;
				Process currProc = Process.GetCurrentProcess ();
				Process[] processes = Process.GetProcessesByName (currProc.ProcessName);
				foreach (Process p in processes)
				{
					// A process counts as an instance only if it is not this one and runs the same
					// executable file.
					if ((!p.Equals (currProc)) && (p.MainModule.FileName.Equals (currProc.MainModule.FileName)))
					{
						hResult = p.MainWindowHandle;

						// If the process has no main window handle, fall back to a top-level
						// window titled with the application name, accepted only when it belongs
						// to that same process.
						if (hResult == IntPtr.Zero)
						{
							IntPtr hNew = FindWindow (null, TextAssets.GetString (TextAssets.ID.id001_G_t_AppName));
							if (hNew != IntPtr.Zero)
							{
								uint pid;
								GetWindowThreadProcessId (hNew, out pid);
								if (pid == p.Id) 
								{
									hResult = hNew;
								}
							}
						}
						if (hResult != IntPtr.Zero)
						{
							break; // choose the first instance
						}
					}
				}
				// Every Process object is disposed, whether it matched or not.
				foreach (Process p in processes)
				{
					p.Dispose ();
				}
				currProc.Dispose ();
				return hResult;
			}
		}
	} // class singleInstance
}
