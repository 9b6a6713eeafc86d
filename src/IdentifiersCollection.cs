/*
 * Base of the collections of named items that the parser looks names up in. The lookup follows
 * the parser's case rule.
 */
using System;
using System.Collections;

namespace WELLATRO.Express.Pro {

	public abstract class IdentifiersCollection : CollectionBase {

		//constructor
		protected IdentifiersCollection () {

		}

		/// <summary>
		/// Returns the first item whose name matches, or null; with IsCaseSensitive false, "sin"
		/// finds SIN.
		/// </summary>
		internal IIdentifier Find (string Name, bool IsCaseSensitive) {

			foreach (IIdentifier item in List) {
				if (NamesEqual (item.Name, Name, IsCaseSensitive))
					return item;
			}
			return null;

		}

		/// <summary>
		/// The parser's case rule, shared with its matching of variables, aliases and word operators.
		/// </summary>
		internal static bool NamesEqual (string Name1, string Name2, bool IsCaseSensitive) {

			return string.Equals (Name1, Name2, IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

		}
	}
}
