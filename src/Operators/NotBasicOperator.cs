/*
 * Word form NOT of the ! operator, inheriting validation and evaluation from NotOperator and
 * changing only the operator type and name.
 */
namespace WELLATRO.Express.Pro.Operators {
	public class NotBasicOperator : NotOperator {

		//constructor
		public NotBasicOperator () {

		}
 
		//overrides
		internal override OperatorType GetOperatorType () {

			return OperatorType.notBasicOperator;

		}
 
		public override string Name {
			get { return "NOT"; }
		}

	}
}
