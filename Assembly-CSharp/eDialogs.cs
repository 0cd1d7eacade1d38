/// <summary>
/// Four dialog values: Success, Crashed, TimeOver and Paused.
/// </summary>
public enum eDialogs
{
	Success,
	Crashed,
	TimeOver,
	Paused
}
