/*
 * First day of the week for DATEDIFF. The values are those of Microsoft.VisualBasic.FirstDayOfWeek,
 * to which DATEDIFF casts them by number.
 */
namespace WELLATRO.Express.Pro.Constants
{
	public enum FirstDayOfWeek
	{
		System = 0,
		Sunday = 1,
		Monday = 2,
		Tuesday = 3,
		Wednesday = 4,
		Thursday = 5,
		Friday = 6,
		Saturday = 7
	}
}
