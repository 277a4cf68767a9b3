namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Handles a request to change the state of the DCUI state machine of the main window.
	/// </summary>
	/// <param name="newState">The state to change to.</param>
	public delegate void StateChangeEventHandler(MainWindow.DCUIState newState);
}
