namespace Velrozo.Calq.Expressions
{
	/// <summary>
	/// Expression that represents no input
	/// </summary>
	public class NullExpression : Expression
	{
		/// <summary>
		/// Initializes an instance of a NullExpression object.
		/// </summary>
		public NullExpression()
		{
		}

		/// <summary>
		/// Add a character to the NullExpression.
		/// </summary>
		/// <param name="ch">Character to be added</param>
		/// <returns>The unchanged NullExpression</returns>
		public override Expression AddCharacter(char ch)
		{
			// Callers must replace this node with a NumberExpression before typing into it.
			return this;
		}

		/// <summary>
		/// Returns a string representation of the NullExpression.
		/// </summary>
		/// <returns>Empty string</returns>
		public override string StringValue
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>Zero in double format</returns>
		public override double DoubleValue
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns whether the expression can calculate its value.
		/// </summary>
		/// <returns>Returns false</returns>
		public override bool CanCalculate
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Clone an expression
		/// </summary>
		public override object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
