using UnityEngine;

/// <summary>
/// A zone of the scene that the player can click to do the actions of its scene state.
/// </summary>
public class SceneZoneGfx : MonoBehaviour
{
	public string zone_name;
	/// <summary>
	/// The zone's name label, shown while the zone is highlighted.
	/// </summary>
	public GameObject zone_name_go;
	public SceneData linked_scene_state;
	public bool zone_enabled = true;
	public bool is_idle_zone;

	/// <summary>
	/// Links the zone's animation on the same object back to the zone.
	/// </summary>
	public void Start()
	{
		GameAnimationGfx gfx = GetComponent<GameAnimationGfx>();
		if (gfx != null)
			gfx.zone_link_back = this;
	}
}
