/*
 * Implements the && operator with three-valued null logic, where DBNull stands for an unknown
 * value. A false on either side makes the result false, and a true result needs both sides true.
 * Validate and GetReturnType work only on bool operand types. staticEvaluate works on the runtime
 * values, resolving each one through ExpressionEvaluateCommand.ExecuteIfNeeeded, and evaluates the
 * right operand only when the left one does not already decide the result.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class AndOperator : Operator {

		//constructor
		public AndOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.andOperator;

		}

		public override string Name {
			get { return "&&"; }
		}

		public override Type GetReturnType (Type[] Types) {

			return typeof (bool);

		}

		/// <summary>
		/// The left type is checked first, so when both are wrong only index 0 is reported;
		/// InvalidArgument stays -1 on success.
		/// </summary>
		public override bool Validate (Type[] Types, out int InvalidArgument) {

			InvalidArgument = -1;
			bool Return = true;

			if (Types[0].Equals (typeof (bool))) {
				if (!Types[1].Equals (typeof (bool))) {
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

			return staticEvaluate(Values);

		}

		/// <summary>
		/// Truth table: a false left returns false without evaluating the right; a null left with a
		/// false right gives false, and with a true or null right gives DBNull. Any non-null value
		/// that is not a bool throws InvalidArgumentException.
		/// </summary>
		public static object staticEvaluate(object[] Values)
		{
			object Return = DBNull.Value;
			object LeftValue, RightValue;

			LeftValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[0]);
			if (System.Convert.IsDBNull(LeftValue) == false)
			{
				if (TypeConverter.CanConvert(LeftValue.GetType(), typeof(bool)))
				{
					if (System.Convert.ToBoolean(LeftValue) == false)
						return false;

					RightValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[1]);
					if (System.Convert.IsDBNull(RightValue))
						return DBNull.Value;
					else if (TypeConverter.CanConvert(RightValue.GetType(), typeof(bool)))
					{
						if (System.Convert.ToBoolean(RightValue))
							return true;
						else
							return false;
					}
					else
						throw new Exceptions.InvalidArgumentException();
				}
				else
					throw new Exceptions.InvalidArgumentException();
			}
			else
			{
				RightValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[1]);
				if (System.Convert.IsDBNull(RightValue))
					return DBNull.Value;
				else if (TypeConverter.CanConvert(RightValue.GetType(), typeof(bool)))
				{
					// Null AND true is unknown, so DBNull is returned rather than true.
					if (System.Convert.ToBoolean(RightValue))
						return DBNull.Value;
					else
						return false;
				}
				else
					throw new Exceptions.InvalidArgumentException();
			}
		}

		public override bool IsNullable (object[] Values) {
			return false;
		}

		/// <summary>
		/// Matches staticEvaluate, which skips the right operand once the left is false.
		/// </summary>
		public override bool IsShortCircuitSupported {
			get {
				return true;
			}
		}

	}
}
