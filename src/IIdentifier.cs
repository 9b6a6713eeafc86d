/*
 * Anything that an expression names: a function, a constant, a variable or an unknown name.
 */
namespace WELLATRO.Express.Pro {

	public interface IIdentifier {

		string Name {
			get;
		}
	}
}
