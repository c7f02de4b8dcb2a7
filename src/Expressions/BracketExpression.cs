using System;

namespace Velrozo.Calq.Expressions
{
	/// <summary>
	/// Expression of an opening bracked
	/// </summary>
	public class BracketExpression : Expression
	{

		/// <summary>
		/// Whether the bracked has been closed yet or not
		/// </summary>
		private bool closed;

		/// <summary>
		/// Expression to be calculated within the brackets
		/// </summary>
		private Expression subExpression;

		/// <summary>
		/// Initialize a BracketExpression object
		/// </summary>
		public BracketExpression() : base()
		{
			// Priority 90 is above all operators, so a bracket is never split by operator
			// precedence.
			priority = 90;
			closed = false;
			subExpression = new NumberExpression();
		}

		/// <summary>
		/// Add a character to the BracketExpression
		/// </summary>
		/// <param name="ch">The added character</param>
		/// <returns>The (new) Expression item with its input</returns>
		public override Expression AddCharacter(char ch)
		{
			ComplexExpression newExp = null;
			switch (ch)
			{
				case '(':
				{
					// A nested bracket is allowed only before anything else is typed inside this
					// one.
					if (subExpression.StringValue.Length == 0)
					{
						subExpression = new BracketExpression();
						return this;
					}
					break;
				}
				case ')':
				{
					// The close goes to the innermost open bracket; this one closes only when
					// nothing inside is still open and the content can be calculated.
					if (!subExpression.DeeperBracket)
					{
						if (subExpression.CanCalculate)
						{
							// In immediate mode the bracket is replaced by its result, so it
							// leaves no bracket node behind.
							if (CalqForm.Prefs.CalculateImmediately)
								return subExpression.Calculate();
							else
								closed = true;
							return this;
						}
					}
					break;
				}
				case '\b':
				{
					// A backspace first reopens a closed bracket; on an empty bracket it removes
					// the bracket altogether.
					if (closed)
					{
						closed = false;
						return this;
					}
					else if (subExpression.StringValue.Length == 0)
					{
						return new NumberExpression();
					}
					break;
				}
				// Operators after a closed bracket wrap it as the left side; while the bracket is
				// open they go to the subexpression.
				case '+':
				{
					if (closed)
					{
						newExp = new Expressions.AddExpression();
					}
					break;
				}
				case '-':
				{
					if (closed)
					{
						newExp = new Expressions.SubtractExpression();
					}
					break;
				}
				case '*':
				{
					if (closed)
					{
						newExp = new Expressions.MultiplyExpression();
					}
					break;
				}
				case '/':
				{
					if (closed)
					{
						newExp = new Expressions.DivideExpression();
					}
					break;
				}
				case '^':
				{
					if (closed)
					{
						newExp = new Expressions.ExponentExpression();
					}
					break;
				}
				// A separator after a closed bracket is dropped; while the bracket is open it goes
				// to the subexpression.
				case ',':
				{
					if (closed)
						return this;
					break;
				}
				case '.':
				{
					if (closed)
						return this;
					break;
				}
			}

			if (newExp != null)
			{
				newExp.SetLefthand(this);
				return newExp;
			}
			else
				subExpression = subExpression.AddCharacter(ch);
			return this;
		}

		/// <summary>
		/// Returns a string representation of the BracketExpression.
		/// </summary>
		/// <returns>String representation of the BracketExpression and its subexpression</returns>
		public override string StringValue
		{
			get 
			{
				if (subExpression != null && subExpression.StringValue.Length > 0)
				{
					if (closed)
						return string.Format("({0})", subExpression.StringValue);
					else
						return string.Format("({0}", subExpression.StringValue);
				}
				return "(";
			}
		}

		/// <summary>
		/// Force the expression to calculate
		/// </summary>
		public override Expression Calculate()
		{
			// It is not reduced here, so an unclosed bracket still keeps its tree when the parent
			// calculates.
			return this;
		}

		/// <summary>
		/// Returns whether the expression can calculate its value.
		/// </summary>
		/// <returns>Whether the BracketExpression has already been closed</returns>
		public override bool CanCalculate
		{
			get 
			{
				if (!closed)
					return false;
				return true; 
			}
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The value of the subexpression</returns>
		public override double DoubleValue
		{
			get
			{
				return subExpression.DoubleValue;
			}
		}

		/// <summary>
		/// Get the rightest node of the expression tree
		/// </summary>
		public override Expression RightestRight
		{
			get { return subExpression.RightestRight; }
		}

		/// <summary>
		/// Is the rightest node open bracket?
		/// </summary>
		/// <remarks>This check is used to determine whether a closing bracket can be added
		/// to calculation</remarks>
		public override bool DeeperBracket
		{
			get
			{
				// An open bracket reports itself as open; a closed one does not pass the question
				// on to its subexpression.
				if (!closed)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Clone an expression
		/// </summary>
		public override object Clone()
		{
			BracketExpression newExpression = new BracketExpression();
			newExpression.subExpression = (Expression)subExpression.Clone();
			newExpression.closed = closed;
			return newExpression;
		}

		}
	}
