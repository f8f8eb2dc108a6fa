using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Hotkeys
{
	/// <summary>
	/// Listens to the keyboard through the low-level keyboard hook and raises KeysDown with the
	/// keys held down, in the order they were pressed, each time a new key goes down.
	/// </summary>
	public static class KeyStrokeFilter
	{
		const int WH_KEYBOARD_LL = 13;
		const int WM_KEYDOWN = 0x0100;
		const int WM_KEYUP = 0x0101;
		const int WM_SYSKEYDOWN = 0x0104;
		const int WM_SYSKEYUP = 0x0105;

		[StructLayout(LayoutKind.Sequential)]
		struct KBDLLHOOKSTRUCT
		{
			public int vkCode;
			public int scanCode;
			public int flags;
			public int time;
			public IntPtr dwExtraInfo;
		}

		delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("User32")]
		static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

		[DllImport("User32")]
		static extern bool UnhookWindowsHookEx(IntPtr hhk);

		[DllImport("User32")]
		static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		// Kept in a static field so the delegate handed to the hook is never collected.
		static readonly LowLevelKeyboardProc hookProc = HookProc;
		static IntPtr hookHandle = IntPtr.Zero;
		static KeysDownEvent keysDownEvent = null;
		static readonly List<KeyStroke> keysHeld = new List<KeyStroke>();

		/// <summary>
		/// Adding a handler (re)installs the hook; removing the last one unhooks.
		/// </summary>
		public static event KeysDownEvent KeysDown
		{
			add
			{
				keysDownEvent += value;
				Unhook();
				hookHandle = SetWindowsHookEx(WH_KEYBOARD_LL, hookProc, Marshal.GetHINSTANCE(typeof(KeyStrokeFilter).Module), 0);
			}
			remove
			{
				keysDownEvent -= value;
				if (keysDownEvent == null)
				{
					Unhook();
				}
			}
		}

		public static bool KbHookRegistered
		{
			get
			{
				return hookHandle != IntPtr.Zero;
			}
		}

		/// <summary>
		/// Keys that went up while no hook was in place are never reported, so the held keys
		/// start anew with each hook.
		/// </summary>
		static void Unhook()
		{
			if (hookHandle != IntPtr.Zero)
			{
				UnhookWindowsHookEx(hookHandle);
				hookHandle = IntPtr.Zero;
			}
			lock (keysHeld)
			{
				keysHeld.Clear();
			}
		}

		static IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			if (nCode >= 0)
			{
				int msg = wParam.ToInt32();
				Keys key = (Keys)((KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT))).vkCode;
				KeyStroke[] keys = null;
				lock (keysHeld)
				{
					if (msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN)
					{
						// A held key that repeats is not a new key.
						if (!keysHeld.Exists(k => k.Key == key))
						{
							keysHeld.Add(new KeyStroke(key));
							keys = keysHeld.ToArray();
						}
					}
					else if (msg == WM_KEYUP || msg == WM_SYSKEYUP)
					{
						keysHeld.RemoveAll(k => k.Key == key);
					}
				}
				KeysDownEvent handler = keysDownEvent;
				if (keys != null && handler != null)
				{
					handler(keys);
				}
			}
			return CallNextHookEx(hookHandle, nCode, wParam, lParam);
		}
	}
}
