/*
 * Implements the DATEADD expression function, which moves a date by a count of intervals. The
 * engine uses MultArgsSupported and InputTypeSupported to check the arguments before Evaluate
 * runs. Evaluate turns the interval into either a checked whole number or a text code. It then
 * calls the matching Visual Basic DateAndTime.DateAdd overload and converts its argument errors to
 * the engine's own exception.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using System.Collections.Generic;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class DateAddFunction : Function 
	{
		public DateAddFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "DATEADD";
			}
		}

		public override string Syntax
		{
			get
			{
				return "DATEADD(interval, number, date)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns a Date value to which a specified time interval has been added.";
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
			return typeof(DateTime);
		}

		/// <summary>
		/// Position 0 accepts a number, a DateInterval value or text. Position 1 accepts any
		/// number, and position 2 accepts only a DateTime.
		/// </summary>
		protected override bool InputTypeSupported(Type Type, int Index)
		{
			bool m = false;
			switch (Index)
			{
				case 0:
					m = ((TypeConverter.CanConvert (Type, typeof(Decimal))) 
						|| (TypeConverter.CanConvert (Type, typeof(Double))) || Type.Equals(typeof(DateInterval)) || Type.Equals(typeof(string)));
					break;
				case 1:
					m = ((TypeConverter.CanConvert (Type, typeof(Decimal))) 
						|| (TypeConverter.CanConvert (Type, typeof(Double))));
					break;
				case 2:
					m = Type.Equals (typeof(DateTime));
					break;
			}
			return m;
		}

		public override object Evaluate(object[] Values)
		{
			// This text flag chooses both the parsing branch below and which DateAdd overload is
			// called later.
			bool bIsText = Values[0].GetType().Equals(typeof(string));

			double dInt = 0;
			string strInt = "";

			// A DateInterval value is used as its number directly, so it skips the whole-number
			// check.
			if (Values[0].GetType().Equals(typeof(DateInterval)))
			{
				dInt = System.Convert.ToDouble(Values[0]);
			}
			else
			{
				if(bIsText == false)
				{
				    // A numeric interval must be whole and a defined DateInterval value. For
				    // example, ToInt32 rounds 2.5 to 2, and because 2.0 differs from 2.5,
				    // InvalidArgumentException is thrown.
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


			double dVal = System.Convert.ToDouble (Values[1]);
			DateTime date = System.Convert.ToDateTime (Values[2]);

			// Any ArgumentException from DateAdd, including its ArgumentOutOfRangeException
			// subclass, is rethrown as the engine's ArgumentOutOfRangeException.
			try
			{
				if(bIsText == false)
				{
					// The checked number is cast through int to the Visual Basic interval enum.
					date = Microsoft.VisualBasic.DateAndTime.DateAdd((Microsoft.VisualBasic.DateInterval)(int)dInt, dVal, date);
				}
				else
				{
					date = Microsoft.VisualBasic.DateAndTime.DateAdd(strInt, dVal, date);
				}
			}
			catch (System.ArgumentException)
			{
				throw new WELLATRO.Express.Pro.Exceptions.ArgumentOutOfRangeException();
			}

			return date;
		}		

		/// <summary>
		/// Returns null, so DATEADD produces no linear polynomial.
		/// </summary>
		public override PolynomLinear Linearize(List<PolynomLinear> aValueStack)
		{
			return null;
		}
		#endregion
	}

}
