using System.Windows.Forms;
using Xunit;

namespace Calq.Tests
{
	/// <summary>
	/// The rules of the preferences dialog, set as a user sets its controls
	/// </summary>
	public class PreferencesTests : CalqTest
	{
		/// <summary>
		/// Types the keys into a box of the Keys tab, through the box's X window
		/// </summary>
		private void TypeInto(ComboBox box, string keys)
		{
			Control<TabControl>("preferenceTab").SelectedIndex = 2;
			Prefs.Show();
			Assert.True(Until(() => Prefs.Visible));
			Assert.True(Until(() => box.Focus()));
			Xdotool("type --window " + box.Handle + " " + keys);
		}

		[Fact]
		public void KeyGivenToOneActionIsTakenOffTheOthers()
		{
			Control<ComboBox>("stdCalcKey1").SelectedItem = "T";
			Control<TextBox>("stdCalcText1").Text = "*2";

			Control<ComboBox>("lockKeyDropdown").SelectedItem = "Q";
			Control<ComboBox>("clearKeyDropdown").SelectedItem = "T";
			Assert.Equal("", Control<ComboBox>("quitKeyDropdown").SelectedItem);
			Assert.Equal("", Control<TextBox>("stdCalcText1").Text);

			PressOk();
			Assert.Equal("Q", Prefs.LockKey);
			Assert.Equal("", Prefs.QuitKey);
			Assert.Empty(Prefs.StandardCalculations);
		}

		[Fact]
		public void StandardCalculationKeyTypedInLowerCaseIsTaken()
		{
			ComboBox key = Control<ComboBox>("stdCalcKey1");
			TypeInto(key, "t");
			Assert.True(Until(() => key.Text == "t"));
			Control<TextBox>("stdCalcText1").Text = "*2";
			PressOk();

			Form.Type("3t=");

			Assert.Equal("6", Shown);
		}

		[Fact]
		public void ActionKeyTypedIntoItsBoxIsChosenFromTheList()
		{
			ComboBox lockKey = Control<ComboBox>("lockKeyDropdown");
			TypeInto(lockKey, "m");
			Assert.True(Until(() => lockKey.Text == "M"));
			PressOk();

			Assert.Equal("M", Prefs.LockKey);
		}

		[Fact]
		public void DigitHotkeyForcesCtrl()
		{
			CheckBox ctrl = Control<CheckBox>("ctrlCheckbox");

			Control<ComboBox>("hotkeyDropdown").SelectedItem = "5";
			Assert.True(ctrl.Checked);
			Assert.False(ctrl.Enabled);
			PressOk();
			Assert.Equal(Shortcut.Ctrl5, Prefs.Hotkey);

			Control<ComboBox>("hotkeyDropdown").SelectedItem = "F2";
			Assert.True(ctrl.Enabled);
		}

		[Fact]
		public void CancelKeepsTheOldPreferences()
		{
			Control<ComboBox>("precisionDropdown").SelectedIndex = 2;

			// Cancel closes the dialog without OK; opening it again shows what is in force.
			Prefs.InitializeData();

			Assert.Equal(6, Control<ComboBox>("precisionDropdown").SelectedIndex);
			Assert.Equal(6, Prefs.Precision);
		}
	}
}
