/*
 * Base for the functions an expression may call. Subclasses supply Name and Evaluate and override
 * what differs from the defaults here: one numeric argument, a double result, DBNull in gives
 * DBNull out, no short-circuit, no array unfolding, and a linear form only when every argument is
 * constant. Syntax, Description and Group default as Constant's do.
 */
using System;
using System.Collections.Generic;
using WELLATRO.Express.Pro.Constants;

namespace WELLATRO.Express.Pro {

	public abstract class Function : IIdentifier {
		//Constructors
		protected Function () {

		}

		public abstract string Name {
			get;
		}

		public virtual string Syntax {
			get { return "UNDEFINED"; }
		}

		public virtual string Description {
			get { return "UNDEFINED"; }
		}

		public virtual GroupType Group {
			get { return GroupType.Custom; }
		}

		public virtual bool MultArgsSupported (int nCount) {
			return nCount == 1;
		}

		public virtual Type GetReturnType (Type[] Types) {
			return typeof (double);
		}

		/// <summary>
		/// Checks each argument with InputTypeSupported; the first one refused is reported in
		/// InvalidArgument, which stays -1 on success.
		/// </summary>
		public virtual bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			for (int i = 0; i < Types.Length; i++) {
				if (!InputTypeSupported (Types[i], i)) {
					InvalidArgument = i;
					return false;
				}
			}
			return true;

		}

		/// <summary>
		/// Accepts any type that widens to double or decimal.
		/// </summary>
		protected virtual bool InputTypeSupported (Type Type, int Index) {
			return TypeConverter.IsNumeric (Type);
		}

		/// <summary>
		/// Each Evaluate calls the other, so a subclass overrides one of them: the second when the
		/// result depends on case sensitivity, as IN does. This one compares case-insensitively.
		/// </summary>
		public virtual object Evaluate (object[] Values) {
			return Evaluate (Values, false);
		}

		public virtual object Evaluate (object[] Values, bool IsCaseSensitive) {
			return Evaluate (Values);
		}

		/// <summary>
		/// True when any argument is DBNull; the function is then not evaluated and gives DBNull.
		/// </summary>
		public virtual bool IsNullable (object[] Values) {
			return Array.Exists (Values, Convert.IsDBNull);
		}

		/// <summary>
		/// When true, each argument comes in as an ExpressionEvaluateCommand that the function runs
		/// only if it needs the value.
		/// </summary>
		public virtual bool IsShortCircuitSupported {
			get { return false; }
		}

		/// <summary>
		/// When true, an array argument is spread into the argument list.
		/// </summary>
		public virtual bool UnfoldArray {
			get { return false; }
		}

		/// <summary>
		/// Folds constant arguments into the constant result; any variable part gives null.
		/// </summary>
		public virtual PolynomLinear Linearize (List<PolynomLinear> aParams) {

			object[] aConstants = new object[aParams.Count];
			for (int i = 0; i < aParams.Count; i++) {
				if (!aParams[i].IsConstant ())
					return null;
				aConstants[i] = aParams[i].Constant;
			}
			return new PolynomLinear (Evaluate (aConstants));

		}
	}
}
