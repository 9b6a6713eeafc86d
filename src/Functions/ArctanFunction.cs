/*
 * Implements ATAN for one argument. Validate accepts anything convertible to decimal or double,
 * and GetReturnType mirrors decimal or double from that argument. Evaluate computes Math.Atan in
 * double and converts the result back to decimal when the input was decimal.
 */
using System;

namespace WELLATRO.Express.Pro.Functions
{
    using Constants;

    public class ArcTanFunction : Function
    {
        public ArcTanFunction() { }

        public override string Name
        {
            get
            {
                return "ATAN";
            }
        }

        public override string Syntax
        {
            get
            {
                return "ATAN(number)";
            }
        }

        public override string Description
        {
            get
            {
                return "Returns the arctangent of a number in radians.";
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
            // No domain check is needed, because every finite double is accepted and the result
            // lies in (-pi/2, pi/2); for example, 1 gives about 0.7854 (pi/4).
            double number = Convert.ToDouble(Values[0]);
            // The branch decides only the boxed result type; the arithmetic is always done in
            // double.
            if (Values[0].GetType().Equals(typeof(decimal)))
            {
                return Convert.ToDecimal(Math.Atan(number));
            }
            else
            {
                return Math.Atan(number);
            }
        }
    }
}
