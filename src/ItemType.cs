/// <summary>
/// Item categories; equipping an item replaces the equipped one of its category.
/// </summary>
public enum ItemType {
	None,
	bow,
	arrow,
	bowString,
	quiver,
	glove,
	character,
}
