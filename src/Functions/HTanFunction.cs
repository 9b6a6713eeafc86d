/*
 * Computes the hyperbolic tangent of one numeric argument. Validate accepts a first argument that
 * converts to decimal or double, and Evaluate always computes in double. When the runtime value is
 * a decimal, the result is converted back to decimal, matching GetReturnType's rule for a decimal
 * argument.
 */
using System;
using WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the TANH SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/HTanFunction.cs $
	// $Modtime: 4/02/05 1:28a $
	// 
	public class HTanFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public HTanFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "TANH"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "TANH(angle)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns the hyperbolic tangent of an angle"; }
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
        /// <param name="Types"></param>
        /// <returns></returns>
        public override System.Type GetReturnType(Type[] Types)
        {
            // Only an exact decimal argument is declared as decimal. Every other numeric type is
            // declared as double.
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

            // Make sure the argument is numeric.
            if (!TypeConverter.CanConvert(Types[0], typeof(decimal)) &&
                !TypeConverter.CanConvert(Types[0], typeof(double)))
            {
                // The argument fails only if it converts to neither decimal nor double, and the
                // failure is reported at index 0.
                InvalidArgument = 0;
                bRtn = false;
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
            // Decimal input is converted to double before Math.Tanh, so a decimal result carries
            // only double precision.
            double dValue = Convert.ToDouble(Values[0]);

            if (Math.Cosh(dValue).Equals(0.0D))
                throw new InfiniteHTanException();

            // The return type follows the runtime type of the argument, so a decimal argument
            // yields a decimal and every other type yields a double.
            if (Values[0].GetType().Equals(typeof(decimal)))
                return Convert.ToDecimal(Math.Tanh(dValue));
            else
                return Math.Tanh(dValue);
        }
    }
}
