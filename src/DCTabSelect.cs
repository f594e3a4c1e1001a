/// <summary>
/// A DCTab that adds no behaviour of its own.
/// </summary>
public class DCTabSelect : DCTab {
}
