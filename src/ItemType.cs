/*
 * The kinds of item that an expression tree node holds.
 */
namespace WELLATRO.Express.Pro {

	public enum ItemType {
		Literal,
		Constant,
		Variable,
		Function,
		Operator
	}
}
