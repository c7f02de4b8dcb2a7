namespace Velrozo.Calq.Expressions
{
	using System;
	
	/// <summary>
	/// Base class of all expressions.
	/// </summary>
	abstract public class Expression : ICloneable
	{
		/// <summary>
		/// The priority of the expression
		/// </summary>
		protected int priority;

		/// <summary>
		/// Add a character to the expression
		/// </summary>
		/// <param name="ch">The added character</param>
		/// <returns>The (new) Expression item with its input</returns>
		public abstract Expression AddCharacter(char ch);

		/// <summary>
		/// Initializes an expression
		/// </summary>
		public Expression()
		{
			priority = 0;
		}

		/// <summary>
		/// Returns the priority of the expression.
		/// </summary>
		public int Priority
		{
			get { return priority; }
		}

		/// <summary>
		/// Returns a string representation of the expression
		/// </summary>
		virtual public string StringValue
		{
			get { return ""; }
		}

		/// <summary>
		/// Force the expression to calculate
		/// </summary>
		virtual public Expression Calculate()
		{
			return this;
		}

		/// <summary>
		/// Returns whether the expression can calculate its value
		/// </summary>
		public virtual bool CanCalculate
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <remarks>The return value of this method only has any meaning if <see cref="CanCalculate"/> returns <code>true</code>.</remarks>
		public virtual double DoubleValue
		{
			get { return 0.0; }
			set {}
		}

		/// <summary>
		/// Get the rightest node of the expression tree
		/// </summary>
		public virtual Expression RightestRight
		{
			get { return this; }
		}

		/// <summary>
		/// Is the rightest node open bracket?
		/// </summary>
		/// <remarks>This check is used to determine whether a closing bracket can be added
		/// to calculation</remarks>
		public virtual bool DeeperBracket
		{
			get { return false; }
		}

		/// <summary>
		/// Lock a value.
		/// </summary>
		public virtual void Lock()
		{
		
		}

		/// <summary>
		/// Clone an expression
		/// </summary>
		public virtual object Clone()
		{
			// Shallow copy; subclasses with child nodes override this so history entries do not
			// share nodes.
			return this.MemberwiseClone();
		}
	}

	/// <summary>
	/// Expression that is made up of an operation between two expressions,
	/// e.g. NumberExpression plus NumberExpression
	/// </summary>
	abstract public class ComplexExpression : Expression
	{
		/// <summary>
		/// The lefthand of the expression.
		/// </summary>
		protected Expression lefthand;

		/// <summary>
		/// The righthand of the expression.
		/// </summary>
		protected Expression righthand;

		/// <summary>
		/// The string representation of the operation 
		/// that is described in the expression.
		/// </summary>
		protected string oper;

		/// <summary>
		/// Initializes the expression, making 
		/// both the lefthand and the righthand empty.
		/// </summary>
		public ComplexExpression()
		{
			// Both sides begin as NullExpression, not null, so StringValue and RightestRight can
			// be used before any input.
			oper = "";
			lefthand = new NullExpression();
			righthand = new Expressions.NullExpression();
		}

		/// <summary>
		/// Add a character to the expression
		/// </summary>
		/// <param name="ch">Added char</param>
		/// <returns>The (new) Expression item with its input</returns>
		public override Expression AddCharacter(char ch)
		{
			ComplexExpression newExp = null;

			// The type checks below look at the deepest rightmost leaf, so "2*-" reads as a
			// pending negative number and not two operators.
			Expression rightestChild = RightestRight;

			// check if an open bracket lies on the right side, however deep
			if (righthand.DeeperBracket)
			{
				SetRighthand(righthand.AddCharacter(ch));
				return this;
			}

			switch (ch)
			{
				case '+':
				{
					// An operator is accepted only after a non-empty operand; a lone "-" does not
					// count, so "2*-+" drops the plus.
					if (rightestChild.GetType() != typeof(NullExpression) && rightestChild.StringValue.Length > 0 && rightestChild.StringValue != "-")
					{
						newExp = new AddExpression();
					}
					break;
				}
				case '*':
				{
					if (rightestChild.GetType() != typeof(NullExpression) && rightestChild.StringValue.Length > 0 && rightestChild.StringValue != "-")
					{
						newExp = new MultiplyExpression();
					}
					break;
				}
				case '/':
				{
					if (rightestChild.GetType() != typeof(NullExpression) && rightestChild.StringValue.Length > 0 && rightestChild.StringValue != "-")
					{
						newExp = new DivideExpression();
					}
					break;
				}
				case '^':
				{
					if (rightestChild.GetType() != typeof(NullExpression) && rightestChild.StringValue.Length > 0 && rightestChild.StringValue != "-")
					{
						newExp = new ExponentExpression();
					}
					break;
				}
				case '\b':
				{
					// Backspacing on an empty right side drops this operator and returns the left
					// operand as the new root.
					if (righthand == null || righthand.StringValue.Length == 0)
					{
						// make left child the most righthand appendage
						// important when using AddCharacters functionality with
						// standard calculations
						return lefthand;
					}
					SetRighthand(righthand.AddCharacter(ch));
					break;
				}
				case '(':
				{
					if (righthand == null || righthand.StringValue.Length == 0)
					{
						SetRighthand(new BracketExpression());
					}
					else
					{
						SetRighthand(righthand.AddCharacter(ch));
					}
					break;
				}
				// After an operand "-" means subtraction; otherwise it starts a negative number on
				// the right side.
				case '-':
				{
					if (rightestChild.GetType() != typeof(NullExpression) && rightestChild.StringValue.Length > 0 && rightestChild.StringValue != "-")
					{
						newExp = new SubtractExpression();
					}
					else
					{
						if (righthand.GetType() == typeof(NullExpression))
						{
							SetRighthand(new NumberExpression());
						}
						SetRighthand(righthand.AddCharacter(ch));
					}
					break;
				}
				default:
				{
					if (righthand.GetType() == typeof(NullExpression))
					{
						SetRighthand(new NumberExpression());
					}
					SetRighthand(righthand.AddCharacter(ch));
					break;
				}

			}

			if (newExp != null)
			{
				// Higher priority binds tighter: in "2+3*" the right side 3 becomes 3*, giving
				// 2+(3*). Otherwise this node becomes the left side of the new one, so "2*3+"
				// gives (2*3)+.
				if (newExp.Priority > Priority)
				{
					SetRighthand(righthand.AddCharacter(ch));
				}
				else
				{
					// With CalculateImmediately the finished left side is collapsed to a number
					// first, so "2*3+" keeps 6 as its left side.
					if (CalqForm.Prefs.CalculateImmediately)
						newExp.SetLefthand(Calculate());
					else
						newExp.SetLefthand(this);
					return newExp;
				}
			}
			return this;
		}

		/// <summary>
		/// Returns a string representation of the complex expression.
		/// </summary>
		public override string StringValue
		{
			get
			{
				if (righthand != null)
				{
					return string.Format("{0} {1} {2}", lefthand.StringValue, oper, righthand.StringValue);
				}
				else
				{
					return string.Format("{0} {1}", lefthand.StringValue, oper);
				}
			}
		}

		/// <summary>
		/// Force the expression to calculate
		/// </summary>
		public override Expression Calculate()
		{
			SetLefthand(lefthand.Calculate());
			SetRighthand(righthand.Calculate());
			// The node collapses only when both sides are plain numbers; a bracket left open keeps
			// the tree.
			if (lefthand.GetType() == typeof(NumberExpression) && 
				righthand.GetType() == typeof(NumberExpression))
			{
				NumberExpression newExp = new NumberExpression();
				newExp.DoubleValue = DoubleValue;
				return newExp;
			}
			return this;
		}

		/// <summary>
		/// Returns whether the expression can calculate its value.
		/// </summary>
		/// <returns>
		/// Whether the righthand expression can calculate its value
		/// </returns>
		public override bool CanCalculate
		{
			// Only the right side is checked because the left side was already finished when this
			// operator was created.
			get 
			{
				if (righthand == null)
					return false;
				return righthand.CanCalculate;
			}
		}

		/// <summary>
		/// Change the value of the lefthand expression.
		/// </summary>
		public void SetLefthand(Expression left)
		{
			lefthand = left;
		}

		/// <summary>
		/// Change the value of the righthand expression.
		/// </summary>
		public void SetRighthand(Expression right )
		{
			righthand = right;
		}

		/// <summary>
		/// Returns the rightest node of the expression tree
		/// </summary>
		public override Expression RightestRight
		{
			get { return righthand.RightestRight; }
		}

		/// <summary>
		/// If the rightest node is a deeper opened bracket
		/// </summary>
		public override bool DeeperBracket
		{
			get 
			{ 
				if (righthand == null)
					return false;
				return righthand.DeeperBracket; 
			}
		}

		/// <summary>
		/// Clone an expression
		/// </summary>
		public override object Clone()
		{
			// MemberwiseClone alone would share child nodes, so both sides are cloned deeply.
			ComplexExpression newExpression = (ComplexExpression)this.MemberwiseClone();
			// do proper cloning for the properties.
			newExpression.oper = oper;
			if (lefthand != null)
			{
				newExpression.lefthand = (Expression)lefthand.Clone();
			}
			if (righthand != null)
			{
				newExpression.righthand = (Expression)righthand.Clone();
			}

			return newExpression;
		}
	}
}
