// The linear form of parsed expressions through ExpressionParser.Linearize.
using System;
using Xunit;

namespace WELLATRO.Express.Pro.Tests
{
    public class LinearizeTests
    {
        /// <summary>
        /// Parses with plain doubles x and y, a DateTime d and an indexed double z. It returns the
        /// parser's linear form, which is null when the expression has none.
        /// </summary>
        private static PolynomLinear Linear(string sExpression)
        {
            ExpressionParser oParser = new ExpressionParser();
            oParser.Parse(sExpression, new Variable("x", typeof(double)), new Variable("y", typeof(double)),
                new Variable("d", typeof(DateTime)), new Variable("z", typeof(double), VariableIndexing.Indexed));
            return oParser.Linearize();
        }

        // The coefficients of x and y (0 when absent) and the constant.
        private static double[] Parts(string sExpression)
        {
            PolynomLinear p = Linear(sExpression);
            // The ?? supplies 0 for a variable whose coefficient lookup gives null, which is what
            // an absent variable reads as.
            return new[] { Convert.ToDouble(p.Coeffs["x"] ?? 0.0), Convert.ToDouble(p.Coeffs["y"] ?? 0.0), Convert.ToDouble(p.Constant) };
        }

        [Fact]
        public void LinearCombinationGivesCoefficientsAndConstant()
        {
            // 3*(y - 1) expands to 3*y - 3, so the coefficients are 2 for x and 3 for y, and the
            // constant is -3.
            Assert.Equal(new[] { 2.0, 3.0, -3.0 }, Parts("2*x + 3*(y - 1)"));
            string s = Linear("2*x + 3*(y - 1)").ToString();
            Assert.Contains("2*x + ", s);
            Assert.Contains("3*y + ", s);
            // The constant comes last in the text, after the variable terms.
            Assert.EndsWith("-3", s);
        }

        [Fact]
        public void NonLinearOrNonArithmeticPartsGiveNull()
        {
            // The form is null for a product of variables, a variable divisor or exponent, a
            // conditional, or an indexed variable.
            Assert.Null(Linear("x*y"));
            Assert.Null(Linear("x / y"));
            Assert.Null(Linear("x ^ 2"));
            Assert.Null(Linear("IIF(x == y, x, y)"));
            Assert.Null(Linear("z[1] + x"));
        }

        [Fact]
        public void DivisionPowersAndNegationStayLinear()
        {
            // Dividing by a constant scales the coefficient, so x / 2 gives 0.5 on x.
            Assert.Equal(new[] { 0.5, 0.0, 0.0 }, Parts("x / 2"));
            Assert.Equal(new[] { 1.0, 0.0, 0.0 }, Parts("x ^ 1"));
            // x ^ 0 collapses to the constant 1 with no variable term left.
            Assert.Equal(new[] { 0.0, 0.0, 1.0 }, Parts("x ^ 0"));
            Assert.True(Linear("x ^ 0").IsConstant());
            Assert.Equal(new[] { -1.0, 0.0, -2.0 }, Parts("-(x + 2)"));
            // NEG gives the same form as unary minus: -(x + 2) is -x - 2.
            Assert.Equal(new[] { -1.0, 0.0, -2.0 }, Parts("NEG(x + 2)"));
            Assert.Equal(new[] { 1.0, -1.0, 0.0 }, Parts("x - y"));
        }

        [Fact]
        public void SumAndAverageOfLinearArguments()
        {
            // SUM adds its arguments term by term, giving x + 2y + 2.
            Assert.Equal(new[] { 1.0, 2.0, 2.0 }, Parts("SUM(x, 2 * y, 2)"));
            // AVERAGE divides the sum by the argument count of 2, so each coefficient is 0.5.
            Assert.Equal(new[] { 0.5, 0.5, 0.0 }, Parts("AVERAGE(x, y)"));
        }

        [Fact]
        public void FunctionOfConstantsFolds()
        {
            // SQRT(4) has only constant arguments, so the base Linearize folds it to 2 through
            // Evaluate.
            Assert.Equal(new[] { 2.0, 0.0, 0.0 }, Parts("SQRT(4) * x"));
            // MAX(1, 3) is 3, and since 3 + COUNT - 2 = 3, COUNT(x, y) folds to 2 even though its
            // arguments are variables.
            Assert.Equal(new[] { 0.0, 0.0, 3.0 }, Parts("MAX(1, 3) + COUNT(x, y) - 2"));
        }

        [Fact]
        public void FunctionsWithoutALinearFormGiveNull()
        {
            // RAND takes no arguments, which the base rule would fold as all-constant, yet the
            // result is null.
            Assert.Null(Linear("RAND() + x"));
            Assert.Null(Linear("MONTH(d)"));
            // SIN has a non-constant argument, so the base rule returns null.
            Assert.Null(Linear("SIN(x)"));
            Assert.Null(Linear("SQRT(x * y) + 1"));
            // The single non-linear argument x*y makes the whole SUM non-linear.
            Assert.Null(Linear("SUM(x, x * y)"));
        }
    }
}
