/// <summary>
/// Tags that the scripts look objects up by, through ToString().
/// </summary>
public enum GameObjectTagName
{
	Glow
}
