using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Velrozo.Calq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Calq.Tests
{
	/// <summary>
	/// CalqForm as Main creates it, with its key events raised the way the keyboard raises them
	/// </summary>
	public class TestForm : CalqForm
	{
		public void Type(string keys)
		{
			foreach (char ch in keys)
				OnKeyPress(new KeyPressEventArgs(ch));
		}

		public void Press(Keys key)
		{
			OnKeyDown(new KeyEventArgs(key));
		}

		public void ShowPanel()
		{
			ActivateCalq();
		}
	}

	/// <summary>
	/// Each test starts from the default preferences, as a first start does, with a new CalqForm.
	/// </summary>
	public abstract class CalqTest : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		protected readonly PreferencesDialog Prefs;
		protected readonly TestForm Form;

		protected CalqTest()
		{
			File.Delete(PrefsFile);
			Prefs = new PreferencesDialog();
			typeof(CalqForm).GetField("prefsDlg", Private).SetValue(null, Prefs);
			Form = new TestForm();
		}

		public void Dispose()
		{
			Form.Dispose();
			Prefs.Dispose();
		}

		/// <summary>
		/// Where the program keeps its preferences: beside the version folder of UserAppDataPath
		/// </summary>
		protected static string PrefsFile
		{
			get { return Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), "CalqPrefs_1_3_1.xml"); }
		}

		/// <summary>
		/// The class that declares the private members: CalqForm for the TestForm
		/// </summary>
		private static Type Declaring(object owner)
		{
			return owner is CalqForm ? typeof(CalqForm) : owner.GetType();
		}

		protected static T Get<T>(object owner, string field)
		{
			return (T)Declaring(owner).GetField(field, Private).GetValue(owner);
		}

		protected static void Set(object owner, string field, object value)
		{
			Declaring(owner).GetField(field, Private).SetValue(owner, value);
		}

		protected static void Call(object owner, string method, params object[] args)
		{
			Declaring(owner).GetMethod(method, Private).Invoke(owner, args);
		}

		protected string Shown
		{
			get { return Get<CalqPanel>(Form, "calqPanel").StringValue; }
		}

		protected NotifyIcon TrayIcon
		{
			get { return Get<NotifyIcon>(Form, "notifyIcon"); }
		}

		/// <summary>
		/// A control of the preferences dialog, to set as the user would
		/// </summary>
		protected T Control<T>(string name)
		{
			return Get<T>(Prefs, name);
		}

		protected void PressOk()
		{
			Call(Prefs, "okButton_Click", null, EventArgs.Empty);
		}

		/// <summary>
		/// Keys and mouse through the X server, as a user gives them
		/// </summary>
		protected static void Xdotool(string arguments)
		{
			Process.Start("xdotool", arguments).WaitForExit();
		}

		/// <summary>
		/// Whether the X server shows the control's window: Mono maps it as its message loop runs
		/// </summary>
		protected static bool Viewable(Control control)
		{
			ProcessStartInfo start = new ProcessStartInfo("xwininfo", "-id " + control.Handle) { RedirectStandardOutput = true, UseShellExecute = false };
			using (Process xwininfo = Process.Start(start))
				return xwininfo.StandardOutput.ReadToEnd().Contains("IsViewable");
		}

		/// <summary>
		/// Runs the message loop until done() holds, for at most five seconds
		/// </summary>
		protected static bool Until(Func<bool> done)
		{
			for (int i = 0; i < 250 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}
	}
}
