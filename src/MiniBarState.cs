/// <summary>
/// Values for MiniBar.state, which is an int holding a PANEL_STATE. Idle is the closed bar that
/// waits for a tap on its chest, set when a level has started.
/// </summary>
public class MiniBarState
{
	public const int Idle = (int)PANEL_STATE.closed;
}
