/*
 * Implements the ABS expression function. Validate checks that the single argument converts to
 * decimal or double, GetReturnType predicts decimal for a decimal argument and double otherwise,
 * and Evaluate applies Math.Abs in the matching type.
 */
using System;

namespace WELLATRO.Express.Pro.Functions
{
    using Constants;

    public class AbsFunction : Function
    {
        public AbsFunction()
        { }

        public override string Name
        {
            get
            {
                return "ABS";
            }
        }

        public override string Syntax
        {
            get
            {
                return "ABS(number)";
            }
        }

        public override string Description
        {
            get
            {
                return "Returns the absolute value of a number";
            }
        }

        public override GroupType Group
        {
            get { return GroupType.MathAndStat; }
        }

        /// <summary>
        /// Only Types[0] is inspected, and only an exact decimal keeps decimal; for example, an int
        /// argument yields double.
        /// </summary>
        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(decimal)))
            {
                return typeof(decimal);
            }
            else
            {
                return typeof(double);
            }
        }

        /// <summary>
        /// InvalidArgument stays -1 when the argument is valid, or becomes 0 to mark the first
        /// argument as the bad one.
        /// </summary>
        public override bool Validate(Type[] Types, out int InvalidArgument)
        {
            InvalidArgument = -1;
            bool valid = true;
            if
                (
                    !(TypeConverter.CanConvert(Types[0], typeof(decimal)) || TypeConverter.CanConvert(Types[0], typeof(double)))
                )
            {
                InvalidArgument = 0;
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Branches on the runtime type of the value, so a decimal keeps full decimal precision;
        /// for example, -2.5m gives 2.5m and int -3 gives 3.0 double.
        /// </summary>
        public override object Evaluate(object[] Values)
        {
            if (Values.GetValue(0).GetType().Equals(typeof(decimal)))
            {
                return Math.Abs(Convert.ToDecimal(Values[0]));
            }
            else
            {
                return Math.Abs(Convert.ToDouble(Values[0]));
            }
        }
    }
}
