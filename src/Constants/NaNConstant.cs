/*
 * Exposes Double.NaN as a named expression constant, reporting its name, syntax, description and
 * math group through the Constant overrides.
 */
using System;

namespace WELLATRO.Express.Pro.Constants
{
	internal class NaNConstant : Constant
	{
        public override string Name
        {
            get { return "NaN"; }
        }

        public override object Value
        {
            get
            {
                // The value is boxed as a double, so downstream type checks see double, not
                // decimal.
                return Double.NaN;
            }
        }

        public override string Syntax
        {
            get { return "NaN"; }
        }

        public override string Description
        {
            get { return "Represents Double.NaN"; }
        }

        public override GroupType Group
        {
            get {
                return GroupType.MathAndStat;
            }
        }
    }
}
