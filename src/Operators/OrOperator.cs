/*
 * Implements the || operator with three-valued null logic, where DBNull stands for an unknown
 * value. A true on either side makes the result true, and a false result needs both sides false.
 * It inherits from AndOperator the bool-only validation, the bool result and the short-circuit.
 * staticEvaluate works on the runtime values, resolving each one through
 * ExpressionEvaluateCommand.ExecuteIfNeeeded, and evaluates the right operand only when the left
 * one does not already decide the result.
 */
using System;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Operators {

	public class OrOperator : AndOperator {

		//constructor
		public OrOperator () {

		}

		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.orOperator;

		}

		public override string Name {
			get { return "||"; }
		}

		internal override object Evaluate (object[] Values) {

			return staticEvaluate(Values);

		}

		/// <summary>
		/// Truth table: a true left returns true without evaluating the right; a null left with a
		/// true right gives true, and with a false or null right gives DBNull. Any non-null value
		/// that is not a bool throws InvalidArgumentException.
		/// </summary>
		public new static object staticEvaluate(object[] Values)
		{
			object LeftValue, RightValue;

			LeftValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[0]);
			if (System.Convert.IsDBNull(LeftValue) == false)
			{
				if (TypeConverter.CanConvert(LeftValue.GetType(), typeof(bool)))
				{
					if (System.Convert.ToBoolean(LeftValue) == true)
						return true;

					RightValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[1]);
					if (System.Convert.IsDBNull(RightValue))
						return DBNull.Value;
					else if (TypeConverter.CanConvert(RightValue.GetType(), typeof(bool)))
						return System.Convert.ToBoolean(RightValue);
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
					// Null OR false is unknown, so DBNull is returned rather than false.
					if (System.Convert.ToBoolean(RightValue))
						return true;
					else
						return DBNull.Value;
				}
				else
					throw new Exceptions.InvalidArgumentException();
			}
		}

	}
}
