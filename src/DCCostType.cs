/// <summary>
/// Cost kinds; each value is the tab index DCCostControl selects.
/// </summary>
public enum DCCostType {
	free,
	gold,
	dia,
	notAvailable,
}
