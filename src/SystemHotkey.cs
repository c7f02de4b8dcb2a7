using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velrozo.Calq
{
	/// <summary>
	/// Registers a Shortcut as a system-wide hotkey and raises Pressed whenever it is pressed,
	/// whichever application has the focus.
	/// </summary>
	public class SystemHotkey : Component
	{
		private const int hotkeyId = 1;
		private HotkeyWindow window;
		private Shortcut shortcut = Shortcut.None;
		private bool registered = false;

		/// <summary>
		/// Raised when the registered hotkey is pressed
		/// </summary>
		public event EventHandler Pressed;

		public SystemHotkey(IContainer container)
		{
			container.Add(this);
			window = new HotkeyWindow(this);
		}

		/// <summary>
		/// The key and its Ctrl/Shift/Alt modifiers; setting it replaces the registered hotkey.
		/// </summary>
		public Shortcut Shortcut
		{
			get { return shortcut; }
			set
			{
				Unregister();
				shortcut = value;
				if (shortcut == Shortcut.None)
					return;

				Keys keys = (Keys)shortcut;
				uint modifiers = 0;
				if ((keys & Keys.Alt) == Keys.Alt)
					modifiers |= Win32.MOD_ALT;
				if ((keys & Keys.Control) == Keys.Control)
					modifiers |= Win32.MOD_CONTROL;
				if ((keys & Keys.Shift) == Keys.Shift)
					modifiers |= Win32.MOD_SHIFT;
				// Registration fails when another program holds the key; the hotkey then stays off.
				registered = Win32.RegisterHotKey(window.Handle, hotkeyId, modifiers, (uint)(keys & Keys.KeyCode));
			}
		}

		private void Unregister()
		{
			if (registered)
				Win32.UnregisterHotKey(window.Handle, hotkeyId);
			registered = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Unregister();
				window.DestroyHandle();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hidden window that receives WM_HOTKEY
		/// </summary>
		private class HotkeyWindow : NativeWindow
		{
			private SystemHotkey owner;

			public HotkeyWindow(SystemHotkey owner)
			{
				this.owner = owner;
				CreateParams cp = new CreateParams();
				cp.Caption = "";
				CreateHandle(cp);
			}

			protected override void WndProc(ref Message m)
			{
				if (m.Msg == Win32.WM_HOTKEY && owner.Pressed != null)
					owner.Pressed(owner, EventArgs.Empty);
				base.WndProc(ref m);
			}
		}
	}
}
