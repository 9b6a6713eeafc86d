/*
 * Word form OR of OrOperator, inheriting everything from it except the operator type and the
 * displayed name.
 */
namespace WELLATRO.Express.Pro.Operators {
	public class OrBasicOperator : OrOperator {

		//constructor
		public OrBasicOperator () {

		}
 
		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.orBasicOperator;

		}
 
		public override string Name {
			get { return "OR"; }
		}

	}
}
