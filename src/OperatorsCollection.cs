/*
 * Typed wrapper over a read-only list of Operator objects. The list constructor copies the given
 * items once, yet the indexer setter still lets entries be replaced in place.
 */
using System.Collections;

namespace WELLATRO.Express.Pro {
	
	public class OperatorsCollection : ReadOnlyCollectionBase {

		internal OperatorsCollection () {

		}

		internal OperatorsCollection (IList list) {

			InnerList.AddRange (list);

		}

		public Operator this [int index] {
			get { return (Operator) InnerList[index]; }
                        set { InnerList[index] = value; }
		}

		/// <summary>
		/// Returns -1 when the operator is absent; matching uses Equals through ArrayList.
		/// </summary>
		public int IndexOf(Operator oper) {
			return InnerList.IndexOf(oper);
		}

		public bool Contains(Operator oper) {
			return InnerList.Contains(oper);
		}
	}
} 
