/*
 * A checked expression as a tree: each node holds one item, the trees of its operands or
 * arguments, and the type the node returns. Evaluate walks it with the variables' values laid out
 * by VariableValue.Index; an indexed variable's single child is its index. Linearize gives the
 * node's linear form from its children's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Exceptions = WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro
{
    /// <summary>
    /// Represents a parsed expression.
    /// </summary>
    public class ExpressionTree
    {
        /// <summary>
        /// When true, POWER and ^ take an odd root of a negative base, such as (-8)^(1/3) = -2.
        /// </summary>
        public static bool NegativeOddRoot = false;

        private ItemInfo m_oItem;
        private ExpressionTree[] m_aChildren;
        private Type m_oReturnType;
        private int m_nPosition;

        internal ExpressionTree(ItemInfo oItem, ExpressionTree[] aChildren,
            Type oReturnType, int nPosition)
        {
            m_oItem = oItem;
            m_aChildren = aChildren;
            m_oReturnType = oReturnType;
            m_nPosition = nPosition;
        }

        /// <summary>
        /// The checked type of the node's value; null under an unknown name.
        /// </summary>
        internal Type ReturnType
        {
            get { return m_oReturnType; }
        }

        /// <summary>
        /// Where the node's text starts in the expression.
        /// </summary>
        internal int Position
        {
            get { return m_nPosition; }
        }

        /// <summary>
        /// Calculates the node with the given variable values.
        /// </summary>
        internal object Evaluate(object[] Values, bool IsCaseSensitive)
        {
            switch (m_oItem.type)
            {
                case ItemType.Literal:
                    return m_oItem.itemValue;

                case ItemType.Constant:
                    return m_oItem.GetConstant().Value;

                case ItemType.Variable:
                    VariableValue oVariable = (VariableValue)m_oItem.itemValue;
                    if (oVariable.Indexing == VariableIndexing.None)
                        return Values[oVariable.Index];

                    object oValue;
                    int nIndex = Convert.ToInt32(m_aChildren[0].Evaluate(Values, IsCaseSensitive));
                    if (!((IDictionary<int, object>)Values[oVariable.Index]).TryGetValue(nIndex, out oValue))
                        throw new Exceptions.ArgumentOutOfRangeException();
                    return oValue;
            }

            Function oFunction = m_oItem.itemValue as Function;
            Operator oOperator = m_oItem.itemValue as Operator;
            bool bShortCircuit = (oFunction != null) ? oFunction.IsShortCircuitSupported : oOperator.IsShortCircuitSupported;
            bool bUnfold = (oFunction != null) && oFunction.UnfoldArray;

            ArrayList aArgs = new ArrayList();
            foreach (ExpressionTree oChild in m_aChildren)
            {
                if (bShortCircuit)
                {
                    aArgs.Add(new ExpressionEvaluateCommand(oChild, Values, IsCaseSensitive));
                    continue;
                }

                object oArg = oChild.Evaluate(Values, IsCaseSensitive);
                if (bUnfold && oArg is Array)
                    aArgs.AddRange((Array)oArg);
                else
                    aArgs.Add(oArg);
            }
            object[] aValues = aArgs.ToArray();

            if (oFunction != null)
            {
                if (oFunction.IsNullable(aValues))
                    return DBNull.Value;
                return oFunction.Evaluate(aValues, IsCaseSensitive);
            }

            if (oOperator.IsNullable(aValues))
                return DBNull.Value;
            return oOperator.Evaluate(aValues);
        }

        /// <summary>
        /// Gives the node's linear form, or null when it has none: under an indexed variable, a
        /// non-linear operand, or an operator other than + - * / ^ and the unary minus.
        /// </summary>
        internal PolynomLinear Linearize()
        {
            switch (m_oItem.type)
            {
                case ItemType.Literal:
                case ItemType.Constant:
                    return new PolynomLinear(m_oItem, null);

                case ItemType.Variable:
                    VariableValue oVariable = (VariableValue)m_oItem.itemValue;
                    if (oVariable.Indexing == VariableIndexing.Indexed)
                        return null;
                    return new PolynomLinear(m_oItem, oVariable.Name);
            }

            List<PolynomLinear> aParams = new List<PolynomLinear>();
            foreach (ExpressionTree oChild in m_aChildren)
            {
                PolynomLinear oParam = oChild.Linearize();
                if (oParam == null)
                    return null;
                aParams.Add(oParam);
            }

            if (m_oItem.type == ItemType.Function)
                return ((Function)m_oItem.itemValue).Linearize(aParams);

            switch (((Operator)m_oItem.itemValue).GetOperatorType())
            {
                case OperatorType.plusOperator:
                    return PolynomLinear.Sum(aParams[0], aParams[1]);
                case OperatorType.minusOperator:
                    return PolynomLinear.Minus(aParams[0], aParams[1]);
                case OperatorType.multiplyOperator:
                    return PolynomLinear.Multiply(aParams[0], aParams[1]);
                case OperatorType.divideOperator:
                    return PolynomLinear.Divide(aParams[0], aParams[1]);
                case OperatorType.powerOperator:
                    return PolynomLinear.Power(aParams[0], aParams[1]);
                case OperatorType.minusModifier:
                    aParams[0].MinusModifierPolynom();
                    return aParams[0];
                default:
                    return null;
            }
        }
    }
}
