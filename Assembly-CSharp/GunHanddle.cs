using UnityEngine;

/// <summary>
/// The rifle on the player: zooms the player's camera and fires one shot along its view.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public float NormalFieldOfView = 60f;
	public float ZoomFieldOfView = 30f;

	private Camera aimCamera;
	private bool isZoomed;
	private float zoomLevel;

	void Start()
	{
		aimCamera = GetComponentInChildren<Camera>();
	}

	/// <summary>Switches between the normal and the zoomed view.</summary>
	public void Zoom()
	{
		isZoomed = !isZoomed;
		SetFieldOfView();
	}

	/// <summary>A higher level zooms further.</summary>
	public void ZoomAdjust(float level)
	{
		zoomLevel = level;
		SetFieldOfView();
	}

	void SetFieldOfView()
	{
		aimCamera.fieldOfView = isZoomed ? ZoomFieldOfView / (1 + zoomLevel) : NormalFieldOfView;
	}

	/// <summary>
	/// A bird not yet hit is killed, a hit on its "Head" child counting a head shot; a shot that
	/// hits no bird is a miss.
	/// </summary>
	public void Shoot()
	{
		RaycastHit hit;
		if (Physics.Raycast(aimCamera.transform.position, aimCamera.transform.forward, out hit))
		{
			bool isHead = hit.transform.name == "Head";
			Transform bird = isHead ? hit.transform.parent : hit.transform;
			CrowScript crow = bird.GetComponent<CrowScript>();
			SparrowScript sparrow = bird.GetComponent<SparrowScript>();
			if (crow != null || sparrow != null)
			{
				if (crow != null && !crow.IsBulletHit)
				{
					if (isHead)
						AppLevelData.Instance.IncreaseHeadShots();
					crow.IsBulletHit = true;
					crow.BirdHit();
				}
				else if (sparrow != null && !sparrow.is_bullet_hit)
				{
					if (isHead)
						AppLevelData.Instance.IncreaseHeadShots();
					sparrow.is_bullet_hit = true;
				}
				return;
			}
		}
		AppLevelData.Missed++;
	}
}
