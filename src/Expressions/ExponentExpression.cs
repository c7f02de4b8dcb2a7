namespace Velrozo.Calq.Expressions
{
	using System;

	/// <summary>
	/// Expression of the exponentiation operation.
	/// </summary>
	public class ExponentExpression : ComplexExpression
	{
		/// <summary>
		/// Initializes an instance of this expression
		/// </summary>
		public ExponentExpression() : base()
		{
			oper = "^";
			// Binds tighter than * and /: "2*3^" places the exponent on 3.
			priority = 75;
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The product of the lefthand expression to the power of the righthand expression.</returns>
		public override double DoubleValue
		{
			get
			{
				return Math.Pow(lefthand.DoubleValue, righthand.DoubleValue);
			}
		}
	}
}
