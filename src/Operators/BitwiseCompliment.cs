/*
 * Implements the unary bitwise complement. Validate accepts one operand whose type widens to
 * double or decimal, and Evaluate narrows the value to Int32 and flips every bit, so the result is
 * always an Int32.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class BitwiseCompliment : Operator {

		//constructor
		public BitwiseCompliment () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.bitwiseCompliment;

		}

		public override string Name {
			get { return "~"; }
		}

                /// <summary>
                /// Only index 0 of Types and Values is read.
                /// </summary>
                public override byte OperandsSupported {
                        get { return 1; }
                }

		public override Type GetReturnType (Type[] Types) {

			return typeof (System.Int32);

		}

		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			bool Return = true;

			//sorry for this, but the match is major (different not foundable with a single case)
			if (!TypeConverter.CanConvert(Types[0], typeof(double))
				&& !TypeConverter.CanConvert(Types[0], typeof(decimal))) {
					Return = false;
					InvalidArgument = 0;
			}

			return Return;

		}

		internal override object Evaluate (object[] Values) {

			Int32 LeftValue = System.Convert.ToInt32 (Values[0]);

			// All 32 bits are flipped, so ~5 is -6 and ~0 is -1; a value of 2.5 is first rounded
			// to 2, giving -3.
			return ~LeftValue;

		}

	}
}
