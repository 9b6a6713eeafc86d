/*
 * Base for the built-in operators. Subclasses supply the operator type, Name, GetReturnType,
 * Validate and Evaluate; an operator takes two operands unless it says otherwise. As with
 * functions, a DBNull operand gives DBNull unless IsNullable is overridden, and short-circuit
 * operands come in as ExpressionEvaluateCommand objects.
 */
using System;

namespace WELLATRO.Express.Pro {

	public abstract class Operator {
		//Constructors
		protected Operator () {

		}

		internal abstract OperatorType GetOperatorType ();

		public abstract string Name {
			get;
		}

		public virtual byte OperandsSupported {
			get { return 2; }
		}

		public abstract Type GetReturnType (Type[] Types);

		/// <summary>
		/// Reports the first operand of a wrong type in InvalidArgument, which stays -1 on success.
		/// </summary>
		public abstract bool Validate (Type[] Types, out int InvalidArgument);

		internal abstract object Evaluate (object[] Values);

		/// <summary>
		/// True when any operand is DBNull; the operator is then not evaluated and gives DBNull.
		/// </summary>
		public virtual bool IsNullable (object[] Values) {
			return Array.Exists (Values, Convert.IsDBNull);
		}

		public virtual bool IsShortCircuitSupported {
			get { return false; }
		}
	}
}
