/*
 * Word form AND of the && operator, inheriting its validation and null-aware evaluation and
 * changing only the operator type and name.
 */
namespace WELLATRO.Express.Pro.Operators {
	public class AndBasicOperator : AndOperator {

		//constructor
		public AndBasicOperator () {

		}
 
		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.andBasicOperator;

		}
 
		public override string Name {
			get { return "AND"; }
		}

	}
}
