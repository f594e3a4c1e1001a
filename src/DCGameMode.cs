/// <summary>
/// Game modes; GameData.gameMode selects which season tables apply.
/// </summary>
public enum DCGameMode {
	single,
	dual,
	hunting,
	friend,
	elite,
}
