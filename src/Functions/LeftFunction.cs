/*
 * Implements the LEFT expression function, which returns the first characters of a string. The
 * count is rounded to int and applied with Substring from position 0. Out-of-range counts become
 * the engine's ArgumentOutOfRangeException.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class LeftFunction : Function 
	{
		public LeftFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "LEFT";
			}
		}

		public override string Syntax
		{
			get
			{
				return "LEFT(string, nCount)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns the first (leftmost) nCount characters from a string.";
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
			if (nCount == 2)
			{
				m = true;
			}
			return m;
		}

		public override Type GetReturnType(Type[] Types)
		{
			return typeof(string);
		}

		/// <summary>
		/// The first argument must be exactly a string. The count may be any numeric type.
		/// </summary>
		protected override bool InputTypeSupported(Type Type, int Index)
		{
			bool m = false;
			switch (Index)
			{
				case 0:
					m = (Type.Equals(typeof (string)));
					break;
				case 1:
					m = ((TypeConverter.CanConvert (Type, typeof(Double))) 
						|| (TypeConverter.CanConvert (Type, typeof(Decimal))));
					break;
			}
			return m;
		}

		public override object Evaluate(object[] Values)
		{
			string s = System.Convert.ToString(Values[0]);

			// A fractional count is rounded by ToInt32, so 2.5 takes two characters and 3.5 takes
			// four.
			int nCount = System.Convert.ToInt32(Values[1]);

			try
			{
				// A negative count, or one longer than the string, makes Substring throw; for
				// example, 5 on "abc" throws. No clamping or padding is done.
				return s.Substring(0, nCount);
			}
			catch (System.ArgumentOutOfRangeException)
			{
				throw new WELLATRO.Express.Pro.Exceptions.ArgumentOutOfRangeException();
			}
		}				
		#endregion		
	}
}
