/*
 * Computes the arithmetic mean of its arguments, using decimal arithmetic when the first value is
 * a decimal and double arithmetic otherwise. Validate checks every argument against a numeric
 * target chosen from the first one, or accepts a single array argument whose element type is
 * numeric. GetReturnType declares decimal only when the first type, or the array's element type,
 * is exactly decimal. Evaluate keeps a running mean instead of a separate sum and count. Linearize
 * builds the same mean symbolically, as the sum of the parameter polynomials divided by their
 * count.
 */
using System;
using System.Collections.Generic;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the AVERAGE(Average, or arithmetic mean) SQL-like function. 
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/AverageFunction.cs $
	// $Modtime: 4/02/05 1:28a $
	// 
	public class AverageFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public AverageFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "AVERAGE"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "AVERAGE(number1, number2, ...)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns the average (arithmetic mean) of its arguments."; }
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
            // A single array argument is judged by its element type. Anything other than exactly
            // decimal, including types that merely convert to decimal, is declared as double.
            if (Types.GetUpperBound(0) == 0 && Types[0].IsArray)
            {
                if (Types[0].GetElementType().Equals(typeof(decimal)) == true)
                    return typeof(decimal);
                else
                    return typeof(double);
            }
            else
            {
                if (Types[0].Equals(typeof(decimal)) == true)
                    return typeof(decimal);
                else
                    return typeof(double);
            }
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
            // On success InvalidArgument stays -1. On failure it holds the index of the argument
            // that was rejected.
            InvalidArgument = -1;

            bool bRtn = true;

            // Make sure all arguments are convertable to the first one.
            if (TypeConverter.CanConvert(Types[0], typeof(decimal)))
            {
                // The loop starts at 1 because the first argument has already chosen the target
                // type. It stops at the first failure, so the lowest bad index is the one
                // reported.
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
                // This branch runs only when the first argument converts to neither decimal nor
                // double, and there is exactly one argument that is an array. Its element type
                // must convert to double or be exactly decimal.
                if (!TypeConverter.CanConvert(Types[0].GetElementType(), typeof(double)) &&
                    !Types[0].GetElementType().Equals(typeof(decimal)))
                {
                    bRtn = false;
                    InvalidArgument = 0;
                    return bRtn;
                }
            }
            else
            {
                // Any other first argument is rejected, and the error is reported at index 0.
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
            int ii;

            // The arithmetic is chosen by the runtime type of the first value only. For example,
            // an int first value followed by decimals takes the double path.
            Type valueType = Values.GetValue(0).GetType();
            if (valueType.Equals(typeof(decimal)))
            {
                decimal dRtn = new decimal(0);
                for (ii = 0; ii <= Values.GetUpperBound(0); ii++)
                {
                    // Running mean: after ii values the mean is scaled back to a sum, the next
                    // value is added, and the result is divided by ii+1. For 2, 4, 9 this gives
                    // 2/1=2, then (2*1+4)/2=3, then (3*2+9)/3=5.
                    dRtn = ((dRtn * ii) + Convert.ToDecimal(Values.GetValue(ii))) / (ii + 1);
                }

                return dRtn;
            }
            else
            {
                double dRtn = 0;
                for (ii = 0; ii <= Values.GetUpperBound(0); ii++)
                {
                    dRtn = ((dRtn * ii) + Convert.ToDouble(Values.GetValue(ii))) / (ii + 1);
                }

                return dRtn;
            }
        }

        // Overridden.
        /// <summary>
        /// 
        /// </summary>
        public override bool UnfoldArray
        {
            get { return true; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aParams"></param>
        /// <returns></returns>
        public override PolynomLinear Linearize(List<PolynomLinear> aParams)
        {
            // For three parameters p1, p2 and p3 the result is (p1+p2+p3) divided by a
            // PolynomLinear built from the count 3.
            return PolynomLinear.Divide(
                PolynomLinear.Sum(aParams),
                new PolynomLinear(aParams.Count));
        }
    }
}
