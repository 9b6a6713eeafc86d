/*
 * Implements the unary minus on one numeric operand. Validate accepts a type that widens to double
 * or decimal; a decimal stays decimal, and anything else is negated as a double.
 */
using System;

namespace WELLATRO.Express.Pro.Operators {

	public class MinusModifier : Operator {

		//constructor
		public MinusModifier () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.minusModifier;

		}

		public override string Name {
			get { return "-"; }
		}

		/// <summary>
		/// Only index 0 of Types and Values is read.
		/// </summary>
		public override byte OperandsSupported {
			get { return 1; }
		}

		public override Type GetReturnType (Type[] Types) {

			if (Types[0].Equals (typeof (decimal)))
				return typeof (decimal);
			return typeof (double);

		}

		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			bool Return = true;

			if (!TypeConverter.IsNumeric (Types[0])) {
				Return = false;
				InvalidArgument = 0;
			}

			return Return;

		}

		internal override object Evaluate (object[] Values) {

			if (Values[0] is decimal)
				return -System.Convert.ToDecimal (Values[0]);
			return -System.Convert.ToDouble (Values[0]);

		}

	}
}
