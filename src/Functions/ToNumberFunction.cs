namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;
	using WELLATRO.Express.Pro.Exceptions;

	public class ToNumberFunction : Function 
	{
		public ToNumberFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "ToNumber";
			}
		}

		public override string Syntax
		{
			get
			{
				return "ToNumber(string)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Returns double.";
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
		public override Type GetReturnType(Type[] Types)
		{
			return typeof(double);
		}

		/// <summary>
		/// Only the first argument's type is checked here. A failure reports index 0.
		/// </summary>
		public override bool Validate(Type[] Types, out int InvalidArgument)
		{
			InvalidArgument = -1;
			bool m = true;
			if (!TypeConverter.CanConvert (Types[0], typeof(string)))
			{
				InvalidArgument = 0;
				m = false;
			}
			return m;
		}

		public override object Evaluate(object[] Values)
		{
			return System.Convert.ToDouble(Values[0]);
		}
		#endregion
	}
}
