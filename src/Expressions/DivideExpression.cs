namespace Velrozo.Calq.Expressions
{
	/// <summary>
	/// Expression of the "/".
	/// </summary>
	public class DivideExpression : ComplexExpression
	{
		/// <summary>
		/// Initializes an instance of this expression.
		/// </summary>
		public DivideExpression() : base()
		{
			oper = "/";
			// Same priority as multiplication, so "8/2*" groups as (8/2)*.
			priority = 50;
		}

		/// <summary>
		/// Returns the value of the expression.
		/// </summary>
		/// <returns>The division between the lefthand and righthand expressions.</returns>
		public override double DoubleValue
		{
			get
			{
				// A zero divisor gives Infinity or NaN as double arithmetic, not an exception.
				return lefthand.DoubleValue / righthand.DoubleValue;
			}
		}
	}
}
