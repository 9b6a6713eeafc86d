/*
 * Parses a text expression once into a checked ExpressionTree, keeps it, and evaluates it with the
 * values of the variables that Parse handed back. The scanner reads one token ahead. Each bracket,
 * call argument and index is read as one level into an ItemStack: its expr collects the operands
 * and the binary operators between them, and is then reduced by binding strength. Every operator
 * and function node is checked as it is built, and any failure is a ParserException at the
 * position of the text at fault. Unknown names are collected over the whole text before Parse
 * gives up.
 */
using System;
using System.Collections;
using System.Globalization;
using WELLATRO.Express.Pro.Constants;
using WELLATRO.Express.Pro.Exceptions;
using WELLATRO.Express.Pro.Functions;
using WELLATRO.Express.Pro.Operators;

namespace WELLATRO.Express.Pro
{
    /// <summary>
    /// Parses an expression and evaluates it with typed variables.
    /// </summary>
    public class ExpressionParser
    {
        private FunctionsCollection m_oFunctions = new FunctionsCollection();
        private OperatorsCollection m_oOperators;
        private ConstantsCollection m_oConstants = new ConstantsCollection();
        private bool m_bIsCaseSensitive = false;
        private ArrayList m_aUnknownIdentifiers = new ArrayList();
        private ExpressionTree m_oTree;
        private int m_nVariables;

        // The running Parse: its text, variables and current token. The token kind is 'n' for a
        // number, 's' for a string, 'a' for a name, 'o' for an operator symbol, the character
        // itself for ( ) [ ] and the comma, and '\0' at the end of the text.
        private string m_sExpression;
        private VariableValue[] m_aVariables;
        private int m_nPos;
        private int m_nTokenPos;
        private char m_cKind;
        private string m_sToken;
        private object m_oTokenValue;

        public ExpressionParser()
        {
            Function[] aFunctions = {
                new AbsFunction(), new AndFunction(), new ArcCosFunction(), new ArcCotFunction(),
                new ArcCscFunction(), new ArcSecFunction(), new ArcSinFunction(), new ArcTanFunction(),
                new AverageFunction(), new CeilingFunction(), new CosFunction(), new CotFunction(),
                new CountFunction(), new DateAddFunction(), new DateDiffFunction(), new DateFunction(),
                new FormatFunction(), new HCosFunction(), new HCotFunction(), new HTanFunction(),
                new IIFFunction(), new InFunction(), new IsDBNullFunction(), new LeftFunction(),
                new MaxFunction(), new MidFunction(), new MinFunction(), new MonthFunction(),
                new OrFunction(), new RoundFunction(), new CscFunction(), new HCscFunction(),
                new ExpFunction(), new FloorFunction(), new IntFunction(), new LnFunction(),
                new LogFunction(), new Log10Function(), new NegFunction(), new PowerFunction(),
                new RootFunction(), new RandomFunction(), new SecFunction(), new HSecFunction(),
                new SinFunction(), new HSinFunction(), new SqrtFunction(), new SumFunction(),
                new TanFunction(), new ToNumberFunction() };
            foreach (Function oFunction in aFunctions)
                m_oFunctions.Add(oFunction);

            m_oOperators = new OperatorsCollection(new Operator[] {
                new OrOperator(), new OrBasicOperator(), new AndOperator(), new AndBasicOperator(),
                new NotOperator(), new NotBasicOperator(), new BitwiseAndOperator(),
                new BitwiseInclusiveOrOperator(), new BitwiseExclusiveOrOperator(),
                new BitwiseCompliment(), new IsEqualToOperator(), new PlusOperator(),
                new MinusOperator(), new MinusModifier(), new MultiplyOperator(),
                new DivideOperator(), new PowerOperator() });

            m_oConstants.Add(new NaNConstant());
        }

        #region Properties

        public FunctionsCollection Functions
        {
            get { return m_oFunctions; }
        }

        public OperatorsCollection Operators
        {
            get { return m_oOperators; }
        }

        public ConstantsCollection Constants
        {
            get { return m_oConstants; }
        }

        /// <summary>
        /// Whether names, and IN's comparisons, tell upper from lower case. False by default.
        /// </summary>
        public bool IsCaseSensitive
        {
            get { return m_bIsCaseSensitive; }
            set { m_bIsCaseSensitive = value; }
        }

        /// <summary>
        /// The unknown names of the last Parse, one UnknownIdentifier for each with all its positions.
        /// </summary>
        public ArrayList UnknownIdentifiers
        {
            get { return m_aUnknownIdentifiers; }
        }

        #endregion

        #region Parse, Evaluate and Linearize

        /// <summary>
        /// Parses and checks an expression, and keeps it for Evaluate.
        /// </summary>
        /// <returns>One value slot for each variable, in the order given.</returns>
        public VariableValue[] Parse(string Expression, params Variable[] Variables)
        {
            m_aUnknownIdentifiers.Clear();
            m_sExpression = Expression;
            m_nPos = 0;
            m_aVariables = new VariableValue[Variables.Length];
            for (int i = 0; i < Variables.Length; i++)
                m_aVariables[i] = new VariableValue(i, Variables[i]);

            NextToken();
            ExpressionTree oTree = ReadLevel(new ItemStack());
            if (m_cKind == ')')
                throw new ParserException("Unbalanced bracket", m_nTokenPos);
            if (m_cKind != '\0')
                throw new ParserException("Operator expected", m_nTokenPos);
            if (m_aUnknownIdentifiers.Count > 0)
            {
                UnknownIdentifier oFirst = (UnknownIdentifier)m_aUnknownIdentifiers[0];
                throw new ParserException("Unknown identifier " + oFirst.Name, (int)oFirst.Position[0]);
            }

            m_oTree = oTree;
            m_nVariables = Variables.Length;
            return m_aVariables;
        }

        /// <summary>
        /// Evaluates the last parsed expression with the given values.
        /// </summary>
        public object Evaluate(VariableValue[] Values)
        {
            object[] aValues = new object[m_nVariables];
            foreach (VariableValue oValue in Values)
            {
                if (oValue.Indexing == VariableIndexing.Indexed)
                    aValues[oValue.Index] = oValue.Values;
                else
                    aValues[oValue.Index] = oValue.Value;
            }
            return m_oTree.Evaluate(aValues, m_bIsCaseSensitive);
        }

        /// <summary>
        /// The linear form of the last parsed expression, or null when it is not linear.
        /// </summary>
        public PolynomLinear Linearize()
        {
            return m_oTree.Linearize();
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads operands and the binary operators between them into the frame, then reduces them
        /// to one tree: the tightest binding first, left to right, but ^ right to left.
        /// </summary>
        private ExpressionTree ReadLevel(ItemStack oFrame)
        {
            oFrame.expr.Clear();
            oFrame.expr.Add(ReadOperand());
            Operator oOperator;
            while ((m_cKind == 'o' || m_cKind == 'a') && (oOperator = FindOperator(m_sToken, 2)) != null)
            {
                oFrame.expr.Add(new ItemInfo(ItemType.Operator, oOperator));
                NextToken();
                oFrame.expr.Add(ReadOperand());
            }

            ArrayList aExpr = oFrame.expr;
            while (aExpr.Count > 1)
            {
                int nBest = 1;
                for (int i = 3; i < aExpr.Count; i += 2)
                {
                    int nBinding = Binding(aExpr[i]);
                    if (nBinding > Binding(aExpr[nBest]) || (nBinding == 8 && Binding(aExpr[nBest]) == 8))
                        nBest = i;
                }
                ExpressionTree oLeft = (ExpressionTree)aExpr[nBest - 1];
                aExpr[nBest - 1] = MakeNode((ItemInfo)aExpr[nBest],
                    new ExpressionTree[] { oLeft, (ExpressionTree)aExpr[nBest + 1] }, oLeft.Position);
                aExpr.RemoveRange(nBest, 2);
            }
            return (ExpressionTree)aExpr[0];
        }

        /// <summary>
        /// Binding strength of a binary operator, loosest first; 8 is ^, the only one that groups
        /// right to left.
        /// </summary>
        private static int Binding(object oItem)
        {
            switch (((Operator)((ItemInfo)oItem).itemValue).GetOperatorType())
            {
                case OperatorType.orOperator:
                case OperatorType.orBasicOperator:
                    return 0;
                case OperatorType.andOperator:
                case OperatorType.andBasicOperator:
                    return 1;
                case OperatorType.bitwiseInclusiveOrOperator:
                    return 2;
                case OperatorType.bitwiseExclusiveOrOperator:
                    return 3;
                case OperatorType.bitwiseAndOperator:
                    return 4;
                case OperatorType.isEqualToOperator:
                    return 5;
                case OperatorType.plusOperator:
                case OperatorType.minusOperator:
                    return 6;
                case OperatorType.multiplyOperator:
                case OperatorType.divideOperator:
                    return 7;
                default:
                    return 8;
            }
        }

        /// <summary>
        /// Reads what stands where an operand is expected: a literal, a bracket, a prefix
        /// operator with its operand, or a name.
        /// </summary>
        private ExpressionTree ReadOperand()
        {
            int nPos = m_nTokenPos;
            switch (m_cKind)
            {
                case 'n':
                case 's':
                    object oLiteral = m_oTokenValue;
                    NextToken();
                    return new ExpressionTree(new ItemInfo(ItemType.Literal, oLiteral),
                        new ExpressionTree[0], oLiteral.GetType(), nPos);

                case '(':
                    NextToken();
                    ExpressionTree oTree = ReadLevel(new ItemStack());
                    Expect(')', nPos);
                    return oTree;

                case 'a':
                    return ReadName();

                case 'o':
                    Operator oPrefix = FindOperator(m_sToken, 1);
                    if (oPrefix == null)
                        break;
                    NextToken();
                    return MakeNode(new ItemInfo(ItemType.Operator, oPrefix), new ExpressionTree[] { ReadOperand() }, nPos);
            }
            throw new ParserException((m_cKind == '\0') ? "Unexpected end of expression" : "Operand expected", nPos);
        }

        /// <summary>
        /// A name followed by a bracket calls a function; NOT is the operator unless a function
        /// of that name exists. Otherwise the name is a variable, then a constant, else unknown.
        /// </summary>
        private ExpressionTree ReadName()
        {
            string sName = m_sToken;
            int nPos = m_nTokenPos;
            NextToken();

            Operator oPrefix = FindOperator(sName, 1);
            if (m_cKind == '(' && (oPrefix == null || m_oFunctions.Find(sName, m_bIsCaseSensitive) != null))
                return ReadCall(sName, nPos);
            if (oPrefix != null)
                return MakeNode(new ItemInfo(ItemType.Operator, oPrefix), new ExpressionTree[] { ReadOperand() }, nPos);

            VariableValue oVariable = FindVariable(sName);
            if (oVariable != null)
                return ReadVariable(oVariable, nPos);

            Constant oConstant = (Constant)m_oConstants.Find(sName, m_bIsCaseSensitive);
            if (oConstant != null)
                return new ExpressionTree(new ItemInfo(ItemType.Constant, oConstant),
                    new ExpressionTree[0], oConstant.Type, nPos);

            AddUnknown(sName, nPos);
            return new ExpressionTree(null, new ExpressionTree[0], null, nPos);
        }

        /// <summary>
        /// Reads the bracketed arguments of a call, each as one level of the call's frame.
        /// </summary>
        private ExpressionTree ReadCall(string sName, int nPos)
        {
            int nOpen = m_nTokenPos;
            ItemStack oFrame = new ItemStack(0);
            ArrayList aArgs = new ArrayList();
            Function oFunction = (Function)m_oFunctions.Find(sName, m_bIsCaseSensitive);
            if (oFunction == null)
                AddUnknown(sName, nPos);

            NextToken();
            if (m_cKind != ')')
            {
                while (true)
                {
                    aArgs.Add(ReadLevel(oFrame));
                    oFrame.ParamIndex++;
                    if (m_cKind != ',')
                        break;
                    NextToken();
                }
            }
            Expect(')', nOpen);

            ExpressionTree[] aChildren = (ExpressionTree[])aArgs.ToArray(typeof(ExpressionTree));
            if (oFunction == null)
                return new ExpressionTree(null, aChildren, null, nPos);
            if (!oFunction.MultArgsSupported(oFrame.ParamIndex.Value))
                throw new ParserException("Wrong number of arguments for " + oFunction.Name, nPos);
            return MakeNode(new ItemInfo(ItemType.Function, oFunction), aChildren, nPos);
        }

        /// <summary>
        /// An indexed variable must be followed by a numeric index in square brackets.
        /// </summary>
        private ExpressionTree ReadVariable(VariableValue oVariable, int nPos)
        {
            ExpressionTree[] aChildren = new ExpressionTree[0];
            if (oVariable.Indexing == VariableIndexing.Indexed)
            {
                int nOpen = m_nTokenPos;
                if (m_cKind != '[')
                    throw new ParserException("Index expected after " + oVariable.Name, nOpen);
                NextToken();
                ExpressionTree oIndex = ReadLevel(new ItemStack());
                Expect(']', nOpen);
                if (oIndex.ReturnType != null && !TypeConverter.IsNumeric(oIndex.ReturnType))
                    throw new ParserException("Invalid index type", oIndex.Position);
                aChildren = new ExpressionTree[] { oIndex };
            }
            return new ExpressionTree(new ItemInfo(ItemType.Variable, oVariable), aChildren, oVariable.Type, nPos);
        }

        /// <summary>
        /// Checks an operator or function node against its operands' types and gives it its
        /// return type. A node over an unknown name is left unchecked and untyped.
        /// </summary>
        private ExpressionTree MakeNode(ItemInfo oItem, ExpressionTree[] aChildren, int nPos)
        {
            Type[] aTypes = new Type[aChildren.Length];
            for (int i = 0; i < aChildren.Length; i++)
            {
                aTypes[i] = aChildren[i].ReturnType;
                if (aTypes[i] == null)
                    return new ExpressionTree(oItem, aChildren, null, nPos);
            }

            Function oFunction = oItem.itemValue as Function;
            Operator oOperator = oItem.itemValue as Operator;
            int nBad;
            bool bValid = (oFunction != null) ? oFunction.Validate(aTypes, out nBad) : oOperator.Validate(aTypes, out nBad);
            if (!bValid)
                throw new ParserException("Invalid argument type",
                    (nBad >= 0 && nBad < aChildren.Length) ? aChildren[nBad].Position : nPos);

            Type oReturnType = (oFunction != null) ? oFunction.GetReturnType(aTypes) : oOperator.GetReturnType(aTypes);
            return new ExpressionTree(oItem, aChildren, oReturnType, nPos);
        }

        /// <summary>
        /// Records an unknown name, once for each distinct name, with every position. The node
        /// read for it stays untyped and unchecked.
        /// </summary>
        private void AddUnknown(string sName, int nPos)
        {
            UnknownIdentifier oKnown = null;
            foreach (UnknownIdentifier oUnknown in m_aUnknownIdentifiers)
            {
                if (IdentifiersCollection.NamesEqual(oUnknown.Name, sName, m_bIsCaseSensitive))
                {
                    oKnown = oUnknown;
                    break;
                }
            }
            if (oKnown == null)
                m_aUnknownIdentifiers.Add(new UnknownIdentifier(sName, nPos));
            else
                oKnown.AddPosition(nPos);
        }

        private VariableValue FindVariable(string sName)
        {
            foreach (VariableValue oVariable in m_aVariables)
            {
                if (IdentifiersCollection.NamesEqual(oVariable.Name, sName, m_bIsCaseSensitive))
                    return oVariable;
                foreach (string sAlias in oVariable.Aliases)
                {
                    if (IdentifiersCollection.NamesEqual(sAlias, sName, m_bIsCaseSensitive))
                        return oVariable;
                }
            }
            return null;
        }

        private Operator FindOperator(string sName, int nOperands)
        {
            foreach (Operator oOperator in m_oOperators)
            {
                if (oOperator.OperandsSupported == nOperands
                    && IdentifiersCollection.NamesEqual(oOperator.Name, sName, m_bIsCaseSensitive))
                    return oOperator;
            }
            return null;
        }

        /// <summary>
        /// Steps over the expected closing bracket. At the end of the text the bracket opened at
        /// nOpen is unbalanced; any other token there is out of place.
        /// </summary>
        private void Expect(char cKind, int nOpen)
        {
            if (m_cKind == cKind)
                NextToken();
            else if (m_cKind == '\0')
                throw new ParserException("Unbalanced bracket", nOpen);
            else
                throw new ParserException("'" + cKind + "' expected", m_nTokenPos);
        }

        #endregion

        #region Scanner

        /// <summary>
        /// Reads the next token. A symbol is the longest operator name that stands at the
        /// position, so "!&amp;" is read before "!" and "&amp;&amp;" before "&amp;".
        /// </summary>
        private void NextToken()
        {
            while (m_nPos < m_sExpression.Length && char.IsWhiteSpace(m_sExpression[m_nPos]))
                m_nPos++;
            m_nTokenPos = m_nPos;
            if (m_nPos == m_sExpression.Length)
            {
                m_cKind = '\0';
                m_sToken = string.Empty;
                return;
            }

            char c = m_sExpression[m_nPos];
            if (char.IsDigit(c))
            {
                m_cKind = 'n';
                while (m_nPos < m_sExpression.Length && (char.IsDigit(m_sExpression[m_nPos]) || m_sExpression[m_nPos] == '.'))
                    m_nPos++;
                double dValue;
                if (!double.TryParse(m_sExpression.Substring(m_nTokenPos, m_nPos - m_nTokenPos),
                    NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dValue))
                    throw new ParserException("Invalid number", m_nTokenPos);
                m_oTokenValue = dValue;
            }
            else if (c == '"')
            {
                m_cKind = 's';
                int nEnd = m_sExpression.IndexOf('"', m_nPos + 1);
                if (nEnd < 0)
                    throw new ParserException("Unterminated string", m_nPos);
                m_oTokenValue = m_sExpression.Substring(m_nPos + 1, nEnd - m_nPos - 1);
                m_nPos = nEnd + 1;
            }
            else if (char.IsLetter(c) || c == '_')
            {
                m_cKind = 'a';
                while (m_nPos < m_sExpression.Length && (char.IsLetterOrDigit(m_sExpression[m_nPos]) || m_sExpression[m_nPos] == '_'))
                    m_nPos++;
            }
            else if ("()[],".IndexOf(c) >= 0)
            {
                m_cKind = c;
                m_nPos++;
            }
            else
            {
                string sSymbol = null;
                foreach (Operator oOperator in m_oOperators)
                {
                    string sName = oOperator.Name;
                    if (!char.IsLetter(sName[0]) && (sSymbol == null || sName.Length > sSymbol.Length)
                        && string.CompareOrdinal(m_sExpression, m_nPos, sName, 0, sName.Length) == 0)
                        sSymbol = sName;
                }
                if (sSymbol == null)
                    throw new ParserException("Invalid character '" + c + "'", m_nPos);
                m_cKind = 'o';
                m_nPos += sSymbol.Length;
            }
            m_sToken = m_sExpression.Substring(m_nTokenPos, m_nPos - m_nTokenPos);
        }

        #endregion
    }
}
