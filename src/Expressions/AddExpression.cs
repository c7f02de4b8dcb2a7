namespace Velrozo.Calq.Expressions
{
	/// <summary>
	/// Expression the +.
	/// </summary>
	public class AddExpression : ComplexExpression
	{
		/// <summary>
		/// Creates an instance of this expression.
		/// </summary>
		public AddExpression() : base()
		{
			oper = "+";
			// Same priority as subtraction, so the two chain left to right.
			priority = 10;
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The sum of the expressions on the lefthand and righthand.</returns>
		public override double DoubleValue
		{
			get
			{
				return lefthand.DoubleValue + righthand.DoubleValue;
			}
		}
	}
}
