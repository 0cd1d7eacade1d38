/// <summary>
/// The car camera's views, in the order the camera button steps through them.
/// </summary>
public enum eCameraAngles
{
	Normal,
	topview,
	steeringview,
	SmoothFollow
}
