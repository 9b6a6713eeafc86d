/*
 * Implements the DATE expression function, which builds a DateTime from numeric parts. Every
 * argument is rounded to int and passed to the DateTime constructor. Invalid combinations come
 * back as the engine's ArgumentOutOfRangeException.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using System.Collections.Generic;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class DateFunction : Function 
	{
		public DateFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "DATE";
			}
		}

		public override string Syntax
		{
			get
			{
				return "DATE(int_year, int_month, int_day [, int_hour, int_minute, int_second])";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns a Date value representing a specified year, month, day, hour, minute, and second.";
			}
		}

		public override GroupType Group
		{
			get 
			{
				return GroupType.DateAndTime;
			}
		}
		#endregion

		#region Methods Impl
		/// <summary>
		/// Accepts only three arguments (a date) or six (a date with a time). Four or five
		/// arguments are rejected.
		/// </summary>
		public override bool MultArgsSupported(int nCount)
		{
			bool m = false;
			if ((nCount == 3)
				|| (nCount == 6))
			{
				m = true;
			}
			return m;
		}

		public override Type GetReturnType(Type[] Types)
		{
			return typeof(DateTime);
		}

		/// <summary>
		/// Every position accepts the same thing: any value convertible to Decimal or Double.
		/// </summary>
		protected override bool InputTypeSupported(Type Type, int Index)
		{
			return ((TypeConverter.CanConvert (Type, typeof(Decimal))) 
				|| (TypeConverter.CanConvert (Type, typeof(Double))));
		}

		public override object Evaluate(object[] Values)
		{
			DateTime dt;
			// An impossible part, such as month 13 or hour 24, makes the constructor throw. That
			// exception is rethrown as the engine's ArgumentOutOfRangeException.
			try
			{
				// ToInt32 rounds to the nearest even number, so 2.5 becomes 2 and 3.5 becomes 4.
				// No fraction reaches the constructor.
				int nYear = System.Convert.ToInt32 (Values[0]);

				int nMonth = System.Convert.ToInt32 (Values[1]);

				int nDay = System.Convert.ToInt32 (Values[2]);
				// An upper bound of 2 means exactly three arguments were given, so the time
				// defaults to midnight.
				if (Values.GetUpperBound(0) == 2)
				{
					dt = new DateTime (nYear, nMonth, nDay);
				}
				else
				{
					int nHour = System.Convert.ToInt32 (Values[3]);

					int nMinute = System.Convert.ToInt32 (Values[4]);

					int nSecond = System.Convert.ToInt32 (Values[5]);
					dt = new DateTime (nYear, nMonth, nDay, nHour, nMinute, nSecond);
				}
			}
			catch (System.ArgumentOutOfRangeException)
			{
				throw new WELLATRO.Express.Pro.Exceptions.ArgumentOutOfRangeException();
			}
			return dt;
		}

		public override PolynomLinear Linearize(List<PolynomLinear> aValueStack)
		{
			return null;
		}
		#endregion
	}
}
