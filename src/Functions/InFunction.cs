/*
 * Implements the IN expression function, which tests whether a text value equals any item in a
 * list. The list comes either from the remaining arguments or from a single array argument.
 * Validate checks the types by hand instead of by position. Evaluate compares the items as text,
 * honoring the case-sensitivity flag, and skips DBNull items.
 */
namespace WELLATRO.Express.Pro.Functions
{
	using System;
	using WELLATRO.Express.Pro;
	using WELLATRO.Express.Pro.Constants;

	public class InFunction : Function 
	{
		public InFunction ()
		{
		}

		#region Properties Impl
		public override string Name
		{
			get
			{
				return "IN";
			}
		}

		public override string Syntax
		{
			get
			{
				return "IN(string_ItemToFind, string_ListItem1, string_ListItem2, ...)";
			}
		}

		public override string Description
		{
			get 
			{
				return "Looks for ItemToFind in the specified list of items. Returns true if item is found in the list, false otherwise.";
			}
		}

		public override GroupType Group
		{
			get 
			{
				return GroupType.Lookup;
			}
		}
		#endregion

		#region Methods Impl
		/// <summary>
		/// Two or more arguments are needed, and there is no upper limit.
		/// </summary>
		public override bool MultArgsSupported(int nCount)
		{
			bool m = false;
			if (nCount >= 2)
			{
				m = true;
			}
			return m;
		}

		public override Type GetReturnType(Type[] Types)
		{
			return typeof(bool);
		}

		public override bool Validate(Type[] Types, out int InvalidArgument)
		{
			InvalidArgument = -1;
			bool m = true;
			// The first argument must be a string; otherwise argument 0 is reported as invalid.
			if (Types[0].Equals(typeof(string)))
			{
				if (Types[1].Equals(typeof(string)))
				{
					// When the second argument is a string, every later one must be too. The first
					// non-string one is reported and the scan stops.
					for (int i = 2; i <= Types.GetUpperBound(0); i++)
					{
						if (!Types[i].Equals(typeof(string)))
						{
							m = false;
							InvalidArgument = i;
							break;
						}
					}
				}
				else if ((Types.GetUpperBound(0) == 1) 
					&& (Types[1].IsArray) && (!Types[1].GetElementType().Equals(typeof(string))))
				{
					// A lone array argument whose elements are not strings is reported as argument
					// 1. Any other second argument leaves the result true.
					m = false;
					InvalidArgument = 1;
				}
			}
			else
			{
				m = false;
				InvalidArgument = 0;
			}
			return m;
		}

		public override object Evaluate(object[] Values, bool IsCaseSensitive)
		{
			int i;
			bool m = false;
			Array arrItems;
			// A single array argument is searched directly, so IN(x, arr) matches against the
			// array's elements.
			if ((Values.GetUpperBound(0) == 1) && (Values[1].GetType().IsArray))
			{
				arrItems = (Array)Values[1];
			}				
			else
			{
				// Otherwise, every argument after the first is copied into a new array to form the
				// list.
				arrItems = new object[Values.Length - 1];
				Array.Copy (Values, 1, arrItems, 0, Values.Length - 1);
			}
			string s = Values[0].ToString();

			for (i = 0; i <= arrItems.GetUpperBound(0); i++)
			{
				// DBNull items are skipped, so they never match.
				if(!System.Convert.IsDBNull(arrItems.GetValue(i)))
				{
					// The ignoreCase flag is the inverse of IsCaseSensitive, so when case is
					// ignored, "b" matches "B" and the result is true.
					if (string.Compare(s, System.Convert.ToString(arrItems.GetValue(i)), 
						!IsCaseSensitive) == 0)
					{
						m = true;
						break;
					}
				}
			}
			return m;
		}		

		/// <summary>
		/// The result is treated as nullable only when the item being searched for is DBNull.
		/// </summary>
		public override bool IsNullable(object[] aValues)
		{
			bool m = false;
			if(System.Convert.IsDBNull(aValues.GetValue(0)))
			{
				m = true;
			}
			return m;
		}
		#endregion
	}
}
