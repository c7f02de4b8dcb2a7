namespace Velrozo.Calq.Expressions
{
	/// <summary>
	/// Expression of the "*" operation.
	/// </summary>
	public class MultiplyExpression : ComplexExpression
	{
		/// <summary>
		/// Initializes an instance of this expression.
		/// </summary>
		public MultiplyExpression() : base()
		{
			oper = "*";
			// Priority 50 is above + and -, which is what makes precedence work.
			priority = 50;
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The multiplication of the lefthand and righthand expressions.</returns>
		public override double DoubleValue
		{
			get
			{
				return lefthand.DoubleValue * righthand.DoubleValue;
			}
		}
	}
}
