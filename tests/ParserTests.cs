// Expressions parsed and evaluated through ExpressionParser, and the parse errors it reports.
using System;
using System.Collections.Generic;
using WELLATRO.Express.Pro.Constants;
using WELLATRO.Express.Pro.Exceptions;
using Xunit;

namespace WELLATRO.Express.Pro.Tests
{
    /// <summary>
    /// Each case parses text together with Variables and gets back VariableValues. It then sets
    /// values on those and calls Evaluate, or it reads the Position of the ParserException thrown.
    /// </summary>
    public class ParserTests
    {
        // Pairs of a Variable and the value it gets.
        private static object Eval(string sExpression, params object[] aPairs)
        {
            ExpressionParser oParser = new ExpressionParser();
            // aPairs alternates a Variable and its value, so half its length is the variable
            // count.
            Variable[] aVariables = new Variable[aPairs.Length / 2];
            for (int i = 0; i < aVariables.Length; i++)
                aVariables[i] = (Variable)aPairs[2 * i];
            VariableValue[] aValues = oParser.Parse(sExpression, aVariables);
            // This pairing relies on Parse returning the VariableValues in the order the Variables
            // were passed.
            for (int i = 0; i < aValues.Length; i++)
                aValues[i].Value = aPairs[2 * i + 1];
            return oParser.Evaluate(aValues);
        }

        private static Variable D(string sName) { return new Variable(sName, typeof(double)); }

        private static Variable B(string sName) { return new Variable(sName, typeof(bool)); }

        private static int ErrorAt(string sExpression, params Variable[] aVariables)
        {
            // Position is a zero-based character offset; for example, in "1 + \"a\"" the error is
            // at 4, the opening quote.
            return Assert.Throws<ParserException>(() => new ExpressionParser().Parse(sExpression, aVariables)).Position;
        }

        [Fact]
        public void ArithmeticFollowsPrecedenceAndBrackets()
        {
            // ^ binds tighter than *, which binds tighter than +, so this is 2 + 3 * 4 = 14.
            Assert.Equal(14.0, Eval("2 + 3 * 2 ^ 2"));
            Assert.Equal(20.0, Eval("(2 + 3) * 2 ^ 2"));
            // Minus is left-associative: (10 - 4) - 3 is 3, whereas 10 - (4 - 3) would be 9.
            Assert.Equal(3.0, Eval("10 - 4 - 3"));
            // ^ is right-associative: 2 ^ (3 ^ 2) is 2 ^ 9 = 512, whereas grouping from the left
            // would give 64.
            Assert.Equal(512.0, Eval("2 ^ 3 ^ 2"));
            // Unary minus binds tighter than ^, so this is (-2) ^ 2 = 4 rather than -(2 ^ 2).
            Assert.Equal(4.0, Eval("-2 ^ 2"));
            // A minus that follows an operator is unary, so the result is 2 + 6 = 8.
            Assert.Equal(8.0, Eval("2 - -3 * 2"));
        }

        [Fact]
        public void ArithmeticIsDecimalWhenAnOperandIsDecimal()
        {
            // The decimal x makes IsDecimal true, so 2.5m + 1 stays decimal and gives 3.5m.
            Assert.Equal(3.5m, Eval("x + 1", new Variable("x", typeof(decimal)), 2.5m));
            // MinusModifier keeps a decimal operand decimal.
            Assert.Equal(-2.5m, Eval("-x", new Variable("x", typeof(decimal)), 2.5m));
            // Neither operand is decimal, so int 2 times 1.5 uses double arithmetic and returns
            // the double 3.0.
            Assert.Equal(3.0, Eval("n * 1.5", new Variable("n", typeof(int)), 2));
        }

        [Fact]
        public void DivisionByZeroThrows()
        {
            Assert.Throws<DivisionByZeroException>(() => Eval("1 / 0"));
            // The zero check runs before the choice between decimal and double, so the decimal
            // path throws the same exception.
            Assert.Throws<DivisionByZeroException>(() => Eval("x / 0", new Variable("x", typeof(decimal)), 1m));
        }

        [Fact]
        public void EqualityComparesNumbersByValueAndOtherValuesByEquals()
        {
            // The decimal 2m and the literal compare by value as decimals.
            Assert.Equal(true, Eval("x == 2", new Variable("x", typeof(decimal)), 2m));
            // Neither operand is decimal, so the int and the literal compare as doubles.
            Assert.Equal(true, Eval("n == 2", new Variable("n", typeof(int)), 2));
            // Strings are not numeric, so Equals decides.
            Assert.Equal(true, Eval("\"ab\" == \"ab\""));
            // Validate refuses a string against a number and reports the right operand, which
            // starts at offset 7.
            Assert.Equal(7, ErrorAt("\"a\" == 1"));
        }

        [Fact]
        public void LogicalOperatorsUseThreeValuedLogic()
        {
            object oNull = DBNull.Value;
            // A false on the right decides AND even when the left is unknown, so null && false is
            // false.
            Assert.Equal(false, Eval("b && f", B("b"), oNull, B("f"), false));
            // null AND true stays unknown, and the word form AND is accepted.
            Assert.Equal(oNull, Eval("b AND t", B("b"), oNull, B("t"), true));
            Assert.Equal(true, Eval("b OR t", B("b"), oNull, B("t"), true));
            // The left is false, so the DBNull right leaves the result unknown.
            Assert.Equal(oNull, Eval("f || b", B("b"), oNull, B("f"), false));
            // NOT of an unknown value stays unknown.
            Assert.Equal(oNull, Eval("NOT b", B("b"), oNull));
            // The word forms match in lower case because the parser is case-insensitive by
            // default.
            Assert.Equal(true, Eval("!(1 == 2) and not (1 == 2)"));
            // && binds tighter than ||. True || (false && false) is true, whereas (true || false)
            // && false would be false.
            Assert.Equal(true, Eval("1 == 1 || 1 == 2 && 1 == 2"));
        }

        [Fact]
        public void LogicalOperatorsSkipTheRightSideWhenTheLeftDecides()
        {
            // The true left decides ||, so 1 / x with x = 0 is never evaluated.
            Assert.Equal(true, Eval("x == 0 || 1 / x == 1", D("x"), 0.0));
            // The false left decides &&, so the division by zero is skipped.
            Assert.Equal(false, Eval("x == 1 && 1 / x == 1", D("x"), 0.0));
            // A true left does not decide &&, so the right side runs and 1 / 0 throws.
            Assert.Throws<DivisionByZeroException>(() => Eval("x == 0 && 1 / x == 1", D("x"), 0.0));
        }

        [Fact]
        public void LogicalFunctionsEvaluateTheirArguments()
        {
            Assert.Equal(true, Eval("AND(1 == 1)"));
            Assert.Equal(false, Eval("OR(1 == 2)"));
            // x == 1 is false and decides AND before the third argument runs, whose 1 / x would
            // throw.
            Assert.Equal(false, Eval("AND(x == 0, x == 1, 1 / x == 1)", D("x"), 0.0));
        }

        [Fact]
        public void BitwiseOperators()
        {
            // In binary, 110 & 011 is 010, which is 2, and the result is an int.
            Assert.Equal(2, Eval("6 & 3"));
            Assert.Equal(7, Eval("6 | 3"));
            // !& is exclusive or: 110 !& 011 is 101, which is 5.
            Assert.Equal(5, Eval("6 !& 3"));
            // ~5 is -6 in two's complement.
            Assert.Equal(-6, Eval("~5"));
            // 6 & 3 is 2, and both 2 | (8 !& 1) and (2 | 8) !& 1 give 11.
            Assert.Equal(11, Eval("6 & 3 | 8 !& 1"));
        }

        [Fact]
        public void MathFunctionsAndTheirErrors()
        {
            Assert.Equal(4.0, Eval("SQRT(16)"));
            // The second argument is the base, so log base 2 of 8 is 3, checked to 10 decimal
            // places.
            Assert.Equal(3.0, (double)Eval("LOG(8, 2)"), 10);
            Assert.Equal(2.0, Eval("ABS(-2)"));
            // A negative digit count rounds to the left of the point, so 1234.5 rounded to
            // hundreds is 1200.
            Assert.Equal(1200.0, Eval("ROUND(1234.5, -2)"));
            // A decimal input gives a decimal result.
            Assert.Equal(1200m, Eval("ROUND(x, -2)", new Variable("x", typeof(decimal)), 1234.5m));
            // A count of 16 digits is accepted and leaves 1.5 unchanged.
            Assert.Equal(1.5, Eval("ROUND(1.5, 16)"));
            Assert.Equal(1.0, (double)Eval("SIN(x) ^ 2 + COS(x) ^ 2", D("x"), 0.7), 10);
            // Each domain error has its own exception type.
            Assert.Throws<LnZeroException>(() => Eval("LN(0)"));
            Assert.Throws<LogBaseEq1Exception>(() => Eval("LOG(8, 1)"));
            Assert.Throws<ASinOutOfBoundsException>(() => Eval("ASIN(2)"));
            Assert.Throws<InfiniteCscException>(() => Eval("CSC(0)"));
        }

        [Fact]
        public void PowerAndCaretFollowNegativeOddRoot()
        {
            // By default a negative base with a fractional exponent gives NaN; note that 1 / 3
            // here is a double.
            Assert.True(double.IsNaN((double)Eval("POWER(-8, 1 / 3)")));
            Assert.True(double.IsNaN((double)Eval("(-8) ^ (1 / 3)")));
            // NegativeOddRoot is static and shared by every evaluation, so the finally block
            // resets it for other tests.
            ExpressionTree.NegativeOddRoot = true;
            try
            {
                Assert.Equal(-2.0, (double)Eval("POWER(-8, 1 / 3)"), 10);
                // PowerOperator delegates to PowerFunction, so POWER and ^ both take the cube root
                // of -8, giving -2.
                Assert.Equal(-2.0, (double)Eval("(-8) ^ (1 / 3)"), 10);
                Assert.Equal(-8.0, Eval("(-2) ^ 3"));
                // An exponent of 0.5, an even root, still throws for a negative base.
                Assert.Throws<SqrtNegNumberException>(() => Eval("(-8) ^ 0.5"));
            }
            finally
            {
                ExpressionTree.NegativeOddRoot = false;
            }
        }

        [Fact]
        public void AggregatesOverArgumentsAndArrays()
        {
            Assert.Equal(6.0, Eval("SUM(1, 2, 3)"));
            Assert.Equal(2.0, Eval("AVERAGE(1, 2, 3)"));
            Assert.Equal(1.0, Eval("MIN(3, 1, 2)"));
            Assert.Equal(3.0, Eval("MAX(3, 1, 2)"));
            Assert.Equal(3.0, Eval("COUNT(1, 2, 3)"));

            Variable a = new Variable("a", typeof(double[]));
            double[] aData = { 4.0, 1.0, 7.0 };
            // Each aggregate treats the three array elements as its arguments: 4 + 1 + 7 = 12, and
            // the mean is 4.
            Assert.Equal(12.0, Eval("SUM(a)", a, aData));
            Assert.Equal(4.0, Eval("AVERAGE(a)", a, aData));
            Assert.Equal(1.0, Eval("MIN(a)", a, aData));
            Assert.Equal(7.0, Eval("MAX(a)", a, aData));
            Assert.Equal(3.0, Eval("COUNT(a)", a, aData));

            // COUNT gives its count in the type it declares.
            Variable m = new Variable("m", typeof(decimal[]));
            Assert.Equal(2m, Eval("COUNT(m)", m, new[] { 4m, 1m }));
            // For a decimal[] argument COUNT declares decimal, which matches the 2m above.
            Assert.Equal(typeof(decimal), new Functions.CountFunction().GetReturnType(new[] { typeof(decimal[]) }));
        }

        [Fact]
        public void AggregatesSkipDBNullWhereTheySaySo()
        {
            object oNull = DBNull.Value;
            // SUM skips a DBNull argument (1 + null gives 1), but gives DBNull when every argument
            // is null.
            Assert.Equal(1.0, Eval("SUM(1, x)", D("x"), oNull));
            Assert.Equal(oNull, Eval("SUM(x, x)", D("x"), oNull));
            // MAX and MIN ignore the null and return the other argument.
            Assert.Equal(2.0, Eval("MAX(x, 2)", D("x"), oNull));
            Assert.Equal(2.0, Eval("MIN(x, 2)", D("x"), oNull));
            // COUNT counts the null argument too, giving 2.
            Assert.Equal(2.0, Eval("COUNT(1, x)", D("x"), oNull));
            // AVERAGE does not skip nulls: any null gives DBNull.
            Assert.Equal(oNull, Eval("AVERAGE(1, x)", D("x"), oNull));
            // Operators keep the default IsNullable, so a DBNull operand gives DBNull.
            Assert.Equal(oNull, Eval("x + 1", D("x"), oNull));
            // MAX returns NaN instead of ignoring it.
            Assert.True(double.IsNaN((double)Eval("MAX(1, NaN)")));
        }

        [Fact]
        public void TextFunctions()
        {
            Assert.Equal("ab", Eval("LEFT(\"abc\", 2)"));
            // The start is zero-based: from index 2, three characters of "abcdef" are "cde".
            Assert.Equal("cde", Eval("MID(\"abcdef\", 2, 3)"));
            Assert.Equal(42.0, Eval("ToNumber(\"42\")"));
            Assert.Equal("2024-03-05", Eval("FORMAT(DATE(2024, 3, 5), \"yyyy-MM-dd\")"));
            // A length past the end of the text throws instead of truncating.
            Assert.Throws<Exceptions.ArgumentOutOfRangeException>(() => Eval("LEFT(\"abc\", 5)"));
        }

        [Fact]
        public void DateFunctionsTakeTextAndNumericIntervals()
        {
            // "m" adds a month, and January 31 plus one month clamps to February 29 in a leap
            // year.
            Assert.Equal(new DateTime(2024, 2, 29), Eval("DATEADD(\"m\", 1, DATE(2024, 1, 31))"));
            // Interval code 2 acts like "m".
            Assert.Equal(new DateTime(2024, 2, 29), Eval("DATEADD(2, 1, DATE(2024, 1, 31))"));
            // January 1 to March 1, 2024 is 31 + 29 = 60 days; "d" and code 4 both select days.
            Assert.Equal(60, Eval("DATEDIFF(\"d\", DATE(2024, 1, 1), DATE(2024, 3, 1))"));
            Assert.Equal(60, Eval("DATEDIFF(4, DATE(2024, 1, 1), DATE(2024, 3, 1))"));
            Assert.Equal(3, Eval("MONTH(DATE(2024, 3, 5))"));
            // A non-integer interval code is refused.
            Assert.Throws<InvalidArgumentException>(() => Eval("DATEADD(2.5, 1, DATE(2024, 1, 1))"));
            // February 30 does not exist, so DATE throws.
            Assert.Throws<Exceptions.ArgumentOutOfRangeException>(() => Eval("DATE(2024, 2, 30)"));
            Variable i = new Variable("i", typeof(DateInterval));
            // A DateInterval value also works as the interval: January to March is 2 months.
            Assert.Equal(2, Eval("DATEDIFF(i, DATE(2024, 1, 1), DATE(2024, 3, 1))", i, DateInterval.Month));
        }

        [Fact]
        public void IIFEvaluatesOnlyTheBranchItTakes()
        {
            // The true condition takes the first branch, so 1 / x with x = 0 is never evaluated.
            Assert.Equal(0.0, Eval("IIF(x == 0, 0, 1 / x)", D("x"), 0.0));
            Assert.Equal(0.5, Eval("IIF(x == 0, 0, 1 / x)", D("x"), 2.0));
            // A null condition gives DBNull without evaluating either branch, so 1 / 0 never runs.
            Assert.Equal(DBNull.Value, Eval("IIF(b, 1, 1 / 0)", B("b"), DBNull.Value));
        }

        [Fact]
        public void IsDBNullAndIn()
        {
            Assert.Equal(true, Eval("IsDBNull(x)", D("x"), DBNull.Value));
            Assert.Equal(false, Eval("IsDBNull(x)", D("x"), 1.0));
            // The default parser compares without case, so "b" matches "B".
            Assert.Equal(true, Eval("IN(\"b\", \"A\", \"B\")"));

            ExpressionParser oParser = new ExpressionParser();
            // With the flag true, IN compares exactly and finds no match.
            oParser.IsCaseSensitive = true;
            VariableValue[] aValues = oParser.Parse("IN(\"b\", \"A\", \"B\")");
            Assert.Equal(false, oParser.Evaluate(aValues));
        }

        private class AnswerConstant : Constant
        {
            public override string Name { get { return "ANSWER"; } }
            public override object Value { get { return 42.0; } }
        }

        /// <summary>
        /// Overrides only the one-argument Evaluate and keeps the other defaults: one numeric
        /// argument and a double result.
        /// </summary>
        private class TwiceFunction : Function
        {
            public override string Name { get { return "TWICE"; } }
            public override object Evaluate(object[] Values) { return 2 * Convert.ToDouble(Values[0]); }
        }

        [Fact]
        public void CallersConstantsAndFunctionsJoinTheBuiltIns()
        {
            ExpressionParser oParser = new ExpressionParser();
            oParser.Constants.Add(new AnswerConstant());
            oParser.Functions.Add(new TwiceFunction());
            // ANSWER is 42.0, so the result is 2 * 42 + 1 = 85.
            Assert.Equal(85.0, oParser.Evaluate(oParser.Parse("TWICE(ANSWER) + 1")));
            // The default InputTypeSupported refuses a string, reported at offset 6, where the
            // literal starts.
            Assert.Equal(6, Assert.Throws<ParserException>(() => oParser.Parse("TWICE(\"a\")")).Position);
            // Two arguments fail the default MultArgsSupported, and the error is placed on the
            // function name at offset 0.
            Assert.Equal(0, Assert.Throws<ParserException>(() => oParser.Parse("TWICE(1, 2)")).Position);
        }

        [Fact]
        public void VariablesHaveTypesAndAliases()
        {
            Variable x = D("x");
            x.Aliases.Add("speed");
            // speed resolves to x through its alias, giving 3 * 2 = 6.
            Assert.Equal(6.0, Eval("speed * 2", x, 3.0));
            Assert.Equal("ab", Eval("LEFT(s, 2)", new Variable("s", typeof(string)), "abc"));
            // LEFT needs text where x is a double, so the error is at offset 5, where x stands.
            Assert.Equal(5, ErrorAt("LEFT(x, 2)", D("x")));
        }

        [Fact]
        public void IndexedVariableReadsItsDictionary()
        {
            ExpressionParser oParser = new ExpressionParser();
            // The index expression 1 + 1 is evaluated to 2 before the lookup.
            VariableValue[] aValues = oParser.Parse("y[1 + 1] * 10", new Variable("y", typeof(double), VariableIndexing.Indexed));
            // Values takes any dictionary keyed by int; key 2 holds 1.5, so the result is 1.5 * 10
            // = 15.
            aValues[0].Values = new SortedDictionary<int, object> { { 2, 1.5 } };
            Assert.Equal(15.0, oParser.Evaluate(aValues));

            aValues[0].Values = new Dictionary<int, object> { { 3, 1.5 } };
            // Key 2 is absent from this dictionary, so Evaluate throws.
            Assert.Throws<Exceptions.ArgumentOutOfRangeException>(() => oParser.Evaluate(aValues));

            Variable y = new Variable("y", typeof(double), VariableIndexing.Indexed);
            // An indexed variable used without brackets is an error at the next token, offset 2.
            Assert.Equal(2, ErrorAt("y + 1", y));
            // A string index is refused at its start, offset 2.
            Assert.Equal(2, ErrorAt("y[\"a\"]", y));
            // A bracket that is never closed is reported at the bracket, offset 1.
            Assert.Equal(1, ErrorAt("y[1", y));
        }

        [Fact]
        public void CloneGivesAFreshSetForAnotherEvaluation()
        {
            ExpressionParser oParser = new ExpressionParser();
            VariableValue[] aFirst = oParser.Parse("x - y", D("x"), D("y"));
            aFirst[0].Value = 5.0;
            aFirst[1].Value = 2.0;
            // Each clone stays tied to its own variable, so the swapped order still gives x = 1
            // and y = 10, and 1 - 10 is -9.
            VariableValue[] aSecond = { (VariableValue)aFirst[1].Clone(), (VariableValue)aFirst[0].Clone() };
            aSecond[0].Value = 10.0;
            aSecond[1].Value = 1.0;
            Assert.Equal(-9.0, oParser.Evaluate(aSecond));
            // The clones leave the first set untouched: 5 - 2 = 3.
            Assert.Equal(3.0, oParser.Evaluate(aFirst));
        }

        [Fact]
        public void UnknownNamesAreCollectedWithEveryPosition()
        {
            ExpressionParser oParser = new ExpressionParser();
            // Parse collects every unknown name before it throws, and the exception carries the
            // first one's position.
            ParserException e = Assert.Throws<ParserException>(() => oParser.Parse("foo + BAR(foo) * Foo"));
            Assert.Equal(0, e.Position);
            // foo and Foo are the same name under the default case rule, so only two entries are
            // kept.
            Assert.Equal(2, oParser.UnknownIdentifiers.Count);
            UnknownIdentifier foo = (UnknownIdentifier)oParser.UnknownIdentifiers[0];
            UnknownIdentifier bar = (UnknownIdentifier)oParser.UnknownIdentifiers[1];
            // The spelling first met is kept, with positions 0, 10 and 17.
            Assert.Equal(new object[] { "foo", 0, 10, 17 }, new object[] { foo.Name, foo.Position[0], foo.Position[1], foo.Position[2] });
            Assert.Equal(new object[] { "BAR", 6 }, new object[] { bar.Name, bar.Position[0] });

            // Each Parse clears the list.
            oParser.Parse("1");
            Assert.Empty(oParser.UnknownIdentifiers);
        }

        [Fact]
        public void ParseErrorsGiveTheirPosition()
        {
            // A function given too many arguments is reported at its name.
            Assert.Equal(0, ErrorAt("SIN(1, 2)"));
            // The second argument of MID is not numeric, so the error is at offset 9.
            Assert.Equal(9, ErrorAt("MID(\"a\", \"b\", 1)"));
            Assert.Equal(4, ErrorAt("1 + \"a\""));
            // The bracket that is never closed is reported at offset 4.
            Assert.Equal(4, ErrorAt("1 + (2 * 3"));
            // The stray closing bracket is reported at offset 5.
            Assert.Equal(5, ErrorAt("1 + 2)"));
            // Without a comma, the second operand, 2 at offset 6, is the error.
            Assert.Equal(6, ErrorAt("SUM(1 2)"));
            Assert.Equal(2, ErrorAt("2 $ 3"));
            // Two operands with no operator between them are reported at the second one.
            Assert.Equal(2, ErrorAt("1 2"));
            // The missing right operand is reported at offset 3, the end of the text.
            Assert.Equal(3, ErrorAt("1 +"));
            // An unterminated string is reported at its opening quote.
            Assert.Equal(4, ErrorAt("1 + \"a"));
            // A malformed number is reported at its start.
            Assert.Equal(0, ErrorAt("1.2.3"));
        }

        [Fact]
        public void NamesFollowIsCaseSensitive()
        {
            // By default sin and X match SIN and x.
            Assert.Equal(0.0, Eval("sin(X)", D("x"), 0.0));

            ExpressionParser oParser = new ExpressionParser();
            oParser.IsCaseSensitive = true;
            Assert.Throws<ParserException>(() => oParser.Parse("sin(X)", D("x")));
            // With case sensitivity on, both names fail and are collected in the order met.
            Assert.Equal(new[] { "sin", "X" }, new[] { ((UnknownIdentifier)oParser.UnknownIdentifiers[0]).Name, ((UnknownIdentifier)oParser.UnknownIdentifiers[1]).Name });
            // Word operators follow the flag too, so lower-case and is not an operator and the
            // error is at offset 2.
            Assert.Equal(2, Assert.Throws<ParserException>(() => oParser.Parse("b and b", B("b"))).Position);
        }
    }
}
