/// <summary>
/// Resource kinds, one for each Unity asset type it names.
/// </summary>
public enum DCResourceType {
	GameObject,
	Sprite,
	Texture2D,
	Material,
}
