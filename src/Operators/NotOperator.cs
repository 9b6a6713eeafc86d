/*
 * Implements logical negation on a single operand. Validate accepts only a bool type at index 0,
 * and Evaluate converts the value with Convert.ToBoolean and inverts it.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class NotOperator : Operator {

		//constructor
		public NotOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.notOperator;

		}

		public override string Name {
			get { return "!"; }
		}

		/// <summary>
		/// Only index 0 of the Types and Values arrays is read.
		/// </summary>
		public override byte OperandsSupported {
                        get { return 1; }
                }

		public override Type GetReturnType (Type[] Types) {

			return typeof (bool);

		}

		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			bool Return = true;

			if (!Types[0].Equals (typeof (bool))) {
				Return = false;
				InvalidArgument = 0;
			}

			return Return;

		}

		internal override object Evaluate (object[] Values) {

			// There is no DBNull branch here: Convert.ToBoolean throws InvalidCastException for
			// DBNull and returns false for null, so a null operand yields true.
			bool LeftValue = System.Convert.ToBoolean (Values[0]);

			return (!LeftValue);

		}

	}
}
