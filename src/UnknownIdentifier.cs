/*
 * Records a name that has not been resolved, together with every position where it occurs. The
 * first position comes from the constructor and later ones are added through AddPosition, with
 * duplicates kept.
 */
using System.Collections;

namespace WELLATRO.Express.Pro {
	public class UnknownIdentifier : IIdentifier {

		private string m_sName;
		/// <summary>
		/// Holds the positions as boxed ints in the order they were added; the Position getter
		/// returns this same list, not a copy.
		/// </summary>
		private ArrayList m_aPosition = new ArrayList();

		public UnknownIdentifier (string name, int position) {

			m_sName = name;
			m_aPosition.Add (position);

		}

		public string Name {
			get { return m_sName; }
		}

		public ArrayList Position {
			get { return m_aPosition; }
		}

		public void AddPosition (int position) {
			m_aPosition.Add (position);
		}

	}


}
