/*
 * The groups that functions and constants are listed under.
 */
namespace WELLATRO.Express.Pro.Constants
{
	public enum GroupType
	{
		MathAndStat,
		Logical,
		Text,
		DateAndTime,
		Lookup,
		Custom
	}
}
