/// <summary>
/// Screen aspect ratios the code can select: 4:3, 16:9 or 16:10.
/// </summary>
public enum aspectRatioEnum
{
	Ratio_4_by_3,
	Ratio_16_by_9,
	Ratio_16_by_10
}
