/*
 * Implements addition of two numeric operands. Validate accepts any type that TypeConverter can
 * widen to double or decimal, checking the left operand before the right. The result is decimal
 * when either operand is decimal, and double otherwise. MinusOperator, MultiplyOperator and
 * DivideOperator inherit the validation and result type and change only the arithmetic.
 */
using System;

namespace WELLATRO.Express.Pro.Operators {

	public class PlusOperator : Operator {

		//constructor
		public PlusOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.plusOperator;

		}

		public override string Name {
			get { return "+"; }
		}

		public override Type GetReturnType (Type[] Types) {

			if (Types[0].Equals (typeof (decimal)) || Types[1].Equals (typeof (decimal)))
				return typeof (decimal);
			return typeof (double);

		}

		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			bool Return = true;

			if (!TypeConverter.IsNumeric (Types[0])) {
				Return = false;
				InvalidArgument = 0;
			} else if (!TypeConverter.IsNumeric (Types[1])) {
				Return = false;
				InvalidArgument = 1;
			}

			return Return;

		}

		internal override object Evaluate (object[] Values) {

			if (IsDecimal (Values))
				return System.Convert.ToDecimal (Values[0]) + System.Convert.ToDecimal (Values[1]);
			return System.Convert.ToDouble (Values[0]) + System.Convert.ToDouble (Values[1]);

		}

		/// <summary>
		/// Decides by the runtime values, so an int that a function returns for a declared double
		/// still goes through double arithmetic.
		/// </summary>
		internal static bool IsDecimal (object[] Values) {

			return (Values[0] is decimal) || (Values[1] is decimal);

		}

	}
}
