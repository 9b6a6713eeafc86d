/*
 * Binds an expression tree to an array of variable values and a case-sensitivity flag, so the
 * evaluation can run later. Each Execute call evaluates the tree again with the stored values.
 */
using System;

namespace WELLATRO.Express.Pro
{
    /// <summary>
    /// Represents a command object that can evaluate an expression 
    /// that was bound to some typed variables.
    /// </summary>
    public class ExpressionEvaluateCommand
    {
        private ExpressionTree m_oTree;
        private Object[] m_Values;
        private bool m_bIsCaseSensitive;

        internal ExpressionEvaluateCommand(ExpressionTree oExpTree, 
            Object[] Values, bool IsCaseSensitive)
        {
            m_oTree = oExpTree;
            m_Values = Values;
            m_bIsCaseSensitive = IsCaseSensitive;
        }

        /// <summary>
        /// Calculates expression with given values of variables.
        /// </summary>
        /// <returns>Value of expression.</returns>
        public Object Execute()
        {
            // The values array is held by reference, so element changes made after construction
            // show up in later calls.
            return m_oTree.Evaluate(m_Values, m_bIsCaseSensitive);
        }

        /// <summary>
        /// Executes the command if the parameter is a Execution command.
        /// Otherwise returns parameter without any transformation.
        /// </summary>
        /// <param name="oParam">A parameter, which can be command.</param>
        /// <returns>Executed command or constant.</returns>
        public static Object ExecuteIfNeeeded(Object oParam)
        {
            // A parameter that is not a command, including null, is returned unchanged; a command
            // is run and its result returned.
            if (oParam is ExpressionEvaluateCommand)
            {
                return ((ExpressionEvaluateCommand)oParam).Execute();
            }
            return oParam;
        }

    }
}
