/*
 * The exceptions that the functions, operators, parser and linear form throw. Each evaluation
 * error has a parameterless constructor with a plain message; ParserException also carries the
 * position in the expression text where parsing failed.
 */
using System;

namespace WELLATRO.Express.Pro.Exceptions {

	/// <summary>
	/// Every type here derives directly from System.Exception, not from ArgumentException or
	/// ArithmeticException, so a handler must name these types or catch Exception, as the example
	/// program does. Messages are fixed text with no inner exception. Inside this namespace,
	/// ArgumentOutOfRangeException hides the System type of the same name, so ExpressionTree
	/// reaches it through a namespace alias. ParserException is the only type that carries data;
	/// the parser throws it for both syntax errors and type errors.
	/// </summary>
	public class ACosOutOfBoundsException : Exception {

		//constructor
		public ACosOutOfBoundsException () : base ("The argument of ACOS must lie between -1 and 1.") {

		}
	}

	public class ASinOutOfBoundsException : Exception {

		//constructor
		public ASinOutOfBoundsException () : base ("The argument of ASIN must lie between -1 and 1.") {

		}
	}

	public class ASecOutOfBoundsException : Exception {

		//constructor
		public ASecOutOfBoundsException () : base ("The argument of ASEC must not lie between -1 and 1.") {

		}
	}

	public class ACscOutOfBoundsException : Exception {

		//constructor
		public ACscOutOfBoundsException () : base ("The argument of ACSC must not lie between -1 and 1.") {

		}
	}

	public class ACotOfZeroException : Exception {

		//constructor
		public ACotOfZeroException () : base ("The argument of ACOT must not be zero.") {

		}
	}

	public class InfiniteTanException : Exception {

		//constructor
		public InfiniteTanException () : base ("The tangent of this angle is infinite.") {

		}
	}

	public class InfiniteCotException : Exception {

		//constructor
		public InfiniteCotException () : base ("The cotangent of this angle is infinite.") {

		}
	}

	public class InfiniteSecException : Exception {

		//constructor
		public InfiniteSecException () : base ("The secant of this angle is infinite.") {

		}
	}

	public class InfiniteCscException : Exception {

		//constructor
		public InfiniteCscException () : base ("The cosecant of this angle is infinite.") {

		}
	}

	public class InfiniteHTanException : Exception {

		//constructor
		public InfiniteHTanException () : base ("The hyperbolic tangent of this angle is infinite.") {

		}
	}

	public class InfiniteHCotException : Exception {

		//constructor
		public InfiniteHCotException () : base ("The hyperbolic cotangent of this angle is infinite.") {

		}
	}

	public class InfiniteHSecException : Exception {

		//constructor
		public InfiniteHSecException () : base ("The hyperbolic secant of this angle is infinite.") {

		}
	}

	public class InfiniteHCscException : Exception {

		//constructor
		public InfiniteHCscException () : base ("The hyperbolic cosecant of this angle is infinite.") {

		}
	}

	public class LnNegNumberException : Exception {

		//constructor
		public LnNegNumberException () : base ("The natural logarithm of a negative number is undefined.") {

		}
	}

	public class LnZeroException : Exception {

		//constructor
		public LnZeroException () : base ("The natural logarithm of zero is undefined.") {

		}
	}

	public class LogNegNumberException : Exception {

		//constructor
		public LogNegNumberException () : base ("The logarithm of a negative number is undefined.") {

		}
	}

	public class LogZeroException : Exception {

		//constructor
		public LogZeroException () : base ("The logarithm of zero is undefined.") {

		}
	}

	public class LogNegBaseException : Exception {

		//constructor
		public LogNegBaseException () : base ("The base of a logarithm must not be negative.") {

		}
	}

	public class LogZeroBaseException : Exception {

		//constructor
		public LogZeroBaseException () : base ("The base of a logarithm must not be zero.") {

		}
	}

	public class LogBaseEq1Exception : Exception {

		//constructor
		public LogBaseEq1Exception () : base ("The base of a logarithm must not be one.") {

		}
	}

	public class Log10NegNumberException : Exception {

		//constructor
		public Log10NegNumberException () : base ("The decimal logarithm of a negative number is undefined.") {

		}
	}

	public class Log10ZeroException : Exception {

		//constructor
		public Log10ZeroException () : base ("The decimal logarithm of zero is undefined.") {

		}
	}

	public class SqrtNegNumberException : Exception {

		//constructor
		public SqrtNegNumberException () : base ("An even root of a negative number is undefined.") {

		}
	}

	/// <summary>
	/// This is a separate type from System.DivideByZeroException, so a catch for that type or for
	/// ArithmeticException will not see it.
	/// </summary>
	public class DivisionByZeroException : Exception {

		//constructor
		public DivisionByZeroException () : base ("Division by zero.") {

		}
	}

	public class InvalidArgumentException : Exception {

		//constructor
		public InvalidArgumentException () : base ("Invalid argument.") {

		}
	}

	/// <summary>
	/// ExpressionTree throws this when an indexed variable's dictionary has no entry for the
	/// evaluated index. The index first passes through Convert.ToInt32, so an index of 2.6 looks up
	/// key 3, and a key that was never set fails here.
	/// </summary>
	public class ArgumentOutOfRangeException : Exception {

		//constructor
		public ArgumentOutOfRangeException () : base ("Argument out of range.") {

		}
	}

	public class NonLinearExpression : Exception {

		//constructor
		public NonLinearExpression () : base ("The expression is not linear.") {

		}
	}

	/// <summary>
	/// The position is written into the message as well, for example "Operand expected (position
	/// 2)", so printing only e.Message still shows where the error is.
	/// </summary>
	public class ParserException : Exception {

		/// <summary>
		/// Zero-based offset into the expression text. It can equal the text's length: parsing "1
		/// +" stops at the end with "Unexpected end of expression" at position 3. For unknown names
		/// it is the first occurrence of the first name found.
		/// </summary>
		private int m_nPosition;

		//constructor
		public ParserException (string Message, int Position) : base (Message + " (position " + Position + ")") {

			m_nPosition = Position;

		}

		/// <summary>
		/// Zero-based index in the expression text where the error was found.
		/// </summary>
		public int Position {
			// Read this value instead of parsing the number back out of Message.
			get { return m_nPosition; }
		}
	}
}
