/*
 * Types characters into a fresh CalqForm and checks the shown text for priority, brackets, unary
 * minus, backspace, both decimal separators, the calculate-immediately preference and how the tray
 * tooltip is cut.
 */
using Xunit;

namespace Calq.Tests
{
	/// <summary>
	/// The rules of typing a calculation, as keys typed on CalqForm
	/// </summary>
	public class CalculationTests : CalqTest
	{
		/// <summary>
		/// "\b" is backspace: "125\b" leaves 12, so 12+1 is 13.
		/// </summary>
		[Theory]
		[InlineData("2*3+4=", "10")]
		[InlineData("2+3*4^2=", "50")]
		[InlineData("(1+2)*3=", "9")]
		[InlineData("2+3*(4+1)=", "17")]
		[InlineData("2+3*(4+(5-1))=", "26")]
		[InlineData("-3+5=", "2")]
		[InlineData("2*-3=", "-6")]
		[InlineData("125\b+1=", "13")]
		[InlineData("2+\b*3=", "6")]
		[InlineData("1,5+.5=", "2")]
		[InlineData("2/3=", "0.666667")]
		public void ResultFollowsPriorityBracketsAndEditing(string keys, string result)
		{
			Form.Type(keys);

			Assert.Equal(result, Shown);
		}

		[Theory]
		[InlineData("2+3*(4+1)=", "17")]
		[InlineData("2*3+", "6 + ")]
		public void CalculateImmediatelyCollapsesAsItGoes(string keys, string shown)
		{
			// The checkbox only counts once PressOk has run the OK handler.
			Control<System.Windows.Forms.CheckBox>("calculateImmediatelyCheckbox").Checked = true;
			PressOk();

			Form.Type(keys);

			Assert.Equal(shown, Shown);
		}

		[Fact]
		public void SeparatorAfterAClosedBracketIsDropped()
		{
			Form.Type("(2+3).,");

			Assert.Equal("(2 + 3)", Shown);
		}

		[Fact]
		public void TooltipTakesWhatFits()
		{
			Form.Type("1+");
			// No tooltip text is expected before a result.
			Assert.Equal("", TrayIcon.Text);

			Form.Type("1+1+1+1+1+1+1+1+1+1+1+1+1+1+1+1=");
			// Sixteen "1 + " pieces, less the final space, make 63 characters, the most
			// NotifyIcon.Text takes.
			Assert.Equal("1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1 +", TrayIcon.Text);
		}
	}
}
