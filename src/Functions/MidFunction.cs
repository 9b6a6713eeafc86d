/*
 * Implements the MID expression function, which returns a substring using a zero-based start and a
 * length. Both numbers are rounded to int and passed straight to Substring. Range errors are
 * converted to the engine's ArgumentOutOfRangeException.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class MidFunction : Function 
	{
		public MidFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "MID";
			}
		}

		public override string Syntax
		{
			get
			{
				return "MID(string, nFirst, nCount)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns a substring of length nCount characters from a string, starting at position nFirst (zero-based).";
			}
		}

		public override GroupType Group
		{
			get 
			{
				return GroupType.Text;
			}
		}
		#endregion

		#region Methods Impl
		public override bool MultArgsSupported(int nCount)
		{
			bool m = false;
			if (nCount == 3)
			{
				m = true;
			}
			return m;
		}

		public override Type GetReturnType(Type[] Types)
		{
			return typeof(string);
		}

		protected override bool InputTypeSupported(Type Type, int Index)
		{
			bool m = false;
			switch (Index)
			{
				case 0:
					m = (Type.Equals(typeof (string)));
					break;
				case 1:
				case 2:
					m = ((TypeConverter.CanConvert (Type, typeof(Double))) 
						|| (TypeConverter.CanConvert (Type, typeof(Decimal))));
					break;
			}
			return m;
		}

		public override object Evaluate(object[] Values)
		{
			string s = System.Convert.ToString(Values[0]);

			// The start and the count are both rounded by ToInt32, so a start of 1.5 becomes 2.
			int nFirst = System.Convert.ToInt32(Values[1]);

			int nCount = System.Convert.ToInt32(Values[2]);

			try
			{
				// For example, "abcdef" with start 2 and count 3 gives "cde". A negative value, or
				// a start plus count past the end (such as 4 and 3 on "abcdef"), throws.
				return s.Substring(nFirst, nCount);
			}
			catch (System.ArgumentOutOfRangeException)
			{
				throw new WELLATRO.Express.Pro.Exceptions.ArgumentOutOfRangeException();
			}
		}				

		#endregion
	}
}
