namespace Hotkeys
{
	public delegate void Event();
	public delegate void OperationChangedEvent(bool started);
	public delegate void MessageEvent(string mes);
	public delegate void KeysDownEvent(KeyStroke[] keys);
	public delegate void HotKeyEvent(HotKey hotKey);
	public delegate void HotKeyEventMes(HotKey hotKey, string mes);
	public delegate void DataAddedEvent(HotKey hotKeyAdded, int idx);
	public delegate void DataRemovedEvent(HotKey hotKeyRemoved, int idx);

	/// <summary>
	/// Where the Run entry that starts the program with Windows is written: the current user's
	/// key or the local machine's (all users).
	/// </summary>
	public enum AutoRunLoc { HKCU, HKLM }
}
