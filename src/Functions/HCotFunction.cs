/*
 * Implements COTH as 1 / Math.Tanh for one argument. Validate accepts anything convertible to
 * decimal or double, and GetReturnType mirrors decimal or double. Evaluate throws when the
 * hyperbolic tangent is exactly zero, otherwise computes in double and converts the result back to
 * decimal when the input was decimal.
 */
using System;

namespace WELLATRO.Express.Pro.Functions
{
    using Constants;
    using Exceptions;

    public class HCotFunction : Function
    {
        public HCotFunction() { }

        public override string Name
        {
            get
            {
                return "COTH";
            }
        }

        public override string Syntax
        {
            get
            {
                return "COTH(angle)";
            }
        }

        public override string Description
        {
            get
            {
                return "Returns the hyperbolic cotangent of an angle.";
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
            // The hyperbolic tangent is computed here only for the zero test.
            double tanh = Math.Tanh(number);
            // The hyperbolic tangent is zero only at input 0, which throws InfiniteHCotException
            // instead of dividing by zero.
            if (tanh.Equals(0))
            {
                throw new InfiniteHCotException();
            }
            if (Values[0].GetType().Equals(typeof(decimal)))
            {
                // The result is always greater than 1 in magnitude and approaches ±1 for large
                // inputs; for example, 1 gives about 1.3130.
                return Convert.ToDecimal(1 / Math.Tanh(number));
            }
            else
            {
                return 1 / Math.Tanh(number);
            }
        }
    }
}
