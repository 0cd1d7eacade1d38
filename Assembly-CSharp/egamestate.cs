/// <summary>
/// Two game states, play and nonplay, and no others.
/// </summary>
public enum egamestate
{
	play,
	nonplay
}
