/*
 * Implements the == operator. Two numbers compare by value whatever their numeric types, as
 * decimals when either is decimal and as doubles otherwise, so 2 == 2.0 holds. Any other pair of
 * values compares with Equals, so "a" == "a" holds. Validate accepts two numeric types, or two
 * operands of the same type.
 */
using System;

namespace WELLATRO.Express.Pro.Operators {

	public class IsEqualToOperator : Operator {

		//constructor
		public IsEqualToOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.isEqualToOperator;

		}

		public override string Name {
			get { return "=="; }
		}

		public override Type GetReturnType (Type[] Types) {

			return typeof (bool);

		}

		/// <summary>
		/// A mismatch is always reported on the right operand, index 1.
		/// </summary>
		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;

			if ((TypeConverter.IsNumeric (Types[0]) && TypeConverter.IsNumeric (Types[1])) || Types[0].Equals (Types[1]))
				return true;

			InvalidArgument = 1;
			return false;

		}

		internal override object Evaluate (object[] Values) {

			if (TypeConverter.IsNumeric (Values[0].GetType ()) && TypeConverter.IsNumeric (Values[1].GetType ())) {
				if (PlusOperator.IsDecimal (Values))
					return System.Convert.ToDecimal (Values[0]) == System.Convert.ToDecimal (Values[1]);
				return System.Convert.ToDouble (Values[0]) == System.Convert.ToDouble (Values[1]);
			}

			return Values[0].Equals (Values[1]);

		}

	}
}
