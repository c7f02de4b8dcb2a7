namespace Velrozo.Calq.Expressions
{
	/// <summary>
	/// Subtract expression.
	/// </summary>
	public class SubtractExpression : ComplexExpression
	{
		/// <summary>
		/// Initializes an instance of this expression.
		/// </summary>
		public SubtractExpression() : base()
		{
			oper = "-";
			// Left-associative: "5-3-" evaluates 5-3 first when the second minus arrives.
			priority = 10;
		}
		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The subtraction of the righthand expression from the lefthand expression.</returns>
		public override double DoubleValue
		{
			get
			{
				return lefthand.DoubleValue - righthand.DoubleValue;
			}
		}
	}
}
