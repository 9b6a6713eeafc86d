/*
 * Implements division of two numeric operands, with the validation and result type of
 * PlusOperator: decimal when either operand is decimal, double otherwise. A zero divisor throws
 * DivisionByZeroException for both, rather than giving an infinity or NaN.
 */
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class DivideOperator : PlusOperator {

		//constructor
		public DivideOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.divideOperator;

		}

		public override string Name {
			get { return "/"; }
		}

		internal override object Evaluate (object[] Values) {

			if (System.Convert.ToDouble (Values[1]) == 0)
				throw new Exceptions.DivisionByZeroException ();

			if (IsDecimal (Values))
				return System.Convert.ToDecimal (Values[0]) / System.Convert.ToDecimal (Values[1]);
			return System.Convert.ToDouble (Values[0]) / System.Convert.ToDouble (Values[1]);

		}

	}
}
