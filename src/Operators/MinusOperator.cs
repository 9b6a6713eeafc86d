/*
 * Implements subtraction of two numeric operands, with the validation and result type of
 * PlusOperator: decimal when either operand is decimal, double otherwise.
 */
namespace WELLATRO.Express.Pro.Operators {

	public class MinusOperator : PlusOperator {

		//constructor
		public MinusOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.minusOperator;

		}

		public override string Name {
			get { return "-"; }
		}

		internal override object Evaluate (object[] Values) {

			if (IsDecimal (Values))
				return System.Convert.ToDecimal (Values[0]) - System.Convert.ToDecimal (Values[1]);
			return System.Convert.ToDouble (Values[0]) - System.Convert.ToDouble (Values[1]);

		}

	}
}
