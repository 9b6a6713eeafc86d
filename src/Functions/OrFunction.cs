using System;
using WELLATRO.Express.Pro.Operators;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the OR SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/OrFunction.cs $
	// $Modtime: 4/02/05 1:27a $
	// 
	public class OrFunction : AndFunction
	{
        /// <summary>
        /// 
        /// </summary>
        public OrFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "OR"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "OR(boolean, boolean, ...)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns true if any argument is true; returns false if all arguments are false."; }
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
        /// <param name="Values"></param>
        /// <returns></returns>
        // Overridden
        public override object Evaluate(object[] Values)
        {
            int ii;

            // use our Or operator to carry out the actual comparisons
            object oValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[0]);
            for (ii = 1; ii <= Values.GetUpperBound(0); ii++)
            {
                object[] oValueHolder = new object[2];
                oValueHolder[0] = oValue;
                oValueHolder[1] = Values[ii];

                oValue = OrOperator.staticEvaluate(oValueHolder);
                if (Convert.IsDBNull(oValue) == false)
                {
                    if (Convert.ToBoolean(oValue) == true)
                        return true;
                }
            }

            return oValue;
        }
	}
}
