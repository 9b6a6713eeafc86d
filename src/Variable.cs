/*
 * Describes a variable that an expression may use: its name, the type of its value and whether it
 * is indexed. Parse takes these and hands back one VariableValue for each.
 */
using System;

namespace WELLATRO.Express.Pro {

	public class Variable : IVariable {

		private string m_sName;
		private Type m_oType;
		private VariableIndexing m_eIndexing;
		private AliasesCollection m_oAliases = new AliasesCollection ();

		//constructors
		public Variable (string Name, Type Type) : this (Name, Type, VariableIndexing.None) {

		}

		/// <summary>
		/// For an indexed variable, Type is the type of each value held under an index.
		/// </summary>
		public Variable (string Name, Type Type, VariableIndexing Indexing) {

			m_sName = Name;
			m_oType = Type;
			m_eIndexing = Indexing;

		}

		public string Name {
			get { return m_sName; }
		}

		public Type Type {
			get { return m_oType; }
		}

		public VariableIndexing Indexing {
			get { return m_eIndexing; }
		}

		public AliasesCollection Aliases {
			get { return m_oAliases; }
		}
	}
}
