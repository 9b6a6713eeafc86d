/*
 * Implements the DATEDIFF expression function, which counts the intervals between two dates with
 * the Visual Basic DateAndTime.DateDiff. The interval is read as either a checked whole number or
 * a text code, in the same way as DATEADD. The optional fourth and fifth arguments set the first
 * day of the week and the first week of the year. Each must be whole and defined in its enum, and
 * each falls back to a fixed default when absent. The long result is narrowed to int before it is
 * returned.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using System.Collections.Generic;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class DateDiffFunction : Function 
	{
		public DateDiffFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "DATEDIFF";
			}
		}

		public override string Syntax
		{
			get
			{
				return "DATEDIFF(interval, date1, date2 [, firstdayofweek [,firstweekofyear]])";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns the number of intervals between two dates.";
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
		/// Accepts three to five arguments: the interval, two dates, and up to two week settings.
		/// </summary>
		public override bool MultArgsSupported(int nCount)
		{
			bool m = false;
			if (nCount >= 3 
				&& nCount <= 5)
			{
				m = true;
			}
			return m;
		}

		/// <summary>
		/// Both dates must be exactly DateTime. The week settings accept a number or their own enum
		/// type.
		/// </summary>
		protected override bool InputTypeSupported(Type Type, int Index)
		{
			bool m = false;
			switch (Index)
			{
				case 0:
					m = ((TypeConverter.CanConvert (Type, typeof(Double))) || Type.Equals(typeof(DateInterval)) || Type.Equals(typeof(string)));
					break;
				case 1:
				case 2:
					m = Type.Equals (typeof(DateTime));
					break;
				case 3:
					m = ((TypeConverter.CanConvert (Type, typeof(Double))) || Type.Equals(typeof(FirstDayOfWeek)));
					break;
				case 4:
					m = ((TypeConverter.CanConvert (Type, typeof(Double))) || Type.Equals(typeof(FirstWeekOfYear)));
					break;
			}
			return m;
		}

		public override Type GetReturnType(Type[] Types)
		{
			return typeof(int);
		}

		public override object Evaluate(object[] Values)
		{
			bool bIsText = Values[0].GetType().Equals(typeof(string));

			double dInt = 0;
			string strInt = "";

			if (Values[0].GetType().Equals(typeof(DateInterval)))
			{
				dInt = System.Convert.ToDouble(Values[0]);
			}
			else
			{
				if(bIsText == false)
				{
				    // A numeric interval must round-trip through ToInt32 unchanged and be defined
				    // in DateInterval. Otherwise InvalidArgumentException is thrown.
				    dInt = System.Convert.ToDouble(
									System.Convert.ToInt32(Values[0]));

				    // Check rounded number
				    if ((dInt.Equals(System.Convert.ToDouble(Values[0]))== false)
							|| (System.Enum.IsDefined(typeof(DateInterval), (DateInterval)(int)dInt) == false))
				    {
					    throw new InvalidArgumentException();
				    }
	
				}
				else
				{
    				strInt = System.Convert.ToString (Values[0]);
				}
			}

			double dDay;
			Microsoft.VisualBasic.FirstDayOfWeek firstDay;
			// First day of week
			if (Values.GetUpperBound(0) >= 3)
			{
				if (Values[3].GetType().Equals(typeof(FirstDayOfWeek)))
				{
					dDay = System.Convert.ToDouble(Values[3]);
				}
				else
				{
				    // This applies the same whole-number and defined-value check as the interval,
				    // here against FirstDayOfWeek. For example, 1.5 is rejected.
				    dDay = System.Convert.ToDouble(
									System.Convert.ToInt32(Values[3]));

				    // Check rounded number
				    if ((dDay.Equals(System.Convert.ToDouble(Values[3])) == false) 
							|| (Enum.IsDefined(
									typeof(FirstDayOfWeek), 
									(FirstDayOfWeek)(int) dDay) == false))
				    {
					    throw new InvalidArgumentException();
				    }
				}
				firstDay = (Microsoft.VisualBasic.FirstDayOfWeek)(int) dDay;
			}
			else
			{
				firstDay = Microsoft.VisualBasic.FirstDayOfWeek.Sunday;
			}

			Microsoft.VisualBasic.FirstWeekOfYear firstWeek;
			// First week of year
			if (Values.GetUpperBound(0) == 4)
			{
				double dWeek;
				if (Values[4].GetType().Equals(typeof(FirstWeekOfYear)))
				{
					dWeek = System.Convert.ToDouble(Values[4]);
				}
				else
				{
				    dWeek = System.Convert.ToDouble (
									System.Convert.ToInt32(Values[4]));

				    // Check rounded number
				    if ((dWeek.Equals(System.Convert.ToDouble(Values[4])) == false) 
							|| (Enum.IsDefined(
									typeof(FirstWeekOfYear), 
									(FirstWeekOfYear)(int) dWeek) == false))
				    {
					    throw new InvalidArgumentException();
				    }

				}
				firstWeek = (Microsoft.VisualBasic.FirstWeekOfYear)(int) dWeek;
			}
			else
			{
				firstWeek = Microsoft.VisualBasic.FirstWeekOfYear.Jan1;
			}


			DateTime dt1 = System.Convert.ToDateTime (Values[1]);
			DateTime dt2 = System.Convert.ToDateTime (Values[2]);

			long lDiff;
			try
			{
				if(bIsText == false)
				{
					// Both week settings are always passed, whatever the interval is.
					lDiff = Microsoft.VisualBasic.DateAndTime.DateDiff((Microsoft.VisualBasic.DateInterval)(int)dInt, dt1,dt2, 
							firstDay, firstWeek);
				}
				else
				{
					lDiff = Microsoft.VisualBasic.DateAndTime.DateDiff(strInt, dt1,dt2, 
						firstDay, firstWeek);
				}
			}
			catch (System.ArgumentException)
			{
				throw new WELLATRO.Express.Pro.Exceptions.ArgumentOutOfRangeException();
			}

			// The long count is narrowed outside the try. A count beyond the int range therefore
			// makes ToInt32 throw OverflowException instead of the engine exception.
			return System.Convert.ToInt32(lDiff);
		}

		/// <summary>
		/// Returns null, so DATEDIFF produces no linear polynomial.
		/// </summary>
		public override PolynomLinear Linearize(List<PolynomLinear> aValueStack)
		{
			return null;
		}
		#endregion
	}
}
