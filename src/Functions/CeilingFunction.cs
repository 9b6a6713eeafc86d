/*
 * Implements CEIL for one argument. Validate accepts anything convertible to decimal or double,
 * and GetReturnType mirrors decimal or double. Evaluate rounds up with the Math.Ceiling overload
 * that matches the runtime type.
 */
using System;

namespace WELLATRO.Express.Pro.Functions
{
    using Constants;

    public class CeilingFunction : Function
    {
        public CeilingFunction() { }

        public override string Name
        {
            get
            {
                return "CEIL";
            }
        }

        public override string Syntax
        {
            get
            {
                return "CEIL(number)";
            }
        }

        public override string Description
        {
            get
            {
                return "Returns the smallest integer greater than or equal to the specified number.";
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
            if (Values[0].GetType().Equals(typeof(decimal)))
            {
                // Decimal stays in decimal through Math.Ceiling(decimal), so no precision is lost
                // to double; for example, 2.1m gives 3m and -2.1m gives -2m.
                return Math.Ceiling(Convert.ToDecimal(Values[0]));
            }
            // Every other type is converted to double, so int 5 comes back as 5.0 double, matching
            // GetReturnType.
            return Math.Ceiling(Convert.ToDouble(Values[0]));
        }
    }
}
