/*
 * Returns how many arguments were passed, as a decimal when the first value is a decimal and as a
 * double otherwise. Validate accepts arguments that all convert to a numeric target picked from
 * the first argument, or a single array whose element type is numeric. GetReturnType declares
 * decimal only for an exact decimal or decimal[] first type. Linearize reuses Evaluate on the
 * parameter list, so its result is a constant count, not a combination of the parameters.
 */
using System;
using System.Collections.Generic;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the COUNT SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/CountFunction.cs $
	// $Modtime: 4/02/05 1:28a $
	// 
	public class CountFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public CountFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "COUNT"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "COUNT(number1, number2, ...)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns total count of input parameters passed"; }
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
            // The check uses exact type equality, so a type that only converts to decimal is
            // declared as double.
            if (Types[0].Equals(typeof(decimal)) || Types[0].Equals(typeof(decimal[])))
                return typeof(decimal);
            else
                return typeof(double);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="nCount"></param>
        /// <returns></returns>
        public override bool MultArgsSupported(int nCount)
        {
            return nCount > 0;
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

            // Make sure all arguments are convertable to the first one.
            if (TypeConverter.CanConvert(Types[0], typeof(decimal)))
            {
                // Every later argument must convert to decimal. The first failure stops the scan
                // and its index is reported.
                for (int ii = 1; ii <= Types.GetUpperBound(0); ii++)
                {
                    if (!TypeConverter.CanConvert(Types[ii], typeof(decimal)))
                    {
                        bRtn = false;
                        InvalidArgument = ii;
                        break;
                    }
                }
            }
            else if (TypeConverter.CanConvert(Types[0], typeof(double)))
            {
                // This loop is reached only when the first argument does not convert to decimal.
                // Every later argument is then held to double instead.
                for (int ii = 1; ii <= Types.GetUpperBound(0); ii++)
                {
                    if (!TypeConverter.CanConvert(Types[ii], typeof(double)))
                    {
                        bRtn = false;
                        InvalidArgument = ii;
                        break;
                    }
                }
            }
            else if (Types.GetUpperBound(0) == 0 && Types[0].IsArray)
            {
                // A lone array argument passes if its element type converts to either decimal or
                // double. Unlike the scalar branches, no other argument is checked here.
                if (!TypeConverter.CanConvert(Types[0].GetElementType(), typeof(decimal)) &&
                    !TypeConverter.CanConvert(Types[0].GetElementType(), typeof(double)))
                {
                    bRtn = false;
                    InvalidArgument = 0;
                    return bRtn;
                }
            }
            else
            {
                // Any other first argument fails at index 0.
                bRtn = false;
                InvalidArgument = 0;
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
            // The count comes in the declared type: decimal when the first value is decimal.
            if (Values.Length > 0 && Values[0].GetType().Equals(typeof(decimal)))
                return (decimal)Values.Length;
            return (double)Values.Length;
        }

        // Overridden
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        public override bool IsNullable(object[] Values)
        {
            // The result of this function is reported as not nullable, whatever the values are.
            return false;
        }

        // Overridden
        /// <summary>
        /// 
        /// </summary>
        public override bool UnfoldArray
        {
            get { return true;}
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aParams"></param>
        /// <returns></returns>
        public override PolynomLinear Linearize(List<PolynomLinear> aParams)
        {
            // mock an instantiation
            object[] args = new object[aParams.Count];
            // The PolynomLinear parameters are copied into an object array only so that Evaluate
            // can count them.
            for (int ia = 0; ia < aParams.Count; ia++)
            {
                args[ia] = aParams[ia];
            }
            
            // The elements are PolynomLinear objects and not decimals, so Evaluate takes its
            // double path. For example, three parameters yield new PolynomLinear(3.0).
            return new PolynomLinear(this.Evaluate(args));
        }
    }
}
