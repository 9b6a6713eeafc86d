/*
 * Implements numeric functions that an expression engine calls by name. Each class subclasses
 * Function and supplies display metadata, a type check (Validate), a result-type rule
 * (GetReturnType) and the computation (Evaluate), and a few also build a PolynomLinear form
 * through Linearize. Most Evaluate methods convert the argument to Double, compute with
 * System.Math, and convert back to Decimal only when the incoming value is a Decimal, which
 * mirrors GetReturnType. Domain errors, such as a zero or negative logarithm argument, are
 * reported by throwing exceptions from the Exceptions namespace. PowerFunction reads the shared
 * static flag ExpressionTree.NegativeOddRoot, and RandomFunction keeps one Random instance across
 * calls.
 */
using System;
using System.Collections.Generic;
using WELLATRO.Express.Pro;
using WELLATRO.Express.Pro.Constants;
using WELLATRO.Express.Pro.Exceptions;

namespace WELLATRO.Express.Pro.Functions
{
    /// <summary>
    /// CSC is the cosecant, computed as 1 divided by Math.Sin of the argument, which Math.Sin takes
    /// in radians.
    /// </summary>
    public class CscFunction : Function 
    {
        public CscFunction() {}
        public override String Name
        {
            get 
			{ 
				return "CSC";
			}
        }
        public override String Syntax
        {
            get 
			{ 
				return "CSC(angle)";
			}
        }
        public override String Description
        {
            get 
			{ 
				return "Returns the cosecant of an angle.";
			}
        }
        public override GroupType Group
        {
            get 
			{
				return GroupType.MathAndStat;
			}
        }

        /// <summary>
        /// Only an argument of exactly Decimal type yields Decimal; any other convertible type,
        /// such as Int32, is reported as Double. Evaluate makes the same choice from the runtime
        /// type of the value.
        /// </summary>
        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        /// <summary>
        /// The argument is accepted if it converts to either Decimal or Double. On failure
        /// InvalidArgument is 0, the only index checked; otherwise it stays -1.
        /// </summary>
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

            // The test is an exact comparison, so it fires for an argument of 0. Near other
            // multiples of pi the computed sine is tiny but nonzero, and the result is a very
            // large finite number instead of the exception.
            if (Math.Sin(d).Equals(0))
                throw new InfiniteCscException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(1 / Math.Sin(d));
            else return 1 / Math.Sin(d);
        }
    }

    /// <summary>
    /// CSCH is 1 divided by Math.Sinh, with the same Decimal-in, Decimal-out rule as CSC.
    /// </summary>
    public class HCscFunction : Function
    {
        public HCscFunction() {}
        public override String Name
        {
            get { return "CSCH"; }
        }
        public override String Syntax
        {
            get { return "CSCH(angle)"; }
        }
        public override String Description
        {
            get { return "Returns the hyperbolic cosecant of an angle."; }
        }
        public override GroupType Group
        {
            get { return GroupType.MathAndStat; }
        }


        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }

        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
        {
            InvalidArgument = -1;
            Boolean ret = true;

            if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
            {
                InvalidArgument = 0;
                ret = false;
            }

            return ret;
        }

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

            // Sinh is exactly zero at an argument of 0, so CSCH(0) throws InfiniteHCscException.
            if (Math.Sinh(d).Equals(0))
                throw new InfiniteHCscException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(1 / Math.Sinh(d));
            else return 1 / Math.Sinh(d);
        }
    }

    /// <summary>
    /// EXP raises e to the argument through Math.Exp.
    /// </summary>
    public class ExpFunction : Function 
    {
        public ExpFunction() {}
        public override String Name
        {
            get 
			{ 
				return "EXP"; 
			}
        }
        public override String Syntax
        {
            get 
			{ 
				return "EXP(number)"; 
			}
        }
        public override String Description
        {
            get 
			{ 
				return "Returns E (the base of natural logarithms) raised to the specified power."; 
			}
        }
        public override GroupType Group
        {
            get 
			{ 
				return GroupType.MathAndStat;
			}
        }

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);
            
            // Convert.ToDecimal throws OverflowException when the Double exceeds Decimal's range
            // of about 7.9e28. A Decimal EXP(70), about 2.5e30, therefore fails, while the Double
            // path returns the value.
            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Exp(d));
            else return Math.Exp(d);
        }
    }

    /// <summary>
    /// FLOOR rounds toward negative infinity: FLOOR(-2.5) is -3 and FLOOR(2.5) is 2.
    /// </summary>
    public class FloorFunction : Function 
    {
        public FloorFunction() {}
        public override String Name
        {
            get 
			{ 
				return "FLOOR"; 
			}
        }
        public override String Syntax
        {
            get 
			{ 
				return "FLOOR(number)"; 
			}
        }
        public override String Description
        {
            get 
			{ 
				return "Returns the greatest integer less than or equal to the specified number."; 
			}
        }
        public override GroupType Group
        {
            get 
			{
				return GroupType.MathAndStat;
			}
        }

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            // A Decimal input is floored with the Decimal overload directly, so no Double round
            // trip loses digits. Any other value is converted to Double first.
            if (Values.GetValue(0).GetType().Equals(typeof(Decimal)))
                return System.Math.Floor(Convert.ToDecimal(Values[0]));
            else return System.Math.Floor(Convert.ToDouble(Values[0]));
        }
    }

    /// <summary>
    /// INT keeps all of FLOOR's behavior, including its Description, and changes only the name and
    /// syntax. INT(-2.5) is therefore -3, not the truncated -2.
    /// </summary>
    public class IntFunction : FloorFunction 
    {
        public IntFunction() {}
        public override String Name { get { return "INT"; } }
        public override String Syntax { get { return "INT(number)"; } }
    }


    public class LnFunction : Function 
    {
        public LnFunction() {}
        public override String Name 
		{ 
			get 
			{ 
				return "LN"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "LN(number)"; 
			}
		}
		public override String Description 
		{ 
			get 
			{ 
				return "Returns the natural logarithm of a number."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

			// Negative and zero inputs are rejected in that order, each with its own exception.
			// Otherwise Math.Log would return NaN for a negative input or negative infinity for
			// zero.
			if (d < 0)
				throw new WELLATRO.Express.Pro.Exceptions.LnNegNumberException();

			if (d.Equals(0))
				throw new WELLATRO.Express.Pro.Exceptions.LnZeroException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Log(d));
            else return Math.Log(d);
        }
    }

    public class LogFunction : Function 
    {
        public LogFunction() {}
        public override String Name 
		{ 
			get 
			{
				return "LOG"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "LOG(number, base)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns the logarithm of a number to the base you specify."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

		/// <summary>
		/// Exactly two arguments are accepted: the number and the base.
		/// </summary>
		public override Boolean MultArgsSupported(Int32 nCount)
		{
			return nCount == 2;
		}

        /// <summary>
        /// The result is Decimal only when both arguments are Decimal, so a Decimal number with an
        /// Int32 base returns Double.
        /// </summary>
        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)) && Types[1].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        /// <summary>
        /// Every argument is checked without stopping, so when several are invalid InvalidArgument
        /// holds the last bad index; when both fail it is 1.
        /// </summary>
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			for (Int32 i = 0; i <= Types.GetUpperBound(0); i++)
			{
				if (!TypeConverter.CanConvert(Types[i], typeof(Decimal)) && !TypeConverter.CanConvert(Types[i], typeof(Double)))
				{
					InvalidArgument = i;
					ret = false;
				}
			}

			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double val = Convert.ToDouble(Values[0]);
            Double logBase = Convert.ToDouble(Values[1]);

            // The value is checked before the base, in this order: negative, then zero. The base
            // is then rejected if it is negative, zero or 1. A base of 1 has log10 equal to 0, and
            // dividing by it would give infinity or NaN.
            if (val < 0)
                throw new WELLATRO.Express.Pro.Exceptions.LogNegNumberException();

            if (val.Equals(0))
                throw new WELLATRO.Express.Pro.Exceptions.LogZeroException();

            if (logBase < 0)
                throw new WELLATRO.Express.Pro.Exceptions.LogNegBaseException();

            if (logBase.Equals(0))
                throw new WELLATRO.Express.Pro.Exceptions.LogZeroBaseException();

            if (logBase.Equals(1))
                throw new WELLATRO.Express.Pro.Exceptions.LogBaseEq1Exception();

            // The logarithm uses a change of base through Log10. LOG(8, 2) is log10(8) / log10(2),
            // about 3.
            if (Values[0].GetType().Equals(typeof(Decimal)) && Values[1].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Log10(val) / Math.Log10(logBase));
            else return Math.Log10(val) / Math.Log10(logBase);
        }
    }

    public class Log10Function : Function 
    {
        public Log10Function() {}
        public override String Name 
		{ 
			get 
			{
				return "LOG10"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "LOG10(number)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns the base-10 logarithm of a number."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

			// The checks follow the same order as LN: negatives first, then exact zero.
			if (d < 0)
				throw new WELLATRO.Express.Pro.Exceptions.Log10NegNumberException();

			if (d.Equals(0))
				throw new WELLATRO.Express.Pro.Exceptions.Log10ZeroException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Log10(d));
            else return Math.Log10(d);
        }
    }

    public class NegFunction : Function
    {
        public NegFunction() {}
        public override String Name 
		{ 
			get 
			{
				return "NEG"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "NEG(number)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Produces the negative of a number."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
        {
            InvalidArgument = -1;
            Boolean ret = true;

            if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
            {
                InvalidArgument = 0;
                ret = false;
            }

            return ret;
        }

        public override Object Evaluate(Object[] Values)
        {
            // A Decimal stays Decimal because it is multiplied by a Decimal -1. Other types go
            // through Double, so NEG of the Int32 5 yields the Double -5.
            if (Values.GetValue(0).GetType().Equals(typeof(Decimal)))
                return new Decimal(-1) * Convert.ToDecimal(Values[0]);
            else return -1 * Convert.ToDouble(Values[0]);
        }

        /// <summary>
        /// The linear form is built by applying MinusModifierPolynom to the first parameter's
        /// polynomial and returning it, without constructing a new PolynomLinear.
        /// </summary>
        public override PolynomLinear Linearize(List<PolynomLinear> aParams)
        {
            PolynomLinear p = aParams[0];
            p.MinusModifierPolynom();

            return p;
        }
    }

    public class PowerFunction : Function 
    {
        public PowerFunction() {}
        public override String Name 
		{ 
			get 
			{
				return "POWER"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "POWER(number, power)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns the result of a number raised to a power"; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)) && Types[1].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        /// <summary>
        /// As in LOG, every argument is checked and the last bad index is the one reported.
        /// </summary>
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			for (Int32 i = 0; i <= Types.GetUpperBound(0); i++)
			{
				if (!TypeConverter.CanConvert(Types[i], typeof(Decimal)) && !TypeConverter.CanConvert(Types[i], typeof(Double)))
				{
					InvalidArgument = i;
					ret = false;
				}
			}

			return ret;
		}
		
		/// <summary>
		/// POWER takes exactly two arguments: the base and the exponent.
		/// </summary>
		public override Boolean MultArgsSupported(Int32 nCount)
		{
			return nCount == 2;
		}
		
        public override Object Evaluate(Object[] Values)
        {
            Double base_ = Convert.ToDouble(Values[0]);
            Double power = Convert.ToDouble(Values[1]);

			// A zero base with a negative power is a hidden division by zero, since 0^-2 is 1 /
			// 0^2. It is reported here before Math.Pow could return infinity.
			if (base_.Equals(0) && (power < 0))
				throw new WELLATRO.Express.Pro.Exceptions.DivisionByZeroException();

			// An integer power of a negative base is an ordinary power, not a root.
			if (ExpressionTree.NegativeOddRoot && base_ < 0 && power != Math.Floor(power))
			{
				// This branch runs only when the shared NegativeOddRoot flag is on, the base is
				// negative and the power has a fraction. The power must be the reciprocal of an
				// integer n, which is checked by rounding 1/power and comparing it back. For
				// POWER(-8, 1.5), 1/1.5 is about 0.667, which rounds to 1 and mismatches, so
				// InvalidArgumentException is thrown. An even n, from a power of 0.5 or -0.5,
				// throws SqrtNegNumberException. An odd n returns -(|base|^power), so the cube
				// root of -8 comes out near -2.
				Int32 n = Convert.ToInt32(1.0 / power);

				if (n != (1.0 / Convert.ToDouble(Values[1])))
					throw new WELLATRO.Express.Pro.Exceptions.InvalidArgumentException();

				if (0 == (n % 2))
					throw new WELLATRO.Express.Pro.Exceptions.SqrtNegNumberException();
				
				if (Values[0].GetType().Equals(typeof(Decimal)) && Values[1].GetType().Equals(typeof(Decimal)))
					return Convert.ToDecimal(-1 * Math.Pow(Math.Abs(base_), power));
				else return -1 * Math.Pow(Math.Abs(base_), power);
			}

			// When the flag is off, or the power is a whole number, Math.Pow handles the negative
			// base itself. POWER(-2, 3) is -8, while POWER(-8, 0.5) gives NaN on the Double path.
			if (Values[0].GetType().Equals(typeof(Decimal)) && Values[1].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Pow(base_, power));
            else return Math.Pow(base_, power);
        }

        /// <summary>
        /// Delegates to PolynomLinear.Power, passing the base and exponent polynomials in argument
        /// order.
        /// </summary>
        public override PolynomLinear Linearize(List<PolynomLinear> aParams)
        {
            return PolynomLinear.Power(aParams[0], aParams[1]);
        }
    }

    public class RootFunction : Function 
    {
        public RootFunction() {}
        public override String Name 
		{ 
			get 
			{
				return "ROOT"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "ROOT(number, root)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns a root of a number."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

		public override Boolean MultArgsSupported(Int32 nCount)
		{
			return nCount == 2;
		}

        /// <summary>
        /// The result is Decimal only when both the number and the root are Decimal.
        /// </summary>
        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)) && Types[1].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			for (Int32 i = 0; i <= Types.GetUpperBound(0); i++)
			{
				if (!TypeConverter.CanConvert(Types[i], typeof(Decimal)) && !TypeConverter.CanConvert(Types[i], typeof(Double)))
				{
					InvalidArgument = i;
					ret = false;
				}
			}

			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);
            // Convert.ToInt32 rounds the root to a whole number, and the following comparison with
            // its Double value rejects any fractional root. ROOT(x, 2.5), for example, throws
            // InvalidArgumentException.
            Int32 root = Convert.ToInt32(Values[1]);

			if (root != Convert.ToDouble(Values[1]))
				throw new WELLATRO.Express.Pro.Exceptions.InvalidArgumentException();

			// Even roots of negative numbers are refused, so ROOT(-16, 4) throws, while ROOT(-27,
			// 3) continues.
			if ((d < 0) && ((root % 2) == 0))
				throw new WELLATRO.Express.Pro.Exceptions.SqrtNegNumberException();

            // Odd roots of negatives work by taking the root of the magnitude and restoring the
            // sign: ROOT(-27, 3) is -1 * 27^(1/3), about -3. An input of 0 gives 0 because
            // Math.Sign(0) is 0.
            if (Values[0].GetType().Equals(typeof(Decimal)) && Values[1].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Sign(d) * Math.Pow(Math.Abs(d), (1.0 / root)));
			else return Math.Sign(d) * Math.Pow(Math.Abs(d), (1.0 / root));
        }

        /// <summary>
        /// Argument 0 is accepted whatever its type. Argument 1 must convert to Double or Decimal,
        /// and any other index is rejected.
        /// </summary>
        protected override Boolean InputTypeSupported(Type Type, Int32 Index)
        {
            Boolean ret = false;

            switch (Index)
            {
                case 0:
                    ret = true;
                    break;

                case 1:
                    ret = TypeConverter.CanConvert(Type, typeof(Double)) || TypeConverter.CanConvert(Type, typeof(Decimal));
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Two constant inputs are folded into a constant by running Evaluate on them, so the same
        /// domain exceptions can surface during linearization. A variable first argument with a
        /// root constant equal to 1.0 is returned as is, since the first root of x is x. Every
        /// other combination returns null.
        /// </summary>
        public override PolynomLinear Linearize(List<PolynomLinear> aParams)
        {
            PolynomLinear param1 = aParams[0], param2 = aParams[1];    

            if (param1.IsConstant() && param2.IsConstant())
            {
                return new PolynomLinear(Evaluate(new Object[] { param1.Constant, param2.Constant }));
            }

            if (!param1.IsConstant() && param2.IsConstant())
                if (PolynomLinear.EqualConstant(new Object[] { param2.Constant, 1.0 }))
                    return aParams[0];

            return null;
        }
    }

    public class RandomFunction : Function 
    {
        /// <summary>
        /// One generator is created per function instance and reused across evaluations, so
        /// successive calls draw successive values from one sequence.
        /// </summary>
        private Random m_oRandom;
        public RandomFunction() { m_oRandom = new Random(); }
        public override String Name 
		{ 
			get 
			{
				return "RAND"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "RAND([max])"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns an evenly distributed random number between 0 and max. "
						+ "If max is undefined then RAND() returns random number between 0 and 1."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

		/// <summary>
		/// RAND takes zero arguments or one.
		/// </summary>
		public override Boolean MultArgsSupported(Int32 nCount)
		{
			return nCount == 0 || nCount == 1;
		}

        /// <summary>
        /// With no argument the result is Double; a Decimal max makes it Decimal.
        /// </summary>
        public override Type GetReturnType(Type[] Types)
        {
            Type ret = typeof(Double);

            if (Types.Length > 0 && Types[0].Equals(typeof(Decimal)))
                ret = typeof(Decimal);

            return ret;
        }
        
        /// <summary>
        /// No arguments is always valid. If the first argument converts to Decimal, only the later
        /// ones are checked, against Decimal. Otherwise every argument, the first included, must
        /// convert to Double. Each loop stops at the first failure, so InvalidArgument is the
        /// lowest bad index.
        /// </summary>
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (Types.Length > 0)
			{
				if (TypeConverter.CanConvert(Types[0], typeof(Decimal)))
				{
					for (Int32 i = 1; i <= Types.GetUpperBound(0); i++)
					{
						if (!TypeConverter.CanConvert(Types[i], typeof(Decimal)))
						{
							ret = false;
							InvalidArgument = i;
							break;
						}
					}
				}
				else
				{
					for (Int32 i = 0; i <= Types.GetUpperBound(0); i++)
					{
						if (!TypeConverter.CanConvert(Types[i], typeof(Double)))
						{
							ret = false;
							InvalidArgument = i;
							break;
						}
					}
				}
			}

			return ret;
		}

        /// <summary>
        /// NextDouble lies in [0, 1), so the result lies in [0, max). RAND(10) with a draw of 0.37
        /// gives 3.7, and a negative max gives a value in (max, 0].
        /// </summary>
        public override Object Evaluate(Object[] Values)
        {
            Double max = 1.0;
            if (Values.Length > 0) max = Convert.ToDouble(Values[0]);

            if (Values.Length > 0 && Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(max * m_oRandom.NextDouble());
            else return max * m_oRandom.NextDouble();
        }

        /// <summary>
        /// Returns null for every input.
        /// </summary>
        public override PolynomLinear Linearize(List<PolynomLinear> aValueStack)
        {
            return null;
        }
    }

    public class SecFunction : Function 
    {
        public SecFunction() {}
        public override String Name 
		{ 
			get 
			{
				return "SEC"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "SEC(angle)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns the secant of an angle."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

			// This is an exact comparison with 0. Near odd multiples of pi/2 the computed cosine
			// is tiny but nonzero, so the result is a large finite number rather than the
			// exception.
			if (Math.Cos(d).Equals(0))
				throw new InfiniteSecException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(1 / Math.Cos(d));
            else return 1 / Math.Cos(d);
        }
    }

    /// <summary>
    /// SECH is 1 divided by Math.Cosh, with the same Decimal-in, Decimal-out rule as SEC.
    /// </summary>
    public class HSecFunction : Function
    {
        public HSecFunction() {}
        public override String Name
        {
            get { return "SECH"; }
        }
        public override String Syntax
        {
            get { return "SECH(angle)"; }
        }
        public override String Description
        {
            get { return "Returns the hyperbolic secant of an angle."; }
        }
        public override GroupType Group
        {
            get { return GroupType.MathAndStat; }
        }


        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }

        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
        {
            InvalidArgument = -1;
            Boolean ret = true;

            if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
            {
                InvalidArgument = 0;
                ret = false;
            }

            return ret;
        }

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

            if (Math.Cosh(d).Equals(0))
                throw new InfiniteHSecException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(1 / Math.Cosh(d));
            else return 1 / Math.Cosh(d);
        }
    }

    public class SinFunction : Function 
    {
        public SinFunction() {}
        public override String Name 
		{ 
			get 
			{ 
				return "SIN"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "SIN(angle)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns the sine of an angle."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            // This is the sine of a radian angle; no argument is rejected, and the Decimal rule
            // matches the other trigonometric functions.
            Double d = Convert.ToDouble(Values[0]);
            
            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Sin(d));
            else return Math.Sin(d);
        }
    }

    public class HSinFunction : Function
    {
        public HSinFunction() {}
        public override String Name
        {
            get { return "SINH"; }
        }
        public override String Syntax
        {
            get { return "SINH(angle)"; }
        }
        public override String Description
        {
            get { return "Returns the hyperbolic sine of an angle."; }
        }
        public override GroupType Group
        {
            get { return GroupType.MathAndStat; }
        }


        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }

        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
        {
            InvalidArgument = -1;
            Boolean ret = true;

            if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
            {
                InvalidArgument = 0;
                ret = false;
            }

            return ret;
        }

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

            // Math.Sinh grows quickly, so for a Decimal input the conversion back overflows
            // Decimal at large arguments. Sinh(70), about 1.3e30, already exceeds Decimal's range.
            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Sinh(d));
            else return Math.Sinh(d);
        }
    }

    public class SqrtFunction : Function 
    {
        public SqrtFunction() {}
        public override String Name 
		{ 
			get 
			{ 
				return "SQRT"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "SQRT(number)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns a square root of a number."; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

        public override Type GetReturnType(Type[] Types)
        {
            if (Types[0].Equals(typeof(Decimal)))
                return typeof(Decimal);
            else return typeof(Double);
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

			if (!TypeConverter.CanConvert(Types[0], typeof(Decimal)) && !TypeConverter.CanConvert(Types[0], typeof(Double)))
			{
				InvalidArgument = 0;
				ret = false;
			}
			
			return ret;
		}

        public override Object Evaluate(Object[] Values)
        {
            Double d = Convert.ToDouble(Values[0]);

			// A negative input throws instead of letting Math.Sqrt return NaN. Zero is allowed and
			// gives 0.
			if (d < 0)
				throw new WELLATRO.Express.Pro.Exceptions.SqrtNegNumberException();

            if (Values[0].GetType().Equals(typeof(Decimal)))
                return Convert.ToDecimal(Math.Sqrt(d));
            else return Math.Sqrt(d);
        }
    }

    public class SumFunction : Function
    {
        public SumFunction() {}
        public override String Name 
		{
			get 
			{ 
				return "SUM"; 
			}
		}
        public override String Syntax 
		{ 
			get 
			{ 
				return "SUM(number1, number2, ...)"; 
			}
		}
        public override String Description 
		{ 
			get 
			{ 
				return "Returns the sum of the specified numbers"; 
			}
		}
        public override GroupType Group 
		{ 
			get 
			{
				return GroupType.MathAndStat;
			}
		}

		/// <summary>
		/// SUM accepts any positive number of arguments; a sole argument may also be an array.
		/// </summary>
		public override Boolean MultArgsSupported(Int32 nCount)
		{
			return nCount > 0;
		}

        /// <summary>
        /// A lone array argument takes its result type from the element type. Otherwise the first
        /// argument alone decides, so SUM(1.5m, 2.0) is Decimal and SUM(2.0, 1.5m) is Double.
        /// </summary>
        public override Type GetReturnType(Type[] Types)
        {
            if (Types.GetUpperBound(0) == 0 && Types[0].IsArray == true)
            {
                if (Types[0].GetElementType().Equals(typeof(Decimal)))
                    return typeof(Decimal);
                else return typeof(Double);
            }
            else
            {
                // return type of the first argument
                if (Types[0].Equals(typeof(Decimal)))
                    return typeof(Decimal);
                else return typeof(Double);
            }
        }
        
        public override Boolean Validate(Type[] Types, out Int32 InvalidArgument)
		{
			InvalidArgument = -1;
			Boolean ret = true;

            // Branch order matters here. The first argument's convertibility picks the target type
            // that all later arguments must meet, stopping at the first mismatch. An array is
            // considered only when it is the sole argument and is not itself convertible, and its
            // element type must convert to Double or Decimal. Anything else marks argument 0
            // invalid.
            if (TypeConverter.CanConvert(Types[0], typeof(Decimal)))
            {
                // validate all other arguments
                for (Int32 i = 1; i <= Types.GetUpperBound(0); i++)
                {
                    if (!TypeConverter.CanConvert(Types[i], typeof(Decimal)))
                    {
                        ret = false;
                        InvalidArgument = i;
                        break;
                    }
                }
            }
            else if (TypeConverter.CanConvert(Types[0], typeof(Double)))
            {
                // validate all other arguments
                for (Int32 i = 1; i <= Types.GetUpperBound(0); i++)
                {
                    if (!TypeConverter.CanConvert(Types[i], typeof(Double)))
                    {
                        ret = false;
                        InvalidArgument = i;
                        break;
                    }
                }
            }
            else if (Types.GetUpperBound(0) == 0 && Types[0].IsArray == true)
            {
                if (!TypeConverter.CanConvert(Types[0].GetElementType(), typeof(Double)) && !TypeConverter.CanConvert(Types[0].GetElementType(), typeof(Decimal)))
                {
                    ret = false;
                    InvalidArgument = 0;
                }
            }
            else
            {
                ret = false;
                InvalidArgument = 0;
            }

			return ret;
		}
		
		public override Object Evaluate(Object[] Values)
		{
            // Return either a sum value or DBNull as a logical value of sum of DBNull's is DBNull.
            System.Type returnType = Values.GetValue(0).GetType();
            // The runtime type of the first value chooses the accumulator, and later values are
            // converted to it. DBNull values are skipped; only when every value is DBNull is
            // DBNull returned, so SUM(1.5m, DBNull, 2m) is 3.5m. A leading DBNull sends the sum
            // down the Double path.
            if (returnType.Equals(typeof(Decimal)))
            {
                Decimal retVal = new Decimal(0);
                Boolean allNull = true;

                for (Int32 i = 0; i <= Values.GetUpperBound(0); i++)
                {
                    Object o = Values.GetValue(i);
                    if (!Convert.IsDBNull(o))
                    {
                        allNull = false;
                        retVal = retVal + Convert.ToDecimal(o);
                    }
                }

                return allNull ? (object)DBNull.Value : retVal;
            }
            else
            {
                Double retVal = 0;
                Boolean allNull = true;

                for (Int32 i = 0; i <= Values.GetUpperBound(0); i++)
                {
                    Object o = Values.GetValue(i);
                    if (!Convert.IsDBNull(o))
                    {
                        allNull = false;
                        retVal = retVal + Convert.ToDouble(o);
                    }
                }

                return allNull ? (object)DBNull.Value : retVal;
            }

		}

        /// <summary>
        /// Returns false for any inputs, while Evaluate itself returns DBNull when every value is
        /// DBNull.
        /// </summary>
        public override Boolean IsNullable(Object[] Values) { return false; }

        public override Boolean UnfoldArray { get { return true; } }

        /// <summary>
        /// The linear form is the PolynomLinear sum of all the parameter polynomials.
        /// </summary>
        public override PolynomLinear Linearize(List<PolynomLinear> aParams)
        {
            return PolynomLinear.Sum(aParams);
        }
    }    
}
