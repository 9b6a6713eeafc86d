/*
 * A typed variable as the parser sees it: its indexing and the other names it may be written
 * under. Variable describes one, and VariableValue forwards to it.
 */
namespace WELLATRO.Express.Pro {

	public interface IVariable : ITypedIdentifier {

		VariableIndexing Indexing {
			get;
		}

		AliasesCollection Aliases {
			get;
		}
	}
}
