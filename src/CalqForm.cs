/*
 * Runs a borderless, topmost layered window that pops up on a hotkey, a left click on the tray
 * icon or the tray menu, passes keystrokes to a CalqPanel, and fades out when the user is idle or
 * has switched away. ActivateCalq places the window according to the preferences, sets the
 * starting opacity and enables fadeTimer. Every 30 ms, fadeTimer_Elapsed moves alphaValue toward
 * 255, or toward 0 and then hides the window. Each frame comes from the panel's bitmap and is
 * drawn through SetBitmap. The preferences dialog is a static object, and its Changed event
 * re-applies the hotkey and the tray icon visibility.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

namespace Velrozo.Calq
{
	/// <summary>
	/// Main form of the Calq app
	/// </summary>
	public class CalqForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// SynchronizingObject is the form, so Elapsed runs on the form's thread and the handler
		/// may touch the form and its controls directly.
		/// </summary>
		private System.Timers.Timer fadeTimer;
		private SystemHotkey hotkey;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NotifyIcon notifyIcon;

		private System.Windows.Forms.ContextMenu notifyMenu;
		private System.Windows.Forms.MenuItem activateItem;
		private System.Windows.Forms.MenuItem preferencesItem;
		private System.Windows.Forms.MenuItem quitCalqItem;

		private static PreferencesDialog prefsDlg;

		private CalqPanel calqPanel;
		/// <summary>
		/// Current window opacity from 0 to 255; the fade steps change it by 8 per timer tick.
		/// </summary>
		private byte alphaValue;
		/// <summary>
		/// True while fading in; cleared when opacity reaches 255 or when hiding starts.
		/// </summary>
		private bool showing;

		private System.Windows.Forms.Panel preferenceLabelPanel;
		/// <summary>
		/// Set by Deactivate so the next timer tick starts hiding; cleared on activation and once
		/// the window is hidden.
		/// </summary>
		private bool otherApplicationActivated;

		/// <summary>
		/// Initialize a CalqForm instance
		/// </summary>
		public CalqForm()
		{
			InitializeComponent();

			// Subscribing here and calling the handler once with nulls applies the saved hotkey
			// and icon visibility at start-up; hotkey and notifyIcon must already exist, so this
			// comes after InitializeComponent.
			prefsDlg.Changed += new ChangedEventHandler(prefsDlg_Changed);
			prefsDlg_Changed(null, null);

			this.calqPanel = new CalqPanel(this, this.ClientRectangle.Width, this.ClientRectangle.Height);
			
			alphaValue = 255;
			this.Visible = false;
			showing = false;
		}

		/// <summary>
		/// Update the layered form with a bitmap
		/// </summary>
		/// <param name="bitmap">A bitmap containing alpha channel data</param>
		public void SetBitmap(Bitmap bitmap)
		{
			SetBitmap(bitmap, 255);
		}

		/// <summary>
		/// Update the layered form with a bitmap
		/// </summary>
		/// <param name="bitmap">A bitmap containing alpha channel data</param>
		/// <param name="opacity">Opacity level, between 0 and 255</param>
		public void SetBitmap(Bitmap bitmap, byte opacity)
		{
			// UpdateLayeredWindow with AC_SRC_ALPHA blends using per-pixel alpha, so any other
			// pixel format is refused.
			if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
				throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");

			IntPtr screenDc = Win32.GetDC(IntPtr.Zero);
			IntPtr memDc = Win32.CreateCompatibleDC(screenDc);
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr hOldBitmap = IntPtr.Zero;

			try
			{
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				hOldBitmap = Win32.SelectObject(memDc, hBitmap);

				Win32.Size newSize = new Win32.Size(bitmap.Width, bitmap.Height);
				Win32.Point sourceLocation = new Win32.Point(0, 0);
				Win32.Point newLocation = new Win32.Point(this.Left, this.Top);

				Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
				blend.BlendOp = Win32.AC_SRC_OVER;
				blend.BlendFlags = 0;
				blend.SourceConstantAlpha = opacity;
				blend.AlphaFormat = Win32.AC_SRC_ALPHA;

				// SourceConstantAlpha scales every pixel's own alpha; with opacity 128, a pixel of
				// alpha 255 is drawn at about half strength. The current Left and Top keep the
				// window where it is.
				Win32.UpdateLayeredWindow(Handle, screenDc, ref newLocation, ref newSize, memDc, ref sourceLocation, 0, ref blend, Win32.ULW_ALPHA);
 			}
			finally
			{
				// The old bitmap is selected back into memDc before hBitmap is deleted, because
				// GDI should not delete a bitmap that is still selected into a DC; the DC itself
				// goes last.
				Win32.ReleaseDC(IntPtr.Zero, screenDc);
				if (hBitmap != IntPtr.Zero)
				{
					Win32.SelectObject(memDc, hOldBitmap);
					Win32.DeleteObject(hBitmap);
				}
				Win32.DeleteDC(memDc);
			}
		}

		/// <summary>
		/// Override the creation to apply the WS_EX_LAYERED style
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// UpdateLayeredWindow only works on windows with this extended style.
				cp.ExStyle |= Win32.WS_EX_LAYERED;
				return cp;
			}
		}

		/// <summary>
		/// Show the Calq panel.
		/// </summary>
		protected void ActivateCalq()
		{
			System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.PrimaryScreen;
			int yOffset = 80;
			int xOffset = 50;
			
			// Does nothing while the preferences dialog is open, so the window does not pop up
			// over the modal dialog.
			if (prefsDlg.Visible)
				return;
			
			// The window sits 50 px from the side and 80 px from the top or bottom of the primary
			// screen. For topright on a 1920-wide screen at X=0, the window's left edge is
			// 1920-50-480=1390. Any other value leaves Location unchanged.
			switch(Prefs.ScreenLocation)
			{
				case "topleft":
					this.Location = new Point(screen.Bounds.X + xOffset, screen.Bounds.Y + yOffset);
					break;
				case "topright":
					this.Location = new Point(screen.Bounds.X + screen.Bounds.Width - xOffset - this.Width, screen.Bounds.Y + yOffset);
					break;
				case "center":
					this.Location = new Point(screen.Bounds.X + screen.Bounds.Width / 2 - this.Width / 2, screen.Bounds.Y + screen.Bounds.Height / 2 - this.Height / 2);
					break;
				case "bottomleft":
					this.Location = new Point(screen.Bounds.X + xOffset, screen.Bounds.Y + screen.Bounds.Height - yOffset - this.Height);
					break;
				case "bottomright":
					this.Location = new Point(screen.Bounds.X + screen.Bounds.Width - xOffset - this.Width, screen.Bounds.Y + screen.Bounds.Height - yOffset - this.Height);
					break;
			}

			// With these fade settings the window starts almost invisible and fades in; otherwise
			// it appears fully opaque at once.
			if (Prefs.FadeEffect == "onshow" || Prefs.FadeEffect == "always")
				alphaValue = 1;
			else
				alphaValue = 255;

			showing = true;
			this.SetBitmap(calqPanel.GetBitmap(), alphaValue);
			this.Show();
			this.Activate();
			this.BringToFront();
			calqPanel.InitiateTyping();
			// Cleared after Show and Activate so that any earlier Deactivate does not hide the
			// window on the first tick.
			otherApplicationActivated = false;
			fadeTimer.Enabled = true;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CalqForm));
			this.fadeTimer = new System.Timers.Timer();
			this.hotkey = new Velrozo.Calq.SystemHotkey(this.components);
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyMenu = new System.Windows.Forms.ContextMenu();
			this.activateItem = new System.Windows.Forms.MenuItem();
			this.preferencesItem = new System.Windows.Forms.MenuItem();
			this.quitCalqItem = new System.Windows.Forms.MenuItem();
			this.preferenceLabelPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.fadeTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// fadeTimer
			// 
			this.fadeTimer.Interval = 30;
			this.fadeTimer.SynchronizingObject = this;
			this.fadeTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.fadeTimer_Elapsed);
			// 
			// hotkey
			// 
			this.hotkey.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.hotkey.Pressed += new System.EventHandler(this.hotkey_Pressed);
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenu = this.notifyMenu;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "Calq";
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDown);
			// 
			// notifyMenu
			// 
			this.notifyMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.activateItem,
				this.preferencesItem,
				this.quitCalqItem});
			// 
			// activateItem
			// 
			this.activateItem.Index = 0;
			this.activateItem.Text = "Activate";
			this.activateItem.Click += new System.EventHandler(this.activateItem_Click);
			// 
			// preferencesItem
			// 
			this.preferencesItem.Index = 1;
			this.preferencesItem.Text = "Preferences";
			this.preferencesItem.Click += new System.EventHandler(this.preferencesItem_Click);
			// 
			// quitCalqItem
			// 
			this.quitCalqItem.Index = 2;
			this.quitCalqItem.Text = "Quit Calq";
			this.quitCalqItem.Click += new System.EventHandler(this.quitCalqItem_Click);
			// 
			// preferenceLabelPanel
			// 
			this.preferenceLabelPanel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.preferenceLabelPanel.Location = new System.Drawing.Point(392, 56);
			this.preferenceLabelPanel.Name = "preferenceLabelPanel";
			this.preferenceLabelPanel.Size = new System.Drawing.Size(64, 16);
			this.preferenceLabelPanel.TabIndex = 0;
			this.preferenceLabelPanel.Click += new System.EventHandler(this.preferenceLabelPanel_Click);
			// 
			// CalqForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(31, 74);
			this.ClientSize = new System.Drawing.Size(480, 70);
			this.ControlBox = false;
			this.Controls.Add(this.preferenceLabelPanel);
			this.Font = new System.Drawing.Font("Arial", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalqForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalqForm_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.calqForm_KeyPress);
			this.Load += new System.EventHandler(this.calqForm_Load);
			this.Deactivate += new System.EventHandler(this.calqForm_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.fadeTimer)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// WinForms and the clipboard calls need a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			new CalqForm();
			// No main form is passed, so hiding the window does not end the message loop; only
			// Application.Exit does.
			Application.Run();
		}

		static CalqForm()
		{
			// Runs before the first instance is built, so the constructor can already subscribe to
			// prefsDlg.
			prefsDlg = new PreferencesDialog();
		}

		/// <summary>
		/// Get access to the PreferencesDialog
		/// </summary>
		public static PreferencesDialog Prefs
		{
			get { return prefsDlg; }
		}

		private void calqForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Escape quits only when QuitKey is "Escape"; otherwise the panel receives it as a
			// special character.
			if (e.KeyChar == (char)Keys.Escape)
			{
				string escapeKey = "Escape";
				if (escapeKey == CalqForm.Prefs.QuitKey)
				{
					notifyIcon.Visible = false;
					Application.Exit();
				}
				else
				{
					calqPanel.AddSpecialCharacter(escapeKey);
				}
			}
			else if (e.KeyChar .ToString().ToUpper() == CalqForm.Prefs.QuitKey)
			{
				notifyIcon.Visible = false;
				Application.Exit();
			}
			else if (e.KeyChar == (char)3 && Control.ModifierKeys == Keys.Control)
			{
				// ctrl-c => Copy calculation to clipboard
				Clipboard.SetDataObject(calqPanel.StringValue);
				if (CalqForm.Prefs.HideOnCopy)
					calqPanel.AgeActivity();
			}
			else if (e.KeyChar == (char)22 && Control.ModifierKeys == Keys.Control)
			{
				// Character 22 with exactly Control held is Ctrl+V; text is pasted only when the
				// clipboard offers the Text format.
				System.Windows.Forms.IDataObject iData = Clipboard.GetDataObject();
				if (iData.GetDataPresent(DataFormats.Text)) 
				{ 
					calqPanel.AddCharacters(iData.GetData(DataFormats.Text).ToString());
				}
			}
			else if(prefsDlg.StandardCalculations.Contains(e.KeyChar.ToString().ToUpper()))
			{
				// StandardCalculations is keyed by the upper-cased character, and its stored text
				// is fed to the panel as typed input.
				calqPanel.AddCharacters(prefsDlg.StandardCalculations[e.KeyChar.ToString().ToUpper()].ToString());
			}
			else
			{
				calqPanel.AddCharacter(e.KeyChar);
			}
			
			SetIconTooltip(calqPanel.LastCalculation);
		}

		private void CalqForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Arrow keys and Delete produce no KeyPress character, so they are handled here
			// instead.
			if (e.KeyCode == Keys.Down)
			{
				calqPanel.SenseActivity();
				calqPanel.HistoryDown();
			}
			else if (e.KeyCode == Keys.Up)
			{
				calqPanel.SenseActivity();
				calqPanel.HistoryUp();
			}
			else if (e.KeyCode == Keys.Delete)
			{
				calqPanel.AddSpecialCharacter("Delete");
			}
		}

		private void hotkey_Pressed(object sender, System.EventArgs e)
		{
			ActivateCalq();
		}

		private void calqForm_Deactivate(object sender, System.EventArgs e)
		{
			otherApplicationActivated = true;
		}

		private void fadeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Hiding starts after HideDelay seconds idle while the panel is unlocked and the delay
			// is not ForeverDelay, or as soon as another application is activated or the panel
			// reports Escaped.
			if ((calqPanel.SecondsSinceLastActivity > CalqForm.Prefs.HideDelay && calqPanel.Locked == false && CalqForm.Prefs.HideDelay != CalqForm.Prefs.ForeverDelay) || otherApplicationActivated || calqPanel.Escaped)
			{
				showing = false;
				// These settings skip the fade-out: opacity drops to 0 and the window hides on
				// this same tick.
				if (Prefs.FadeEffect == "never" || Prefs.FadeEffect == "onshow")
					alphaValue = 0;
				if (alphaValue > 0)
				{
					// Fading out from 255 goes 247, 239 … 7, then 0, and the window hides on the
					// following tick, about a second in all.
					if (alphaValue > 8)
					{
						alphaValue-= 8;
					}
					else
					{
						alphaValue = 0;
					}

					SetBitmap(calqPanel.GetBitmap(), alphaValue);
				}
				else
				{
					otherApplicationActivated = false;
					fadeTimer.Enabled = false;
					alphaValue = 0;
					this.Hide();
					if (CalqForm.Prefs.ClearOnHide)
						calqPanel.Clear();
				}
			}
			else
			{
				if (showing)
				{
					if (alphaValue < 255)
					{
						// Fading in from 1 goes 9, 17 … 249, then is clamped to 255 instead of
						// overflowing the byte.
						if (alphaValue < 247)
						{
							alphaValue+=8;
						}
						else
						{
							alphaValue = 255;
						}
						SetBitmap(calqPanel.GetBitmap(), alphaValue);
					}	
					else
					{
						showing = false;
					}
				}
				else if (alphaValue < 255)
				{
					alphaValue = 255;
					SetBitmap(calqPanel.GetBitmap(), alphaValue);
				}
			}
		}

		private void calqForm_Load(object sender, System.EventArgs e)
		{
			Hide();
		
		}

		private void notifyIcon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ActivateCalq();
			}
		}

		private void activateItem_Click(object sender, System.EventArgs e)
		{
			ActivateCalq();
		}

		private void quitCalqItem_Click(object sender, System.EventArgs e)
		{
			notifyIcon.Visible = false;
			Application.Exit();
		}

		private void preferencesItem_Click(object sender, System.EventArgs e)
		{
			// ShowDialog must not be called on a dialog that is already visible; InitializeData
			// refreshes its fields before it is shown.
			if (prefsDlg.Visible == false)
			{
				prefsDlg.InitializeData();
				prefsDlg.ShowDialog();
			}
		}

		private void prefsDlg_Changed(object sender, System.EventArgs e)
		{
			hotkey.Shortcut = CalqForm.Prefs.Hotkey;
			notifyIcon.Visible = CalqForm.Prefs.ShowTaskbarIcon;
		}

		private void preferenceLabelPanel_Click(object sender, System.EventArgs e)
		{
			if (prefsDlg.Visible == false)
			{
				prefsDlg.InitializeData();
				prefsDlg.ShowDialog();
			}
		}

		private void SetIconTooltip(string value)
		{
			// NotifyIcon.Text takes at most 63 characters and, under Mono, no null: the tooltip
			// shows what fits.
			notifyIcon.Text = value == null ? "" : value.Substring(0, Math.Min(value.Length, 63));
		}

	}
}
