using System;
using System.Collections.Generic;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the MONTH SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Archive: MathExpress/Functions/MonthFunction.cs $
	// $Modtime: 4/02/05 1:28a $
	// 
	public class MonthFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public MonthFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "MONTH"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "MONTH(date)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get { return "Returns a number between 1 and 12, inclusive, representing the " +
                    "month of the year, corresponding to the specified date.";
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override Constants.GroupType Group
        {
            get { return Constants.GroupType.DateAndTime; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected override bool InputTypeSupported(Type Type, int Index)
        {
            if (Index == 0 && Type.Equals(typeof(DateTime)) == true)
                return true;

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        // Overridden
        public override object Evaluate(object[] Values)
        {
            return Convert.ToDateTime(Values[0]).Month;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aValueStack"></param>
        /// <returns></returns>
        // Overridden
        public override PolynomLinear Linearize(List<PolynomLinear> aValueStack)
        {
            return null;
        }
    }
}
