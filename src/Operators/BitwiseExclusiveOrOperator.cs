/*
 * Implements bitwise exclusive OR on two numeric operands under the name "!&". Validation accepts
 * types that widen to double or decimal, checking the left operand before the right. Evaluate
 * converts both values to Int32 and applies ^, so bits set in exactly one operand survive and the
 * result is always Int32.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class BitwiseExclusiveOrOperator : Operator {

		//constructor
		public BitwiseExclusiveOrOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.bitwiseExclusiveOrOperator;

		}

		public override string Name {
			get { return "!&"; }
		}

		public override Type GetReturnType (Type[] Types) {

			return typeof (System.Int32);

		}

		/// <summary>
		/// Returns false with InvalidArgument 0 for a bad left type, or 1 for a bad right type;
		/// otherwise it returns true with -1.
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

			// Example: 6 (110) ^ 3 (011) gives 5 (101); fractional inputs are rounded to even by
			// Convert.ToInt32 before the operation.
			Int32 LeftValue = System.Convert.ToInt32 (Values[0]);
			Int32 RightValue = System.Convert.ToInt32 (Values[1]);

			return (LeftValue ^ RightValue);

		}

	}
}
