using UnityEngine;

/// <summary>
/// The root of the loaded scene: its zones and its crowd.
/// </summary>
public class SceneRoot : MonoBehaviour
{
	public static SceneRoot me;

	/// <summary>
	/// How excited the crowd is, from 0 to 1.
	/// </summary>
	public float crowd_excitement = 0;

	public void Awake()
	{
		me = this;
	}

	/// <summary>
	/// The zone below the root with that zone_name, inactive ones too; null when there is none.
	/// </summary>
	public SceneZoneGfx GetZoneByName(string zone_name)
	{
		foreach (SceneZoneGfx zone in GetComponentsInChildren<SceneZoneGfx>(true))
		{
			if (zone.zone_name == zone_name)
				return zone;
		}
		return null;
	}

	public void ActivateCrowd(float amount)
	{
		crowd_excitement = Mathf.Min(1f, crowd_excitement + amount);
	}
}
