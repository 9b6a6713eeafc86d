/*
 * Whether a variable holds one value, or a dictionary of values that the expression reads as
 * name[index].
 */
namespace WELLATRO.Express.Pro {

	public enum VariableIndexing {
		None,
		Indexed
	}
}
