using System;

/// <summary>
/// States of the in-level item bar (MiniBar keeps one in an int field). closedTemp waits five
/// seconds and then becomes closed; disabled ignores all input.
/// </summary>
[global::System.Serializable]
public enum PANEL_STATE
{
	closed = 0,
	open = 1,
	closedTemp = 2,
	disabled = 3,
}
