/*
 * Starts the Windows Forms application. It picks a display and formatting culture from the user's
 * UI language, lets a numeric first command-line argument override that choice, then checks that
 * the assembly may call into unmanaged memory before it opens any window. Culture selection comes
 * first, so everything created later runs on a thread that already carries the chosen culture. If
 * the permission probe succeeds, SingleInstance decides whether to open a new MainWindow or hand
 * control to a copy already running for the same user. Otherwise an error box is shown and Main
 * returns without ever running a message loop.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
namespace Zentevik.velbeLio.DirectControlUI
{
	static class Program
	{
		/// <summary>
		/// Windows Forms needs the single-threaded apartment for dialogs, clipboard and
		/// drag-and-drop, and Main reads cmdLine only at index 0.
		/// </summary>
		[STAThread]
		static void Main(string[] cmdLine)
        {
            // Both calls have to come before the first form or control is created, because
            // SetCompatibleTextRenderingDefault throws once a window exists; the trust check's
            // message box and the main window therefore have to follow them.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The LCID is logged as four hex digits, so 1031 appears as 0x0407; this is the raw
            // value the switch below maps, before any command-line override.
            Report.Log(Report.Source.App, "LCID == 0x{0:X4}", Thread.CurrentThread.CurrentUICulture.LCID); 

			// Each group lists a neutral LCID plus the regional ones for the same language, and
			// all of them collapse to one specific culture. For example, 3079 falls in the German
			// group and becomes de-DE exactly like 1031. Application.CurrentCulture drives number
			// and date formatting and CurrentUICulture drives resource lookup, so every branch
			// sets both. Passing false to CultureInfo ignores the user's Control Panel overrides
			// for that culture.
			switch(System.Threading.Thread.CurrentThread.CurrentUICulture.LCID) {
			case 6: // Danish
			case 1030:
				Report.Log(Report.Source.Other, "Language == da-DK");
				Application.CurrentCulture = new System.Globalization.CultureInfo("da-DK", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("da-DK", false);
				break;

			case 19: // Dutch
			case 1043:
			case 2067:
				Report.Log(Report.Source.Other, "Language == nl-NL");
				Application.CurrentCulture = new System.Globalization.CultureInfo("nl-NL", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("nl-NL", false);
				break;

			case 37: // Estonian
			case 1061:
				Report.Log(Report.Source.Other, "Language == et-EE");
				Application.CurrentCulture = new System.Globalization.CultureInfo("et-EE", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("et-EE", false);
				break;

			case 11: // Finnish
			case 1035:
				Report.Log(Report.Source.Other, "Language == fi-FI");
				Application.CurrentCulture = new System.Globalization.CultureInfo("fi-FI", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fi-FI", false);
				break;

			case 12: // French
			case 1036:
			case 2060:
			case 3084:
			case 4108:
			case 5132:
			case 6156:
				Report.Log(Report.Source.Other, "Language == fr-FR");
				Application.CurrentCulture = new System.Globalization.CultureInfo("fr-FR", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR", false);
				break;

			case 7: // German
			case 1031:
			case 1070:
			case 2055:
			case 3079:
			case 4103:
			case 5127:
				Report.Log(Report.Source.Other, "Language == de-DE");
				Application.CurrentCulture = new System.Globalization.CultureInfo("de-DE", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE", false);
				break;

			case 8: // Greek
			case 1032:
				Report.Log(Report.Source.Other, "Language == el-GR");
				Application.CurrentCulture = new System.Globalization.CultureInfo("el-GR", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("el-GR", false);
				break;

			case 16: // Italian
			case 1040:
			case 2064:
				Report.Log(Report.Source.Other, "Language == it-IT");
				Application.CurrentCulture = new System.Globalization.CultureInfo("it-IT", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT", false);
				break;

			case 38: //latvian
			case 1062:
				Report.Log(Report.Source.Other, "Language == lv-LV");
				Application.CurrentCulture = new System.Globalization.CultureInfo("lv-LV", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("lv-LV", false);
				break;	

			case 39: //lithuanian
			case 1063:
				Report.Log(Report.Source.Other, "Language == lt-LT");
				Application.CurrentCulture = new System.Globalization.CultureInfo("lt-LT", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("lt-LT", false);
				break;

			case 20: //norwegian
			case 1044:
			case 2068:
				Report.Log(Report.Source.Other, "Language == nb-NO");
				Application.CurrentCulture = new System.Globalization.CultureInfo("nb-NO", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("nb-NO", false);
				break;

			case 22: // Portuguese
			case 1046:
			case 2070:
				Report.Log(Report.Source.Other, "Language == pt-PT");
				Application.CurrentCulture = new System.Globalization.CultureInfo("pt-PT", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT", false);
				break;
 
			case 25: // Russian
			case 1049:
			case 2073:
				Report.Log(Report.Source.Other, "Language == ru-RU");
				Application.CurrentCulture = new System.Globalization.CultureInfo("ru-RU", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU", false);
				break;

			case 10: // spanish
			case 2058:
			case 3082:
			case 4106:
			case 5130:
			case 6154:
			case 7178:
			case 8202:
			case 9226:
			case 10250:
			case 11274:
			case 12298:
			case 13322:
			case 14346:
			case 15370:
			case 16394:
			case 17418:
			case 18442:
			case 19466:
			case 20490:
				Report.Log(Report.Source.Other, "Language == es-ES");
				Application.CurrentCulture = new System.Globalization.CultureInfo("es-ES", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es-ES", false);
				break;

			case 29: // svenska
			case 1053:
			case 2077:
				Report.Log(Report.Source.Other, "Language == sv-SE");
				Application.CurrentCulture = new CultureInfo("sv-SE", false);
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("sv-SE", false);
				break;

			// Any LCID not listed above ends here, so an unlisted value such as 1041 gets en-US;
			// this branch is the only place in this switch that chooses en-US.
			default:
				Report.Log(Report.Source.Other, "Language == en-US");
				Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US", false);
				break;
			}

			// A language code on the command line is applied after the system choice, so it always
			// wins. Only the first argument is read. It must be a decimal LCID such as 1031; a hex
			// form such as 0x0407, or any other non-numeric text, leaves the system choice.
			int langCode;
			// A numeric argument that matches no group, such as 0 or 9999, still reaches the
			// default branch and replaces the system choice with en-US; negative numbers parse and
			// go the same way. This switch mirrors the one above case for case, so a language
			// added to one must be added to the other or the two paths will disagree.
			if(cmdLine.Length > 0 && int.TryParse(cmdLine[0], out langCode)) {
				//select language manually ? 
				switch(langCode) {
				case 6: // Danish
				case 1030:
					Report.Log(Report.Source.Other, "Language == da-DK");
					Application.CurrentCulture = new System.Globalization.CultureInfo("da-DK", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("da-DK", false);
					break;

				case 19: // Dutch
				case 1043:
				case 2067:
					Report.Log(Report.Source.Other, "Language == nl-NL");
					Application.CurrentCulture = new System.Globalization.CultureInfo("nl-NL", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("nl-NL", false);
					break;

				case 37: // Estonian
				case 1061:
					Report.Log(Report.Source.Other, "Language == et-EE");
					Application.CurrentCulture = new System.Globalization.CultureInfo("et-EE", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("et-EE", false);
					break;

				case 11: // Finnish
				case 1035:
					Report.Log(Report.Source.Other, "Language == fi-FI");
					Application.CurrentCulture = new System.Globalization.CultureInfo("fi-FI", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fi-FI", false);
					break;

				case 12: // French
				case 1036:
				case 2060:
				case 3084:
				case 4108:
				case 5132:
				case 6156:
					Report.Log(Report.Source.Other, "Language == fr-FR");
					Application.CurrentCulture = new System.Globalization.CultureInfo("fr-FR", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR", false);
					break;

				case 7: // German
				case 1031:
				case 1070:
				case 2055:
				case 3079:
				case 4103:
				case 5127:
					Report.Log(Report.Source.Other, "Language == de-DE");
					Application.CurrentCulture = new System.Globalization.CultureInfo("de-DE", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE", false);
					break;

				case 8: // Greek
				case 1032: 
					Report.Log(Report.Source.Other, "Language == el-GR");
					Application.CurrentCulture = new System.Globalization.CultureInfo("el-GR", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("el-GR", false);
					break;

				case 16: // Italian
				case 1040:
				case 2064:
					Report.Log(Report.Source.Other, "Language == it-IT");
					Application.CurrentCulture = new System.Globalization.CultureInfo("it-IT", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT", false);
					break;

				case 38: //latvian
				case 1062:
					Report.Log(Report.Source.Other, "Language == lv-LV");
					Application.CurrentCulture = new System.Globalization.CultureInfo("lv-LV", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("lv-LV", false);
					break;	

				case 39: //lithuanian
				case 1063:
					Report.Log(Report.Source.Other, "Language == lt-LT");
					Application.CurrentCulture = new System.Globalization.CultureInfo("lt-LT", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("lt-LT", false);
					break;

				case 20: //norwegian
				case 1044:
				case 2068:
					Report.Log(Report.Source.Other, "Language == nb-NO");
					Application.CurrentCulture = new System.Globalization.CultureInfo("nb-NO", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("nb-NO", false);
					break;

				case 22: // Portuguese
				case 1046:
				case 2070:
					Report.Log(Report.Source.Other, "Language == pt-PT");
					Application.CurrentCulture = new System.Globalization.CultureInfo("pt-PT", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT", false);
					break;
 
				case 25: // Russian
				case 1049:
				case 2073:
					Report.Log(Report.Source.Other, "Language == ru-RU");
					Application.CurrentCulture = new System.Globalization.CultureInfo("ru-RU", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU", false);
					break;

				case 10: // spanish
				case 2058:
				case 3082:
				case 4106:
				case 5130:
				case 6154:
				case 7178:
				case 8202:
				case 9226:
				case 10250:
				case 11274:
				case 12298:
				case 13322:
				case 14346:
				case 15370:
				case 16394:
				case 17418:
				case 18442:
				case 19466:
				case 20490:
					Report.Log(Report.Source.Other, "Language == es-ES");
					Application.CurrentCulture = new System.Globalization.CultureInfo("es-ES", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es-ES", false);
					break;

				case 29: // svenska
				case 1053:
				case 2077:
					Report.Log(Report.Source.Other, "Language == sv-SE");
					Application.CurrentCulture = new CultureInfo("sv-SE", false);
					Thread.CurrentThread.CurrentUICulture = new CultureInfo("sv-SE", false);
					break;

				default:
					Report.Log(Report.Source.Other, "Language == en-US");
					Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US", false);
					break;
				}
			}

			// Everything below runs only when the permission probe succeeds. An untrusted start
			// has already shown its message box here and Main falls off the end, so the process
			// exits with no window.
			if (IsRunningFromTrustedLocation())
			{				
				// The returned state alone decides the outcome: open a new window, switch to the
				// existing instance, or log and exit.
				SingleInstance.RunningState state = SingleInstance.IsAlreadyRunning();
				switch (state)
                {
					// A copy started under another account does not block this one; both states
					// open a new window and differ only in the message id handed to MainWindow.
					case SingleInstance.RunningState.NotRunning:
					case SingleInstance.RunningState.RunningByOtherUser:
						TextAssets.ID errorID;

						// DCUI may have been started by a different user account
						if (state == SingleInstance.RunningState.RunningByOtherUser)
						{
							errorID = TextAssets.ID.id104_G_t_RunningByOtherUser;							
						}
						else
						{
							errorID = TextAssets.ID.None;
						}

						// The window is constructed before the splash screen appears and before
						// Application.Run starts the message loop. RunMainWindow blocks until the
						// form closes, and Main then returns.
						MainWindow m = new MainWindow(errorID);
						SplashScreen.ShowSplashScreen();
						RunMainWindow(m);
						return;

					case SingleInstance.RunningState.RunningByThisUser:
						// DCUI already running by THIS user, make the existing instance visible and close this one (force 'activation' of the already executing instance)
						Report.Log(Report.Source.Other, "DCUI is already running by this user, attempt to switch to it.");
						// This process creates no window or message loop of its own; it only
						// signals the existing instance and then exits.
						SingleInstance.SwitchToExistingInstance(); 
						return; // we bail out if we didn't start, free resources we don't require
						
					default:
						// An unexpected state is only logged. The break leaves the switch and Main
						// ends without showing any window or message.
						Report.Log(Report.Source.App, "Internal error, unrecognized RunningState: {0}.", state);
						break;
                }
			}
		}


		/// <summary>
		/// Application.Run makes m the main form and pumps messages on this thread until m closes,
		/// so this call returns only at shutdown.
		/// </summary>
		private static void RunMainWindow(MainWindow m)
		{
			Application.Run(m);

		}

		/// <summary>
		/// To determine whether the binary is located at a trusted location. (means the assebmbly has been 
		/// put in to "Full trust to "Local Computer")
		/// </summary>
		private static bool IsRunningFromTrustedLocation()
		{
			// trust stays false unless the probe returns normally.
			bool trust = false;
			try
			{
				// Only SecurityException is caught below, so any other exception from the probe
				// propagates out of Main.
				TrustedOperation();
				trust = true;
			}
			catch (SecurityException)
			{
				// The error box is shown from inside this check, so the caller gets only the false
				// result and has nothing left to report.
				MessageBox.Show(TextAssets.GetString(TextAssets.ID.id103_G_t_UntrustedLocation),
					TextAssets.GetString(TextAssets.ID.id001_G_t_AppName),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			return trust;
		}

		/// <summary>
		/// The method does no useful work. It makes a Marshal.Copy call, which under code access
		/// security needs unmanaged-code permission, so that a missing permission surfaces as
		/// SecurityException.
		/// </summary>
		private static void TrustedOperation()
		{
			// A length of zero copies no bytes, so the destination pointer is never written; only
			// the permission check around the call matters.
			Marshal.Copy(new byte[0], 0, new System.IntPtr(97), 0);
		}


    }
}
