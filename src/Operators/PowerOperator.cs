/*
 * Implements the ^ operator by handing its operands to the POWER function, so both check, type
 * and evaluate alike, and ExpressionTree.NegativeOddRoot holds for both.
 */
using System;
using WELLATRO.Express.Pro.Functions;

namespace WELLATRO.Express.Pro.Operators {

	public class PowerOperator : Operator {

		private static PowerFunction m_oPower = new PowerFunction ();

		//constructor
		public PowerOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.powerOperator;

		}

		public override string Name {
			get { return "^"; }
		}

		public override Type GetReturnType (Type[] Types) {

			return m_oPower.GetReturnType (Types);

		}

		public override bool Validate (Type[] Types, out int InvalidArgument) {

			return m_oPower.Validate (Types, out InvalidArgument);

		}

		internal override object Evaluate (object[] Values) {

			return m_oPower.Evaluate (Values);

		}

	}
}
