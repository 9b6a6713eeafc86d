/*
 * First week of the year for DATEDIFF. The values are those of
 * Microsoft.VisualBasic.FirstWeekOfYear, to which DATEDIFF casts them by number.
 */
namespace WELLATRO.Express.Pro.Constants
{
	public enum FirstWeekOfYear
	{
		System = 0,
		Jan1 = 1,
		FirstFourDays = 2,
		FirstFullWeek = 3
	}
}
