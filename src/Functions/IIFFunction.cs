using System;
using WELLATRO.Express.Pro;

namespace WELLATRO.Express.Pro.Functions
{
	/// <summary>
	/// Implements the IIF SQL-like function.
	/// </summary>
	/// 
	// Revision History
	// $Header:  $
	//
	// $Modtime: 4/02/05 1:27a $
	// 
	public class IIFFunction : Function
	{
        /// <summary>
        /// 
        /// </summary>
        public IIFFunction() { }

        /// <summary>
        /// 
        /// </summary>
        public override string Name
        {
            get { return "IIF"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Syntax
        {
            get { return "IIF(boolean_condition, expression1, expression2)"; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get
            {
                return "If condition evaluates to TRUE, expression1 is returned. If " +
                    "condition evaluates to FALSE, expression2 is returned.\nThis function accepts " +
                    "any type for its second and third parameters as long as they are both of the " +
                    "same type.";
            }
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
            return nCount == 3;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Types"></param>
        /// <returns></returns>
        public override System.Type GetReturnType(Type[] Types)
        {
            return Types[1];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        // we support any type for index 1 and 2, only bool for 0
        protected override bool InputTypeSupported(Type Type, int Index)
        {
            bool bRtn = false;

            switch (Index)
            {
                case 0: bRtn = Type.Equals(typeof(bool)); break;
                case 1: bRtn = true; break;
                case 2: bRtn = true; break;
            }

            return bRtn;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Types"></param>
        /// <param name="InvalidArgument"></param>
        /// <returns></returns>
        // Overridden
        public override bool Validate(Type[] Types, out int InvalidArgument)
        {
            if (base.Validate(Types, out InvalidArgument))
            {
                if (TypeConverter.CanConvert(Types[1], Types[2]) ||
                    TypeConverter.CanConvert(Types[2], Types[1]))
                    return true;
                else
                {
                    InvalidArgument = 2;
                    return false;
                }
            }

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
            bool bValue = Convert.ToBoolean(ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[0]));
            if (bValue == false)
                return ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[2]);
            else
                return ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[1]);
        }

        // Overridden
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        public override bool IsNullable(object[] Values)
        {
            object oValue = ExpressionEvaluateCommand.ExecuteIfNeeeded(Values[0]);
            if (Convert.IsDBNull(oValue) == true)
                return true;
            else
                return false;
        }

        // Overridden.
        /// <summary>
        /// 
        /// </summary>
        /// <remarks>
        /// Function can be short-circuited as it 'knows' which expression is
        ///  evaluated first. I.E., the second evaluated expression is never
        ///  evaluated.
        /// </remarks>
        public override bool IsShortCircuitSupported { get { return true; } }
    }
}
