/*
 * Each test performs one thing a user does on the TestForm that CalqTest builds from default
 * preferences, reading its private fields by reflection. They cover the tray start, the hotkey,
 * history, memory and action keys, the clipboard, fading out, saving preferences and quitting.
 * Tests using xdotool or xwininfo need a running X server, and Until pumps the message loop so
 * their input arrives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velrozo.Calq;
using Xunit;

namespace Calq.Tests
{
	/// <summary>
	/// What a user does with the calculator, a test each, through CalqForm as Main creates it
	/// </summary>
	public class UsageTests : CalqTest
	{
		[Fact]
		public void StartsInTheTrayWithNoWindow()
		{
			Assert.False(Form.Visible);
			Assert.True(TrayIcon.Visible);
			Assert.Equal("Calq", TrayIcon.Text);
		}

		[Fact]
		public void HotkeyShowsThePanelAtTheCenter()
		{
			// The test relies on F7 being the default hotkey.
			Xdotool("key F7");

			Assert.True(Until(() => Form.Visible));
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			// The range of one pixel either way allows for integer halving of odd widths.
			Assert.InRange(Form.Left + Form.Width / 2 - screen.Width / 2, -1, 1);
			Assert.InRange(Form.Top + Form.Height / 2 - screen.Height / 2, -1, 1);
		}

		[Fact]
		public void TypedCalculationShowsItsResultAndTheTooltipTheCalculation()
		{
			// A carriage return finishes the calculation as "=" does, and the tooltip then holds
			// both calculation and result.
			Form.Type("2+3*4\r");

			Assert.Equal("14", Shown);
			Assert.Equal("2 + 3 * 4 = 14", TrayIcon.Text);
		}

		[Fact]
		public void UpAndDownBrowseTheHistory()
		{
			Form.Type("2+3=");
			Form.Press(Keys.Up);
			Assert.Equal("2 + 3", Shown);
			Form.Press(Keys.Down);
			Assert.Equal("5", Shown);

			// Up recalls "2 + 3" for editing, so "*2=" extends it to 2 + 3 * 2, which priority
			// makes 8.
			Form.Press(Keys.Up);
			Form.Type("*2=");
			Assert.Equal("8", Shown);
			// A digit typed over a recalled entry starts a new calculation instead of appending.
			Form.Press(Keys.Up);
			Form.Type("7");
			Assert.Equal("7", Shown);
		}

		[Fact]
		public void MemoryKeysStoreRecallAndClear()
		{
			Control<ComboBox>("storeMemoryKeyDropdown").SelectedItem = "S";
			Control<ComboBox>("getMemoryKeyDropdown").SelectedItem = "R";
			Control<ComboBox>("clearMemoryKeyDropdown").SelectedItem = "X";
			PressOk();
			// The calculator sits two fields deep, inside the panel's calq field.
			Calqulator calq = Get<Calqulator>(Get<CalqPanel>(Form, "calqPanel"), "calq");

			// "s" stores 42 and "c" clears the display, yet the memory stays filled.
			Form.Type("42sc");
			Assert.True(calq.MemoryFilled);
			Assert.Equal("", Shown);
			Form.Type("r");
			Assert.Equal("42", Shown);
			Form.Type("x");
			Assert.False(calq.MemoryFilled);
		}

		[Fact]
		public void ClearLockAndHideKeys()
		{
			CalqPanel panel = Get<CalqPanel>(Form, "calqPanel");

			// Clear, lock and escape use the default key bindings.
			Form.Type("12c");
			Assert.Equal("", Shown);
			Form.Type("l");
			Assert.True(panel.Locked);
			Form.Type("\u001b");
			Assert.True(panel.Escaped);
			Assert.False(panel.Locked);

			// Escape hides, and is not typed as well: a digit still starts afresh from history.
			Form.Type("2+3=");
			Form.Press(Keys.Up);
			Form.Type("\u001b4");
			Assert.Equal("4", Shown);
		}

		[Fact]
		public void QuitKeyEndsTheProgram()
		{
			Form.Type("q");

			Assert.False(TrayIcon.Visible);
		}

		[Fact]
		public void CtrlVTypesTheClipboardAndCtrlCCopiesTheShownValue()
		{
			Form.ShowPanel();
			// The panel must be mapped and under the pointer before xdotool sends keys.
			Assert.True(Until(() => Viewable(Form)));
			Xdotool(string.Format("mousemove {0} {1}", Form.Left + Form.Width / 2, Form.Top + Form.Height / 2));
			Clipboard.SetText("5/2");

			Xdotool("keydown ctrl key v");
			// Ctrl is released before asserting, so a failure leaves no key held.
			bool pasted = Until(() => Shown == "5 / 2");
			Xdotool("keyup ctrl");
			Assert.True(pasted);

			Form.Type("=");
			Xdotool("keydown ctrl key c");
			bool copied = Until(() => Clipboard.GetText() == "2.5");
			Xdotool("keyup ctrl");
			Assert.True(copied);
			// After Ctrl+C the panel is expected to hide.
			Assert.True(Until(() => !Form.Visible));
		}

		[Fact]
		public void StandardCalculationKeyTypesItsText()
		{
			Control<ComboBox>("stdCalcKey1").SelectedItem = "T";
			// 100 * 1.19 gives 119.
			Control<TextBox>("stdCalcText1").Text = "*1.19";
			PressOk();

			Form.Type("100t=");

			Assert.Equal("119", Shown);
		}

		[Fact]
		public void PanelHidesAfterTheDelayWithoutInputAndClearsIt()
		{
			Form.ShowPanel();
			Form.Type("12+3=");
			Form.Press(Keys.Up);
			// Moving lastActivity six seconds back makes the panel idle; the handler is then
			// called directly up to 40 times to step the fade without waiting for a timer.
			Set(Get<CalqPanel>(Form, "calqPanel"), "lastActivity", DateTime.Now.AddSeconds(-6));

			for (int i = 0; i < 40 && Form.Visible; i++)
				Call(Form, "fadeTimer_Elapsed", null, null);

			Assert.False(Form.Visible);
			Assert.Equal("", Shown);
		}

		[Fact]
		public void OkSavesPreferencesAppliesThemAndTheNextStartLoadsThem()
		{
			// Index 2 gives precision 2, so 2/3 shows as 0.67.
			Control<ComboBox>("precisionDropdown").SelectedIndex = 2;
			Control<ComboBox>("hotkeyDropdown").SelectedItem = "F8";
			Control<CheckBox>("showTaskbarIconCheckbox").Checked = false;
			PressOk();

			Form.Type("2/3=");
			Assert.Equal("0.67", Shown);
			Assert.Equal(Shortcut.F8, Get<SystemHotkey>(Form, "hotkey").Shortcut);
			Assert.False(TrayIcon.Visible);

			// A new dialog reads the saved file as the next start would.
			PreferencesDialog nextStart = new PreferencesDialog();
			Assert.Equal(2, nextStart.Precision);
			Assert.Equal(Shortcut.F8, nextStart.Hotkey);
			Assert.False(nextStart.ShowTaskbarIcon);
		}

		[Fact]
		public void QuitCalqMenuItemEndsTheProgram()
		{
			// PerformClick runs the tray menu item as a click does.
			Get<MenuItem>(Form, "quitCalqItem").PerformClick();

			Assert.False(TrayIcon.Visible);
		}
	}
}
