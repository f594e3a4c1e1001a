public static class DCConst {
	/// <summary>
	/// Coins per pile in the bonus round: 10, plus 5 for each round cleared.
	/// </summary>
	public static int GetBonusCoinPerPiles (int roundClearCount) {
		return 10 + 5 * roundClearCount;
	}
}
