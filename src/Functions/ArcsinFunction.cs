/*
 * Implements ASIN for one argument. Validate accepts anything convertible to decimal or double,
 * and GetReturnType mirrors decimal or double from that argument. Evaluate rejects inputs outside
 * [-1, 1], then computes Math.Asin in double and converts the result back to decimal when the
 * input was decimal.
 */
using System;

namespace WELLATRO.Express.Pro.Functions
{
    using Constants;
    using Exceptions;

    public class ArcSinFunction : Function
    {
        public ArcSinFunction() { }

        public override string Name
        {
            get
            {
                return "ASIN";
            }
        }

        public override string Syntax
        {
            get
            {
                return "ASIN(number)";
            }
        }

        public override string Description
        {
            get
            {
                return "Returns the arcsine of a number in radians.";
            }
        }

        public override GroupType Group
        {
            get { return GroupType.MathAndStat; }
        }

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

        public override object Evaluate(object[] Values)
        {
            double number = Convert.ToDouble(Values[0]);
            // Inputs outside [-1, 1] throw ASinOutOfBoundsException instead of yielding NaN; for
            // example, 1.0001 throws and 0.5 gives about 0.5236 (pi/6).
            if (number > 1 || number < -1)
            {
                throw new ASinOutOfBoundsException();
            }

            // A decimal input is returned as decimal, but its value was computed in double
            // precision.
            if (Values[0].GetType().Equals(typeof(decimal)))
            {
                return Convert.ToDecimal(Math.Asin(number));
            }
            else
            {
                return Math.Asin(number);
            }
        }
    }
}
