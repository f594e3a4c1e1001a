/// <summary>
/// Item bonus kinds; ItemOptionData builds localization keys from these names.
/// </summary>
public enum ItemOptionType {
	BullsShot,
	WindDecrease,
	ShakeDecrease,
	ExtendArrow,
	AimTimeExtend,
	Range,
}
