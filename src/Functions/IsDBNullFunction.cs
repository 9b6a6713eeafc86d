/*
 * Implements the IsDBNull expression function, which returns true when its single argument is
 * DBNull and false otherwise. It accepts almost any non-array type. It also declares that its own
 * result is never null, so a DBNull input yields a plain boolean.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using System.Collections.Generic;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;

	public class IsDBNullFunction : Function 
	{
		public IsDBNullFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "IsDBNull";
			}
		}

		public override string Syntax
		{
			get
			{
				return "IsDBNull(object)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Determines whether or not a given expression is of type DBNull.";
			}
		}

		public override GroupType Group
		{
			get 
			{
				return GroupType.Logical;
			}
		}
		#endregion

		#region Methods Impl
		public override bool MultArgsSupported(int nCount)
		{
			bool m = false;
			if (nCount == 1)
			{
				m = true;
			}
			return m;
		}

		public override Type GetReturnType(Type[] Types)
		{
			return typeof(bool);
		}

		/// <summary>
		/// Every type except object itself is a subclass of object, so an argument typed exactly as
		/// object is rejected. Array types are also rejected.
		/// </summary>
		protected override bool InputTypeSupported(Type Type, int Index)
		{
			bool m = false;
			if(Type.IsSubclassOf (typeof(System.Object))
				&& (!Type.IsArray))
			{
				m = true;
			}
			return m;
		}

		public override object Evaluate(object[] Values)
		{
			return System.Convert.IsDBNull(Values[0]);
		}

		/// <summary>
		/// Returns false even when the argument is DBNull, because detecting DBNull is the
		/// function's whole purpose.
		/// </summary>
		public override bool IsNullable(object[] aValues)
		{
			return false;
		}

		public override PolynomLinear Linearize(List<PolynomLinear> aParams)
		{
			return null;
		}
		#endregion		
	}
}
