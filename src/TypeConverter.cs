/*
 * Decides whether one primitive type widens implicitly to another. It returns true for identical
 * types and for the listed numeric widenings, and false for every other pair. The bitwise
 * operators use it to test operand types against double or decimal. AndOperator uses it with
 * runtime types against bool, where only bool itself matches.
 */
using System;

namespace WELLATRO.Express.Pro {

	public class TypeConverter {

		public TypeConverter () {

		}

		/// <summary>
		/// Each source type has one branch, and the first matching source returns its list of
		/// allowed destinations. Example: CanConvert(Int16, Double) hits the Int16 branch and
		/// returns true, while CanConvert(Double, Single) matches no branch and returns false.
		/// </summary>
		public static bool CanConvert (System.Type SourceType, System.Type DestinationType) {

			//With "DateTime" I don't work
			
			if (SourceType.Equals (DestinationType))
				return true;

			if (SourceType.Equals (typeof (Byte)))
				return (DestinationType.Equals (typeof (UInt16)) || DestinationType.Equals (typeof (Int16))
					|| DestinationType.Equals (typeof (UInt32)) || DestinationType.Equals (typeof (Int32))
					|| DestinationType.Equals (typeof (UInt64)) || DestinationType.Equals (typeof (Int64))
					|| DestinationType.Equals (typeof (float)) || DestinationType.Equals (typeof (double))
					|| DestinationType.Equals (typeof (decimal)));

			if (SourceType.Equals (typeof (SByte)))
				return (DestinationType.Equals (typeof (Int16)) || DestinationType.Equals (typeof (Int32))
					|| DestinationType.Equals (typeof (Int64)) || DestinationType.Equals (typeof (float))
					|| DestinationType.Equals (typeof (double)) || DestinationType.Equals (typeof (decimal)));

			if (SourceType.Equals (typeof (Int16)))
				return (DestinationType.Equals (typeof (Int32)) || DestinationType.Equals (typeof (Int64))
					|| DestinationType.Equals (typeof (float)) || DestinationType.Equals (typeof (double))
					|| DestinationType.Equals (typeof (decimal)));

			if (SourceType.Equals (typeof (UInt16)))
				return (DestinationType.Equals (typeof (UInt32)) || DestinationType.Equals (typeof (Int32))
					|| DestinationType.Equals (typeof (UInt64)) || DestinationType.Equals (typeof (Int64))
					|| DestinationType.Equals (typeof (float)) || DestinationType.Equals (typeof (double))
					|| DestinationType.Equals (typeof (decimal)));

			// A char widens to UInt16 and larger types, but never to Int16 or Byte.
			if (SourceType.Equals (typeof (char)))
				return (DestinationType.Equals (typeof (UInt16))
					|| DestinationType.Equals (typeof (UInt32)) || DestinationType.Equals (typeof (Int32))
					|| DestinationType.Equals (typeof (UInt64)) || DestinationType.Equals (typeof (Int64))
					|| DestinationType.Equals (typeof (float)) || DestinationType.Equals (typeof (double))
					|| DestinationType.Equals (typeof (decimal)));

			// Unlike the smaller integers, Int32 and UInt32 do not list float, so
			// CanConvert(Int32, Single) is false.
			if (SourceType.Equals (typeof (Int32)))
				return (DestinationType.Equals (typeof (Int64)) || DestinationType.Equals (typeof (double))
					|| DestinationType.Equals (typeof (decimal)));

			if (SourceType.Equals (typeof (UInt32)))
				return (DestinationType.Equals (typeof (UInt64)) || DestinationType.Equals (typeof (Int64))
					|| DestinationType.Equals (typeof (double)) || DestinationType.Equals (typeof (decimal)));

			// The 64-bit integers widen only to decimal, so they fail the double test in the
			// bitwise Validate methods but pass the decimal one.
			if (SourceType.Equals (typeof (Int64)))
				return (DestinationType.Equals (typeof (decimal)));

			if (SourceType.Equals (typeof (UInt64)))
				return (DestinationType.Equals (typeof (decimal)));

			if (SourceType.Equals (typeof (float)))
				return (DestinationType.Equals (typeof (double)));

			// Sources such as bool, string, decimal and double reach this line and match only
			// themselves.
			return false;
		}

		/// <summary>
		/// True for a type that widens to double or decimal: the numeric operand of arithmetic,
		/// of == and of a function's default argument check.
		/// </summary>
		internal static bool IsNumeric (System.Type SourceType) {
			return CanConvert (SourceType, typeof (double)) || CanConvert (SourceType, typeof (decimal));
		}

	}
}
