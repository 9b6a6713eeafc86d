/*
 * A named item whose value has a known type, such as a constant or a variable.
 */
namespace WELLATRO.Express.Pro {

	public interface ITypedIdentifier : IIdentifier {

		System.Type Type {
			get;
		}
	}
}
