/*
 * Implements bitwise inclusive OR on two numeric operands. It uses the same double-or-decimal
 * widening test as the other bitwise operators, with the left operand checked first. Evaluate
 * converts both values to Int32 and combines them with |, so the result is always Int32 whatever
 * the input types were.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class BitwiseInclusiveOrOperator : Operator {

		//constructor
		public BitwiseInclusiveOrOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.bitwiseInclusiveOrOperator;

		}

		public override string Name {
			get { return "|"; }
		}

		public override Type GetReturnType (Type[] Types) {

			return typeof (System.Int32);

		}

		/// <summary>
		/// A type passes if it widens to double or to decimal, so Int64 and UInt64 are accepted
		/// through decimal even though the evaluation is 32-bit.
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

			// Example: values 5 and 2.5 become 5 and 2, because 2.5 rounds to even, so the result
			// is 7; an Int64 value of 3000000000 throws OverflowException here.
			Int32 LeftValue = System.Convert.ToInt32 (Values[0]);
			Int32 RightValue = System.Convert.ToInt32 (Values[1]);

			return (LeftValue | RightValue);

		}

	}
}
