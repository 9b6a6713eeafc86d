/*
 * Implements the FORMAT expression function, which turns a number or date into text. It passes the
 * value and an optional style string to the Visual Basic Strings.Format and returns the result
 * unchanged.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using System.Collections.Generic;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class FormatFunction : Function 
	{
		public FormatFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "FORMAT";
			}
		}

		public override string Syntax
		{
			get
			{
				return "FORMAT(number, style)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns a string expression formatted according to instructions contained in a format string expression.";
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
		/// <summary>
		/// Accepts one argument (the value alone) or two (the value plus a style).
		/// </summary>
		public override bool MultArgsSupported(int nCount)
		{
			bool m = false;
			if (nCount == 1
				|| nCount == 2)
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
		/// The value may be numeric or a DateTime. The style must be exactly a string.
		/// </summary>
		protected override bool InputTypeSupported(Type Type, int Index)
		{
			bool m = false;
			switch (Index)
			{
				case 0:
					m = ((TypeConverter.CanConvert (Type, typeof(Decimal))) 
						|| (TypeConverter.CanConvert (Type, typeof(Double))) || Type.Equals(typeof(DateTime)));
					break;
				case 1:
					m = (Type.Equals(typeof (string)));
					break;
			}
			return m;
		}

		public override object Evaluate(object[] Values)
		{
			string s = "";

			// With a single argument, the style remains the initial empty string.
			if (Values.GetUpperBound(0) == 1)
			{
				s = System.Convert.ToString(Values[1]);
			}

			// Strings.Format interprets the style as Visual Basic named or user-defined format
			// codes.
			return Microsoft.VisualBasic.Strings.Format(Values[0], s);
		}

		public override PolynomLinear Linearize(List<PolynomLinear> aValueStack)
		{
			return null;
		}
		#endregion
	}
}
