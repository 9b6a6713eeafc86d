/*
 * Identifies each built-in operator; the parser reads it for binding strength and the linear form
 * for the arithmetic it can carry.
 */
namespace WELLATRO.Express.Pro {

	public enum OperatorType {
		andOperator,
		andBasicOperator,
		orOperator,
		orBasicOperator,
		notOperator,
		notBasicOperator,
		bitwiseAndOperator,
		bitwiseInclusiveOrOperator,
		bitwiseExclusiveOrOperator,
		bitwiseCompliment,
		isEqualToOperator,
		plusOperator,
		minusOperator,
		minusModifier,
		multiplyOperator,
		divideOperator,
		powerOperator
	}
}
