/*
 * Listens for key strokes from KeyStrokeFilter and, for every stored hotkey whose strokes match,
 * launches its file or folder and tries to bring the new window to the front. Start subscribes a
 * handler to KeyStrokeFilter.KeysDown and Stop removes it. Pause and Continue only toggle a flag
 * that the handler checks, so a paused manager keeps its subscription. While started, a Windows
 * Forms timer periodically removes and re-adds the handler to reinstall the hook. Each step of
 * handling a matched hotkey is reported through the static events, whose add and remove accessors
 * update the delegate fields without locks.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Hotkeys
{
	public static class HotKeyManager
	{
		/// <summary>
		/// Set only by Start after the hook registers and cleared by Stop; it keeps Start from
		/// subscribing the handler twice.
		/// </summary>
		static bool started = false;
		/// <summary>
		/// Checked on each key event; while true, strokes are ignored but the hook stays installed.
		/// </summary>
		static bool pause = false;

		private static OperationChangedEvent operationChangedEvent;
		/// <summary>
		/// Created on the first start by OnOperationChanged and reused afterwards; as a Windows
		/// Forms timer, its ticks need a running message loop.
		/// </summary>
		static System.Windows.Forms.Timer timerReapplyHook = null;
		static MessageEvent messageEvent = null;
		static KeysDownEvent keysDownEvent = null;
		static HotKeyEvent hotKeyDownStartEvent = null;
		static HotKeyEvent hotKeyDownEndEvent = null;
		static HotKeyEvent appStartingEvent = null;
		static HotKeyEventMes appNotStartingEvent = null;
		static HotKeyEvent appStartSuccessEvent = null;
		static HotKeyEventMes appStartFailedEvent = null;

		[DllImport("User32", EntryPoint = "SetForegroundWindow")]
		static extern bool SetForegroundWindow(int hdl);

		public static event OperationChangedEvent OperationChanged
		{
			// Lock-free add: reads the current delegate, builds the combined one, and stores it
			// only if no other thread changed the field in the meantime, retrying otherwise. Every
			// other accessor below follows the same pattern with Combine or Remove.
			add
			{
				OperationChangedEvent temp;
				do
				{
					temp = operationChangedEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<OperationChangedEvent>(ref operationChangedEvent, (OperationChangedEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				OperationChangedEvent temp;
				do
				{
					temp = operationChangedEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<OperationChangedEvent>(ref operationChangedEvent, (OperationChangedEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event MessageEvent Message
		{
			add
			{
				MessageEvent temp;
				do
				{
					temp = messageEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<MessageEvent>(ref messageEvent, (MessageEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				MessageEvent temp;
				do
				{
					temp = messageEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<MessageEvent>(ref messageEvent, (MessageEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event KeysDownEvent KeysDown
		{
			add
			{
				KeysDownEvent temp;
				do
				{
					temp = keysDownEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<KeysDownEvent>(ref keysDownEvent, (KeysDownEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				KeysDownEvent temp;
				do
				{
					temp = keysDownEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<KeysDownEvent>(ref keysDownEvent, (KeysDownEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event HotKeyEvent HotKeyDownStart
		{
			add
			{
				HotKeyEvent temp;
				do
				{
					temp = hotKeyDownStartEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref hotKeyDownStartEvent, (HotKeyEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				HotKeyEvent temp;
				do
				{
					temp = hotKeyDownStartEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref hotKeyDownStartEvent, (HotKeyEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event HotKeyEvent HotKeyDownEnd
		{
			add
			{
				HotKeyEvent temp;
				do
				{
					temp = hotKeyDownEndEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref hotKeyDownEndEvent, (HotKeyEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				HotKeyEvent temp;
				do
				{
					temp = hotKeyDownEndEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref hotKeyDownEndEvent, (HotKeyEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event HotKeyEvent HotKeyAppStarting
		{
			add
			{
				HotKeyEvent temp;
				do
				{
					temp = appStartingEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref appStartingEvent, (HotKeyEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				HotKeyEvent temp;
				do
				{
					temp = appStartingEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref appStartingEvent, (HotKeyEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event HotKeyEventMes HotKeyAppNotStarting
		{
			add
			{
				HotKeyEventMes temp;
				do
				{
					temp = appNotStartingEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEventMes>(ref appNotStartingEvent, (HotKeyEventMes)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				HotKeyEventMes temp;
				do
				{
					temp = appNotStartingEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEventMes>(ref appNotStartingEvent, (HotKeyEventMes)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event HotKeyEvent HotKeyAppStartSuccess
		{
			add
			{
				HotKeyEvent temp;
				do
				{
					temp = appStartSuccessEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref appStartSuccessEvent, (HotKeyEvent)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				HotKeyEvent temp;
				do
				{
					temp = appStartSuccessEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEvent>(ref appStartSuccessEvent, (HotKeyEvent)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static event HotKeyEventMes HotKeyAppStartFailed
		{
			add
			{
				HotKeyEventMes temp;
				do
				{
					temp = appStartFailedEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEventMes>(ref appStartFailedEvent, (HotKeyEventMes)System.Delegate.Combine(temp, value), temp) != temp);
			}
			remove
			{
				HotKeyEventMes temp;
				do
				{
					temp = appStartFailedEvent;
				}
				while (System.Threading.Interlocked.CompareExchange<HotKeyEventMes>(ref appStartFailedEvent, (HotKeyEventMes)System.Delegate.Remove(temp, value), temp) != temp);
			}
		}

		public static bool Started
		{
			get
			{
				return started;
			}
		}

		public static bool Paused
		{
			get
			{
				return pause;
			}
		}
        #region Operations
        /// <summary>
        /// Subscribing to KeyStrokeFilter.KeysDown is what installs the hook. When KbHookRegistered
        /// is still false afterwards, the handler is removed again and started stays false.
        /// </summary>
        public static void Start()
		{
			if (!started)
			{
				OnMessage("Starting keyboard listener.");
				KeyStrokeFilter.KeysDown += KeyStrokeFilter_KeysDown;
				if (!KeyStrokeFilter.KbHookRegistered)
				{
					KeyStrokeFilter.KeysDown -= KeyStrokeFilter_KeysDown;
					string errorMessage = "Failed to apply keyboard hook.";
					OnMessage(errorMessage);
					Program.MesBox(errorMessage);
				}
				else
				{
					started = true;
					OnOperationChanged(true);
				}
			}
			else
			{
				OnMessage("Already listening");
			}
		}
		/// <summary>
		/// Clears started before unsubscribing, and OnOperationChanged(false) then stops the
		/// reapply timer, whose tick would otherwise subscribe the handler again.
		/// </summary>
		public static void Stop()
		{
			if (started)
			{
				started = false;
				KeyStrokeFilter.KeysDown -= KeyStrokeFilter_KeysDown;
				OnOperationChanged(false);
				OnMessage("Stopped listening");
			}
			else
			{
				OnMessage("Can't stop havn't started yet");
			}
		}

		/// <summary>
		/// Only sets the flag; the handler stays subscribed, so Continue takes effect at once
		/// without reinstalling the hook.
		/// </summary>
		public static void Pause()
		{
			pause = true;
		}

		public static void Continue()
		{
			pause = false;
		}
		#endregion
		/// <summary>
		/// Runs for each stroke sequence reported by KeyStrokeFilter. Every hotkey in the list is
		/// checked, so several hotkeys with equal strokes all fire, in list order. For each match
		/// it raises HotKeyDownStart, then a not-starting, start-failed or start-success outcome,
		/// and finally HotKeyDownEnd.
		/// </summary>
		static void KeyStrokeFilter_KeysDown(KeyStroke[] keys)
		{
			if (!pause)
			{
				OnKeyDown(keys);
				// The array reference is read once, so the loop keeps using it even if the
				// property returns a different array while hotkeys are being launched.
				HotKey[] hotKeys = GlobalVar.ListHotKeys.HotKeys;
				for (int i = 0; i < hotKeys.Length; i++)
				{
					HotKey hotKey = hotKeys[i];
					if (hotKey.KeyStrokesEquals(keys))
					{
						OnHotKeyDownStart(hotKey);

						if (hotKey.Enabled)
						{
							string file = hotKey.FilePathApp;
							// Both existing files and existing directories are accepted; any other
							// path reports a failure without trying to start anything.
							if (System.IO.File.Exists(file) || System.IO.Directory.Exists(file))
							{
								OnHotKeyAppStarting(hotKey);
								try
								{
									ProcessStartInfo proInfo = new ProcessStartInfo();
									proInfo.FileName = hotKey.FilePathApp;
									proInfo.Arguments = hotKey.AppArgs;
									// An empty working directory is left unset, so the process
									// gets the default instead of an empty path.
									if (!string.IsNullOrEmpty(hotKey.WorkingDir))
									{
										proInfo.WorkingDirectory = hotKey.WorkingDir;
									}
									// Process.Start can return null when no new process is
									// created; then no window-waiting thread runs, yet success is
									// still reported.
									var pro = Process.Start(proInfo);
									// Background waiter: polls the new process's main window every
									// 100 ms for up to 50 attempts, about 5 seconds, and brings
									// the window to the foreground once a nonzero handle appears,
									// stopping early if the process exits. Errors while polling
									// are swallowed, and the Process object is disposed at the
									// end.
									ThreadStart waitStart = new ThreadStart(() =>
									{
										// Pulses the launching thread so it learns that this
										// thread is running before polling begins.
										lock (pro)
										{
											Monitor.Pulse(pro);
										}
										try
										{
											for (int attempt = 0; attempt < 50 && !pro.HasExited; attempt++)
											{
												var hdl = pro.MainWindowHandle;
												if (hdl.ToInt32() != 0)
												{
													SetForegroundWindow(hdl.ToInt32());
													break;
												}
												Thread.Sleep(100);
											}
										}
										catch { }
										pro.Dispose();
									});

									if (pro != null)
									{
										// The lock is taken before the thread starts, so the
										// thread's Pulse cannot come before Monitor.Wait releases
										// the lock; the handler waits only until the waiter is
										// running, not for the window.
										lock (pro)
										{
											new Thread(waitStart).Start();
											Monitor.Wait(pro);
										}
									}
									OnHotKeyAppStartSuccess(hotKey);
								}
								catch (Exception exp)
								{
									// Exceptions from starting the process arrive here, and only
									// their message is passed on.
									OnHotKeyAppStartFailed(hotKey, exp.Message);
								}
							}
							else
							{
								OnHotKeyAppStartFailed(hotKey, "File does not exist.");
							}
						}
						else
						{
							OnHotKeyAppNotStarting(hotKey, "HotKey Disabled");
						}
						OnHotKeyDownEnd(hotKey);
					}
				}
			}
		}

		/// <summary>
		/// Creates the reapply timer on first use, starts or stops it to match the new state, then
		/// notifies OperationChanged subscribers.
		/// </summary>
		private static void OnOperationChanged(bool started)
		{

			if (timerReapplyHook == null)
			{
				timerReapplyHook = new System.Windows.Forms.Timer();
				timerReapplyHook.Tick += new EventHandler(timerReapplyHook_Tick);
				timerReapplyHook.Interval = 180000; // Reapply hook once in 3 minutes
			}

			if (started)
			{
				timerReapplyHook.Start();
			}
			else
			{
				timerReapplyHook.Stop();
			}

			if (operationChangedEvent != null)
			{
				operationChangedEvent(started);
			}
		}

		/// <summary>
		/// Removing first keeps the handler from being subscribed twice; re-adding it is what
		/// reinstalls the hook. After a failed reinstall the interval drops to 5000 ms for a quick
		/// retry, and a success restores 180000 ms.
		/// </summary>
		static void timerReapplyHook_Tick(object sender, EventArgs e)
		{
			KeyStrokeFilter.KeysDown -= KeyStrokeFilter_KeysDown;
			KeyStrokeFilter.KeysDown += new KeysDownEvent(KeyStrokeFilter_KeysDown);
			if (!KeyStrokeFilter.KbHookRegistered)
			{
				timerReapplyHook.Interval = 5000; // Try in 5 seconds if failed the first time
			}
			else
			{
				timerReapplyHook.Interval = 180000; // Back to once in 3 minutes
			}
		}

		/// <summary>
		/// Each On helper below invokes its event only when it has subscribers, so raising it with
		/// none attached does nothing.
		/// </summary>
		private static void OnMessage(string mes)
		{
			if (messageEvent != null)
			{
				messageEvent(mes);
			}
		}
		private static void OnKeyDown(KeyStroke[] keysDown)
		{
			if (keysDownEvent != null)
			{
				keysDownEvent(keysDown);
			}
		}
		private static void OnHotKeyDownStart(HotKey hotKey)
		{
			if (hotKeyDownStartEvent != null)
			{
				hotKeyDownStartEvent(hotKey);
			}
		}
		private static void OnHotKeyDownEnd(HotKey hotKey)
		{
			if (hotKeyDownEndEvent != null)
			{
				hotKeyDownEndEvent(hotKey);
			}
		}
		private static void OnHotKeyAppStarting(HotKey hotKey)
		{
			if (appStartingEvent != null)
			{
				appStartingEvent(hotKey);
			}
		}
		private static void OnHotKeyAppNotStarting(HotKey hotKey, string mes)
		{
			if (appNotStartingEvent != null)
			{
				appNotStartingEvent(hotKey, mes);
			}
		}
		/// <summary>
		/// Besides raising the event, shows the message in a box when GlobalVar.notifyOnErrors is
		/// set, so a failure is visible even without subscribers.
		/// </summary>
		private static void OnHotKeyAppStartFailed(HotKey hotKey, string errorMes)
		{
			if (appStartFailedEvent != null)
			{
				appStartFailedEvent(hotKey, errorMes);
			}
			if (GlobalVar.notifyOnErrors)
			{
				Program.MesBox(errorMes);
			}
		}
		private static void OnHotKeyAppStartSuccess(HotKey hotKey)
		{
			if (appStartSuccessEvent != null)
			{
				appStartSuccessEvent(hotKey);
			}
		}
	}
}
