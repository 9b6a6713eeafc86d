/*
 * Interval of DATEADD and DATEDIFF. The values are those of Microsoft.VisualBasic.DateInterval,
 * because both functions cast a number of this enum straight to it.
 */
namespace WELLATRO.Express.Pro.Constants
{
	public enum DateInterval
	{
		Year = 0,
		Quarter = 1,
		Month = 2,
		DayOfYear = 3,
		Day = 4,
		WeekOfYear = 5,
		Weekday = 6,
		Hour = 7,
		Minute = 8,
		Second = 9
	}
}
