using UnityEngine;

/// <summary>
/// Hunting round info panel: the same as the single one (the enlarger ad button hidden during the bonus time).
/// </summary>
public class RoundInfoHunting : RoundInfoSingle {
}
