/*
 * Returns the largest of its arguments, comparing them as decimal, double or DateTime values.
 * Validate and GetReturnType pick the kind from the first argument's type, or from the element
 * type of a single array argument, testing decimal first, then double, then DateTime. Evaluate
 * picks the kind at run time from the first value that is not DBNull. It skips DBNull values,
 * returns NaN as soon as one appears on the double path, and returns DBNull.Value when no value
 * remains.
 */
using System;

using WELLATRO.Express.Pro.Operators;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the MAX SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/MaxFunction.cs $
	// $Modtime: 4/02/05 1:28a $
	// 
	public class MaxFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public MaxFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "MAX"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "MAX(number1, number2, ...)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns the largest value among its arguments."; }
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
            return nCount > 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Types"></param>
        /// <returns></returns>
        public override System.Type GetReturnType(Type[] Types)
        {
            // For a single array argument the element type decides the result. An exactly decimal
            // element type gives decimal, one that converts to double gives double, and anything
            // else falls through to DateTime.
            if (Types.GetUpperBound(0) == 0 && Types[0].IsArray)
            {
                if (Types[0].GetElementType().Equals(typeof(decimal)) == true)
                    return typeof(decimal);
                else if (TypeConverter.CanConvert(Types[0].GetElementType(), typeof(double)) == true)
                    return typeof(double);
                else
                    return typeof(DateTime);
            }
            else if (Types[0].Equals(typeof(decimal)) == true)
            {
                    return typeof(decimal);
            }
            else if (TypeConverter.CanConvert(Types[0], typeof(double)) == true)
            {
                return typeof(double);
            }
            else
                return typeof(DateTime);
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
            if (Types[0].Equals(typeof(decimal)))
            {
                // Exact decimal is tested before double convertibility, so a decimal first
                // argument keeps decimal comparison. Every later argument must then convert to
                // decimal, and the first failure is reported.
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
                // Here the first argument converts to double, and every later argument must
                // convert to double as well.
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
            else if (Types[0].Equals(typeof(DateTime)))
            {
                // DateTime arguments are matched by exact type equality, not by convertibility.
                // One non-DateTime argument fails at its index.
                for (int ii = 1; ii <= Types.GetUpperBound(0); ii++)
                {
                    if (!Types[ii].Equals(typeof(DateTime)))
                    {
                        bRtn = false;
                        InvalidArgument = ii;
                        break;
                    }
                }
            }
            else if (Types.GetUpperBound(0) == 0 && Types[0].IsArray)
            {
                // This branch is reached only when there is one argument, it is an array, and it
                // failed every scalar test. Its element type must convert to double, or be exactly
                // decimal or DateTime.
                if (!TypeConverter.CanConvert(Types[0].GetElementType(), typeof(double)) &&
                    !Types[0].GetElementType().Equals(typeof(decimal)) && !Types[0].GetElementType().Equals(typeof(DateTime)))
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
        /// <param name="aValues"></param>
        /// <returns></returns>
        // Overridden
        public override object Evaluate(object[] aValues)
        {
            int ii;
            bool bIsFirst;
            object oValue;
            // The comparison kind comes from one value and every other value is converted to it.
            // For example, a double 2.5 followed by a decimal 3 is compared as doubles.
            Type valueType = aValues[0].GetType();

            // If the first argument is DBNull, 
            //  Find the first non-DBNull argument and use it's type.
            if (valueType.Equals(typeof(DBNull)))
            {
                // For example, with {DBNull, 4m, 9m} the type becomes decimal from index 1. If
                // every value is DBNull the type stays DBNull, and each later branch skips every
                // value and returns DBNull.Value.
                for (ii = 1; ii <= aValues.GetUpperBound(0); ii++)
                {
                    if (Convert.IsDBNull(aValues[ii]) == false)
                    {
                        valueType = aValues[ii].GetType();
                        break;
                    }
                }
            }
            
            if (valueType.Equals(typeof(decimal)))
            {
                // The MinValue seed is never returned, because the first non-DBNull value replaces
                // it and DBNull.Value is returned when there is none.
                decimal dRtn = decimal.MinValue;
                bIsFirst = true;

                for (ii = 0; ii <= aValues.GetUpperBound(0); ii++)
                {
                    oValue = aValues[ii];
                    if (Convert.IsDBNull(oValue) == false)
                    {
                        // For {DBNull, 4, 9, 2} the DBNull is skipped, 4 is taken as the first
                        // value, 9 replaces it, and 2 does not, so the result is 9.
                        if (bIsFirst == true)
                        {
                            dRtn = Convert.ToDecimal(oValue);
                            bIsFirst = false;
                        }
                        else if (Convert.ToDecimal(oValue) > dRtn)
                        {
                            dRtn = Convert.ToDecimal(oValue);
                        }
                    }
                }

                // bIsFirst still being true means every value was DBNull.
                if (bIsFirst == false)
                    return dRtn;
                else
                    return DBNull.Value;
            }
            else if (TypeConverter.CanConvert(valueType, typeof(double)))
            {
                double dRtn = double.MinValue;
                bIsFirst = true;

                for (ii = 0; ii <= aValues.GetUpperBound(0); ii++)
                {
                    oValue = aValues[ii];
                    if (Convert.IsDBNull(oValue) == false)
                    {
                        // A NaN value ends the scan at once and the result is NaN, even if larger
                        // values come later.
                        if (Double.IsNaN(Convert.ToDouble(oValue)))
                            return Double.NaN;

                        if (bIsFirst == true)
                        {
                            dRtn = Convert.ToDouble(oValue);
                            bIsFirst = false;
                        }
                        else if (Convert.ToDouble(oValue) > dRtn)
                        {
                            dRtn = Convert.ToDouble(oValue);
                        }
                    }
                }

                if (bIsFirst == false)
                    return dRtn;
                else
                    return DBNull.Value;
            }
            else
            {
                // This path also handles a DBNull type when every value is DBNull.
                // DateTime.Compare greater than zero means the later value is more recent, and
                // ties keep the earlier one.
                DateTime dtValue = DateTime.MinValue;
                bIsFirst = true;

                for (ii = 0; ii <= aValues.GetUpperBound(0); ii++)
                {
                    oValue = aValues[ii];
                    if (Convert.IsDBNull(oValue) == false)
                    {
                        if (bIsFirst == true)
                        {
                            dtValue = Convert.ToDateTime(oValue);
                            bIsFirst = false;
                        }
                        else if (DateTime.Compare(Convert.ToDateTime(oValue), dtValue) > 0)
                        {
                            dtValue = Convert.ToDateTime(oValue);
                        }
                    }
                }

                if (bIsFirst == false)
                    return dtValue;
                else
                    return DBNull.Value;
            }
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
        
        // Overridden.
        /// <summary>
        /// 
        /// </summary>
        public override bool UnfoldArray
        {
            get { return true; }
        }
	}
}
