// The defaults that the Function base gives the built-in functions, and OR's three-valued logic.
using System;
using WELLATRO.Express.Pro.Functions;
using Xunit;

namespace WELLATRO.Express.Pro.Tests
{
    /// <summary>
    /// Uses built-in subclasses to test Function's default Validate, MultArgsSupported and
    /// IsNullable, and how its two Evaluate forms call each other. It also tests how OrFunction
    /// handles DBNull.
    /// </summary>
    public class BaseRulesTests
    {
        [Fact]
        public void DefaultValidateReportsTheFirstArgumentThatInputTypeSupportedRefuses()
        {
            int nBad;
            // IIF's own check runs only after base.Validate passes.
            Assert.False(new IIFFunction().Validate(new[] { typeof(double), typeof(string), typeof(int) }, out nBad));
            // Validate returns at the first refused index, so the arguments after index 0 are
            // never checked here.
            Assert.Equal(0, nBad);
            Assert.False(new DateFunction().Validate(new[] { typeof(int), typeof(string), typeof(bool) }, out nBad));
            // The int at index 0 passes and the string at index 1 is refused, so the bool at index
            // 2 is never looked at.
            Assert.Equal(1, nBad);
            Assert.True(new DateFunction().Validate(new[] { typeof(int), typeof(float), typeof(decimal) }, out nBad));
            // Every argument is accepted, so InvalidArgument keeps the -1 that Validate sets
            // before its loop.
            Assert.Equal(-1, nBad);
        }

        [Fact]
        public void DefaultsTakeOneArgumentAndGiveNullOnDBNull()
        {
            Assert.True(new SinFunction().MultArgsSupported(1));
            // The default MultArgsSupported accepts a count of exactly one.
            Assert.False(new SinFunction().MultArgsSupported(2));
            Assert.True(new AbsFunction().IsNullable(new object[] { DBNull.Value }));
            // Array.Exists with Convert.IsDBNull is true only when some element is DBNull, and a
            // negative number is not.
            Assert.False(new AbsFunction().IsNullable(new object[] { -1.0 }));
        }

        [Fact]
        public void EachEvaluateReachesTheOneThatIsOverridden()
        {
            // IN overrides only the case-aware form; the plain form compares without case.
            Assert.Equal(true, new InFunction().Evaluate(new object[] { "b", "A", "B" }));
            // Passing true calls IN's case-aware override directly, so "b" no longer matches "B".
            Assert.Equal(false, new InFunction().Evaluate(new object[] { "b", "A", "B" }, true));
            // SQRT overrides only the one-argument form, so the base two-argument Evaluate drops
            // the flag and forwards to it.
            Assert.Equal(2.0, new SqrtFunction().Evaluate(new object[] { 4.0 }, true));
        }

        [Fact]
        public void OrFunctionFollowsThreeValuedLogic()
        {
            OrFunction or = new OrFunction();
            Assert.Equal(true, or.Evaluate(new object[] { DBNull.Value, true }));
            Assert.Equal(true, or.Evaluate(new object[] { true, DBNull.Value }));
            // Null with false stays unknown in either order, because only a true decides the
            // result.
            Assert.Equal(DBNull.Value, or.Evaluate(new object[] { DBNull.Value, false }));
            Assert.Equal(DBNull.Value, or.Evaluate(new object[] { false, DBNull.Value }));
            Assert.Equal(false, or.Evaluate(new object[] { false, false, false }));
            // A non-bool argument throws instead of being read as a truth value.
            Assert.Throws<Exceptions.InvalidArgumentException>(() => or.Evaluate(new object[] { false, 1.0 }));
        }
    }
}
