/*
 * Drives the tests' shared MainWindow through its start, menu and tray handlers by calling them by
 * name through StandIn.Call, and checks the dialogs they raise, the view state they leave and the
 * lines sent meanwhile. Modal dialogs are caught with StandIn.OnNextModal, whose callback records
 * the form and closes it so the handler can return. Handlers that end the program run inside
 * CloseAndKeepWindow, which cancels the close and reconnects, so the same window serves the tests
 * that follow. Each test puts back what it changes, such as the environment variable, the error
 * text, the configuration file or the console writer, in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The main window as Program.Main runs it: start, menus and tray.
	/// </summary>
	public class MainWindowTests
	{
		[Fact]
		public void StartOpensTheConfigurationViewAndWarnsOnceOfAnotherVersion()
		{
			MainWindow window = StandIn.Window;
			int warnings = 0;
			StandIn.OnUi(() =>
			{
				// Nothing has been called yet: the window must already be on the configuration
				// view with its tray icon visible.
				Assert.Equal(MainWindow.DCUIState.Configuration, window.State);
				Assert.True(((ViewPanel)StandIn.Get(window, "configurationViewPanel")).Active);
				Assert.True(((NotifyIcon)StandIn.Get(window, "notifyIcon")).Visible);

				// The stand-in's version is accepted: no warning.
				using (StandIn.OnNextModal(f => { warnings++; f.Close(); }))
				{
					// OnShown is called again so the version check runs while the hook counts
					// warnings; with the variable unset the count must stay at zero.
					StandIn.Call(window, "OnShown", EventArgs.Empty);
				}
			});
			Assert.Equal(0, warnings);

			// This variable makes the next version check see another version; the finally block
			// sets it to null, which removes it, so later tests see the accepted version again.
			Environment.SetEnvironmentVariable("VELBELIO_STUB_VERSION", "9.9 Other");
			try
			{
				string text = null;
				StandIn.OnUi(() =>
				{
					// The hook both counts and keeps the dialog text, so the checks below can tell
					// one warning of the right text from none or from two.
					using (StandIn.OnNextModal(f => { warnings++; text = ((WarningDialog)f).DialogText; f.Close(); }))
					{
						StandIn.Call(window, "OnShown", EventArgs.Empty);
					}
				});
				// One in total, since the first call added none.
				Assert.Equal(1, warnings);
				Assert.Equal(TextAssets.GetString(TextAssets.ID.id115_unsupported_velbeLio_system), text);
				// The version warning leaves the window open, unlike the start error in the next
				// test.
				Assert.True(window.Visible);
			}
			finally
			{
				Environment.SetEnvironmentVariable("VELBELIO_STUB_VERSION", null);
			}
		}

		/// <summary>
		/// Runs close, which closes the main window, and keeps the window (and the tests' shared
		/// program) alive: the close is cancelled after the window's own FormClosing handler.
		/// Then connects to the stand-in again. Returns the stand-in's lines meanwhile.
		/// </summary>
		private static string[] CloseAndKeepWindow(Action close)
		{
			MainWindow window = StandIn.Window;
			// closings counts FormClosing events; mark is where the line log stands now, so only
			// the lines sent during close() are returned.
			int closings = 0;
			int mark = StandIn.Mark();
			// Setting Cancel keeps the form open, and counting shows that close() reached
			// FormClosing exactly once.
			FormClosingEventHandler keep = (sender, e) => { closings++; e.Cancel = true; };
			try
			{
				StandIn.OnUi(() =>
				{
					window.FormClosing += keep;
					close();
				});
			}
			finally
			{
				// Run in finally so the handler is removed and the tray icon made visible again
				// even when close() throws; the start test expects the icon to be visible.
				StandIn.OnUi(() =>
				{
					window.FormClosing -= keep;
					((NotifyIcon)StandIn.Get(window, "notifyIcon")).Visible = true;
				});
			}
			// Zero here would mean close() never got as far as closing the window.
			Assert.Equal(1, closings);
			string[] lines = StandIn.Lines().Skip(mark).ToArray();
			// The lines are taken before reconnecting, since the shutdown among them ends the
			// connection.
			StandIn.Reconnect();
			return lines;
		}

		[Fact]
		public void AnErrorAtStartIsShownAndEndsTheProgram()
		{
			// As when the library is missing: DeviceDatabase sets the error, OnShown shows it.
			string text = null;
			string[] sent = CloseAndKeepWindow(() =>
			{
				// ErrorStateText is static, so the finally block resets it to None; left set,
				// OnShown calls in later tests would see it.
				MainWindow.ErrorStateText = TextAssets.ID.id082_VELBELIO_h_DLLNotFound;
				try
				{
					using (StandIn.OnNextModal(f => { text = ((WarningDialog)f).DialogText; f.Close(); }))
					{
						StandIn.Call(StandIn.Window, "OnShown", EventArgs.Empty);
					}
				}
				finally
				{
					MainWindow.ErrorStateText = TextAssets.ID.None;
				}
			});
			Assert.Equal(TextAssets.GetString(TextAssets.ID.id082_VELBELIO_h_DLLNotFound), text);
			// "shutdown" among the sent lines shows the error went on to end the program through
			// the close that CloseAndKeepWindow catches.
			Assert.Contains("shutdown", sent);
		}

		[Fact]
		public void ExitStopsTheSceneOffersToSaveItSavesAndShutsTheConnectionDown()
		{
			SceneDatabase scenes = SceneDatabase.GetInstance();
			// The returned text is put back twice: the call in the check below restores it and
			// returns what the exit wrote, and the finally call restores it if the test fails
			// earlier.
			string saved = StandIn.SetConfigurationFile(null);
			Form offer = null;
			try
			{
				string[] sent = CloseAndKeepWindow(() =>
				{
					// A running scene with a modification gives exit both jobs: stop the scene and
					// offer to save it.
					scenes.RunScene(1, 100);
					Assert.True(scenes.IsSceneRunning());
					scenes.GetSceneData(1).Modified = true;
					// The offer is only recorded and closed, so the exit handler goes on to shut
					// down.
					using (StandIn.OnNextModal(f => { offer = f; f.Close(); }))
					{
						StandIn.Call(StandIn.Window, "exitToolStripMenuItem_Click", null, EventArgs.Empty);
					}
				});
				Assert.False(scenes.IsSceneRunning());
				Assert.IsType<SaveChangesDialog>(offer);
				// The text returned here is what the exit wrote; it must hold the database's
				// global brightness in a Brightness element.
				Assert.Contains("<Brightness>" + StandIn.Database.GlobalBrightness + "</Brightness>", StandIn.SetConfigurationFile(saved));
				Assert.Contains("shutdown", sent);
			}
			finally
			{
				StandIn.SetConfigurationFile(saved);
			}
		}

		[Fact]
		public void AboutShowsTheVersionAndTheShellCommandsFailOnlyInTheLog()
		{
			MainWindow window = StandIn.Window;
			Form about = null;
			// log receives Console.Out while the shell commands run; console keeps the real writer
			// so the finally block puts it back even when a handler throws.
			StringWriter log = new StringWriter();
			TextWriter console = Console.Out;
			StandIn.OnUi(() =>
			{
				using (StandIn.OnNextModal(f => { about = f; f.Close(); }))
				{
					StandIn.Call(window, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
				}
				Console.SetOut(log);
				try
				{
					// All three items are expected to log the same command, so the log must hold
					// it three times; the window staying visible shows their failure went only to
					// the log.
					foreach (string item in new[] { "help", "register", "softwareUpgrade" })
					{
						StandIn.Call(window, item + "ToolStripMenuItem_Click", null, EventArgs.Empty);
					}
				}
				finally
				{
					Console.SetOut(console);
				}
			});
			// The about dialog's private dialogText label must carry the version text.
			Assert.Equal(TextAssets.GetString(TextAssets.ID.id114_version), ((Label)StandIn.Get(about, "dialogText")).Text);
			Assert.Equal(3, log.ToString().Split('\n').Count(l => l.Contains("Execute command 'Help\\help.html'")));
			Assert.True(window.Visible);
		}

		[Fact]
		public void AWindowWithoutBackgroundPaintsAndPassesKeysOnAndAltF4HidesIt()
		{
			StandIn.OnUi(() =>
			{
				// Fresh controls made and disposed in this block, so the shared main window is not
				// touched.
				using (ShapedWindow shaped = new ShapedWindow())
				using (ViewPanel panel = new ViewPanel())
				using (Bitmap bitmap = new Bitmap(10, 10))
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					// No background image: the back colour is painted.
					PaintEventArgs paint = new PaintEventArgs(graphics, new Rectangle(0, 0, 10, 10));
					// Called to show that painting with no background image does not throw; no
					// pixel is checked.
					StandIn.Call(shaped, "OnPaintBackground", paint);
					StandIn.Call(panel, "OnPaintBackground", paint);

					shaped.Show();
					int keys = 0;
					shaped.KeyDown += (sender, e) => keys++;
					// An ordinary key reaches KeyDown handlers once and leaves the window shown.
					StandIn.Call(shaped, "OnKeyDown", new KeyEventArgs(Keys.A));
					Assert.Equal(1, keys);
					Assert.True(shaped.Visible);
					// Alt+F4 hides the window.
					StandIn.Call(shaped, "OnKeyDown", new KeyEventArgs(Keys.F4 | Keys.Alt));
					Assert.False(shaped.Visible);
				}
			});
		}

		[Fact]
		public void TrayItemsSwitchTheViewAndShowTheWindow()
		{
			MainWindow window = StandIn.Window;
			StandIn.OnUi(() =>
			{
				foreach (string item in new[] { "notifyIcon_DoubleClick", "configurationToolStripMenuItem_Click" })
				{
					// Hidden first, so each handler has to show the window itself.
					window.Hide();
					StandIn.Call(window, item, null, EventArgs.Empty);
					Assert.True(window.Visible);
					// The tray icon's double click opens the scenes view; the configuration menu
					// item opens the configuration view.
					Assert.Equal(item.StartsWith("notify") ? MainWindow.DCUIState.Scenes : MainWindow.DCUIState.Configuration, window.State);
				}
			});
		}
	}
}
