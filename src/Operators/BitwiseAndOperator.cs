/*
 * Implements bitwise AND on two numeric operands. Validate accepts any type that TypeConverter can
 * widen to double or decimal, and it checks the left operand before the right. Evaluate narrows
 * both values to Int32 with Convert.ToInt32 before applying &, so the declared and actual result
 * type is always Int32.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class BitwiseAndOperator : Operator {

		//constructor
		public BitwiseAndOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.bitwiseAndOperator;

		}

		public override string Name {
			get { return "&"; }
		}

		public override Type GetReturnType (Type[] Types) {

			return typeof (System.Int32);

		}

		/// <summary>
		/// Example: Int32 and Int64 pass, because both widen to decimal. A bool on the left fails
		/// with InvalidArgument 0, and the right operand is then never checked.
		/// </summary>
		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			bool Return = true;

			//sorry for this, but the match is major (different not foundable with a single case)
			if (TypeConverter.CanConvert(Types[0], typeof(double)) 
				|| TypeConverter.CanConvert(Types[0], typeof(decimal))){
				if (!TypeConverter.CanConvert(Types[1], typeof(double))
					&& !TypeConverter.CanConvert(Types[1], typeof(decimal))) {
					Return = false;
					InvalidArgument = 1;
				}
			} else {
				Return = false;
				InvalidArgument = 0;
			}

			return Return;

		}

		internal override object Evaluate (object[] Values) {

			// Convert.ToInt32 rounds fractional values to the nearest even integer and throws
			// OverflowException outside the Int32 range; for example, 6.5 becomes 6, and 6 & 3
			// gives 2.
			Int32 LeftValue = System.Convert.ToInt32 (Values[0]);
			Int32 RightValue = System.Convert.ToInt32 (Values[1]);

			return (LeftValue & RightValue);

		}

	}
}
