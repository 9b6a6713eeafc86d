using System;
using WELLATRO.Express.Pro.Operators;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the AND SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/AndFunction.cs $
	// $Modtime: 4/02/05 1:27a $
	// 
	public class AndFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public AndFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "AND"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "AND(boolean, boolean, ...)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns true if all its arguments are true; returns false if any argument is false"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override Constants.GroupType Group
        {
            get { return Constants.GroupType.Logical; } 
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
        // Overridden (to always return bool)
        public override System.Type GetReturnType(Type[] Types)
        {
            return typeof(bool);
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
            
            // Make sure all arguments are bool values
            if (TypeConverter.CanConvert(Types[0], typeof(bool)))
            {
                for (int ii = 1; ii <= Types.GetUpperBound(0); ii++)
                {
                    if (!TypeConverter.CanConvert(Types[ii], typeof(bool)))
                    {
                        bRtn = false;
                        InvalidArgument = ii;
                        break;
                    }
                }
            }
            else if (Types.GetUpperBound(0) == 0 && Types[0].IsArray)
            {
                if (!TypeConverter.CanConvert(Types[0].GetElementType(), typeof(bool)))
                {
                    bRtn = false;
                    InvalidArgument = 0;
                }
            }
            else
            {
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

            // use our And operator to carry out the actual comparisons
            object oValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[0]);
            for (ii = 1; ii <= Values.GetUpperBound(0); ii++)
            {
                object[] oaValueHolder = new object[2];
                oaValueHolder[0] = oValue;
                oaValueHolder[1] = Values[ii];

                oValue = AndOperator.staticEvaluate(oaValueHolder);
                if (Convert.IsDBNull(oValue) == false)
                {
                    if (Convert.ToBoolean(oValue) == false)
                        return false;
                }
            }

            return oValue;
        }

        // Overridden
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        public override bool IsNullable(object[] Values)
        {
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

        // Overridden.
        /// <summary>
        /// 
        /// </summary>
        public override bool IsShortCircuitSupported { get { return true; } }
	}
}
