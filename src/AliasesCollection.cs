/*
 * Other names under which an expression may refer to a variable. The parser matches them with the
 * same case rule as the variable's own name.
 */
using System.Collections;

namespace WELLATRO.Express.Pro {

	public class AliasesCollection : CollectionBase {

		//constructor
		internal AliasesCollection () {

		}

		public int Add (string alias) {

			return List.Add (alias);

		}

		public string this [int index] {
			get { return (string) List[index]; }
		}
	}
}
