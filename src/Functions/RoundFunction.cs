using System;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the ROUND SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/RoundFunction.cs $
	// $Modtime: 4/02/05 1:28a $
	public class RoundFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public RoundFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "ROUND"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "ROUND(number, [decimals])"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns a number with the specified precision nearest the specified value."; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override Constants.GroupType Group
        {
            get { return Constants.GroupType.MathAndStat; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="nCount"></param>
        /// <returns></returns>
        public override bool MultArgsSupported(int nCount)
        {
            return (nCount == 1) || (nCount == 2);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Types"></param>
        /// <returns></returns>
        public override System.Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(decimal)) == true)
                return typeof(decimal);
            else
                return typeof(double);
        }

        // Overridden
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Types"></param>
        /// <param name="InvalidArgument"></param>
        /// <returns></returns>
        public override bool Validate(Type[] Types, out int InvalidArgument)
        {
            InvalidArgument = -1;

            bool bRtn = true;

            // Make sure all arguments are numeric.
            if (!TypeConverter.CanConvert(Types[0], typeof(decimal)) &&
                !TypeConverter.CanConvert(Types[0], typeof(double)))
            {
                InvalidArgument = 0;
                bRtn = false;
            }

            if (Types.Length > 1)
            {
                if (!TypeConverter.CanConvert(Types[1], typeof(decimal)) &&
                    !TypeConverter.CanConvert(Types[1], typeof(double)))
                {
                    InvalidArgument = 1;
                    bRtn = false;
                }
            }

            return bRtn;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        // Overridden
        public override object Evaluate(object[] Values)
        {
            object oRtn;

            if (Values.Length > 1)
            {
                // As in SQL, negative decimals round to tens, hundreds, ...; more decimals than
                // Math.Round takes (28 for decimal, 15 for double) leave the value as it is.
                int nDecimals = Convert.ToInt32(Values[1]);
                double dScale = Math.Pow(10, Math.Max(-nDecimals, 0));

                if (Values.GetValue(0).GetType().Equals(typeof(decimal)))
                    oRtn = Math.Round(Convert.ToDecimal(Values[0]) / (decimal)dScale, Math.Min(Math.Max(nDecimals, 0), 28)) * (decimal)dScale;
                else if (nDecimals > 15)
                    oRtn = Convert.ToDouble(Values[0]);
                else
                    oRtn = Math.Round(Convert.ToDouble(Values[0]) / dScale, Math.Max(nDecimals, 0)) * dScale;
            }
            else
            {
                if (Values.GetValue(0).GetType().Equals(typeof(decimal)))
                    oRtn = Math.Round(Convert.ToDecimal(Values[0]));
                else
                    oRtn = Math.Round(Convert.ToDouble(Values[0]));
            }

            return oRtn;
        }
	}
}
