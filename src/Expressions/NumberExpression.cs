namespace Velrozo.Calq.Expressions
{
	using System;

	/// <summary>
	/// Expression of a Number.
	/// </summary>
	public class NumberExpression : Expression
	{
		/// <summary>
		/// The typed text, used while unlocked; a locked value comes from a calculation and shows
		/// dblvalue.
		/// </summary>
		private string number;
		private double dblvalue;
		private bool locked;

		/// <summary>
		/// Initializes a NumberExpression.
		/// </summary>
		public NumberExpression() : base()
		{
			priority = 100;			
			number = "";
			locked = false;
			dblvalue = 0.0;
		}

		/// <summary>
		/// Add a character to the NumberExpression.
		/// </summary>
		/// <param name="ch">Character to be added</param>
		/// <returns>The Expression object with added input character</returns>
		public override Expression AddCharacter(char ch)
		{
			ComplexExpression newExp = null;
			NumberExpression freeze;

			switch (ch)
			{
				case '+':
				{
					newExp = new AddExpression();
					break;
				}
				case '-':
				{
					// A leading minus is a sign; after any digit it means subtraction.
					if (number.Length == 0)
					{
						AddDigit('-');
					}
					else
					{
						newExp = new Expressions.SubtractExpression();
					}
					break;
				}
				case '*':
				{
					newExp = new Expressions.MultiplyExpression();
					break;
				}
				case '/':
				{
					newExp = new Expressions.DivideExpression();
					break;
				}
				case '^':
				{
					newExp = new Expressions.ExponentExpression();
					break;
				}
				case '(':
				{
					if (number.Length == 0)
					{
						return new BracketExpression();
					}
					break;
				}
				default:
				{
					// A calculated result cannot be edited: backspace is ignored and a digit
					// starts a new number in its place.
					if (locked)
					{
						if (ch == '\b')
							return this;

						if (ch >= '0' && ch <= '9')
						{
							freeze = new NumberExpression();
							freeze.AddDigit(ch);
							return freeze;
						}
					}
					else
					{
						AddDigit(ch);
					}
					break;
				}
			}
			if (newExp != null)
			{
				newExp.SetLefthand(this);
				// The new operator is returned through Calculate, but both sides of it are not
				// numbers yet, so it comes back unchanged.
				return newExp.Calculate();
			}
			return this;
		}

		private void AddDigit(char ch)
		{
			if (ch >= '0' && ch <= '9')
			{
				// A lone leading zero is replaced, so typing 0 then 5 gives "5", not "05".
				if (number == "0")
				{
					number = "" + ch;
				}
				else
				{
					number += ch;
				}
			}
			else 
			{
				if (ch == '.' || ch == ',')
				{
					if (number.Length == 0)
					{
						// Both '.' and ',' map to the current culture's decimal separator; typing
						// one first gives "0." in an en-US culture.
						number = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
					}
					else if (number.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]) == -1)
					{
						// don't add a decimal if there is on already
						number += System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
					}
				}
				else if (ch == '-')
				{
					if (number.Length == 0)
					{
						number += "-";
					}
				}
				else if (ch == '\b')
				{
					if (number.Length >= 1)
					{
						number = number.Substring(0, number.Length - 1);
					}
				}
			}
		}

		/// <summary>
		/// Returns a string representation of the NumberExpression.
		/// </summary>
		public override string StringValue
		{
			get
			{
				if (locked)
					return dblvalue.ToString(CalqForm.Prefs.PrecisionString);
				else
					return number;
			}
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The double representation of the current NumberExpression</returns>
		public override double DoubleValue
		{
			get
			{
				if (locked)
				{
					return dblvalue;
				}
				double newValue = 0;

				try {
					// Partial input such as "-" or "0." falls back to 0, or the part that
					// converts, since the exception is swallowed.
					newValue = Convert.ToDouble(number);
				}
				catch (Exception) {}

				return newValue;
			}
			set
			{
				// Setting the value freezes the number as a result, which changes how it shows and
				// accepts input.
				locked = true;
				dblvalue = value;
			}
		}

		/// <summary>
		/// NumberExpression can always calculate
		/// </summary>
		/// <returns>Returns true</returns>
		public override bool CanCalculate
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Clone an NumberExpression
		/// </summary>
		public override object Clone()
		{
			NumberExpression newExpression = new NumberExpression();
			newExpression.priority = this.priority;
			newExpression.number = this.number;
			newExpression.dblvalue = this.dblvalue;
			newExpression.locked = this.locked;

			return newExpression;
		}
	}
}
