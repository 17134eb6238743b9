/*
 * Short-lived block or hit effect shown in fights. Create maps an animation name to a prefab held
 * by FightScene, ignores other names, and after a 0.01s timer spawns it at
 * CharacterAnimator.damage_fx_pos, mirrored and hue-shifted for the player. Each frame the
 * instance pushes its hue into every child sprite material, and it destroys itself once life_time
 * seconds have passed since Start.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class FightEffect : MonoBehaviour
{
	private float _start_time;

	public float life_time = 4f;

	protected float hue = 0f;
	public bool is_player = true;


	public void Start()
	{
		_start_time = GJCommons.GetTicksInSeconds();
	}

	public void Update()
	{
		if (GJCommons.GetTicksInSeconds() - _start_time > life_time)
		{
			this.enabled = false;
			NGUITools.Destroy(this.gameObject);
			return;
		}

		foreach (var sr in GetComponentsInChildren<SpriteRenderer>(true))
			sr.material.SetFloat("_HueShift", hue);
	}

	public static void Create(string anim_name, bool is_player)
	{
		FightEffect prefab = null;

		switch (anim_name)
		{
			case "block":
				prefab = FightScene.prefab_fx_block;
				break;
			case "get_hit":
				prefab = FightScene.prefab_fx_get_hit;
				break;
		}

		if (prefab == null)
			return;

		// The lambda reads damage_fx_pos when the timer fires, not when Create is called.
		GJTimer.AddTimer(0.01f, () => Create(prefab, CharacterAnimator.damage_fx_pos, is_player));
	}

	private static FightEffect Create(FightEffect prefab, Vector2 pos, bool is_player)
	{
		var fr = UnityEngine.Object.Instantiate(prefab) as FightEffect;
		fr.transform.position = new Vector3(pos.x, pos.y, -80f);
		// Player effects are flipped on x and shifted to hue 110; others keep hue 0.
		fr.transform.localScale = new Vector3(is_player ? -1 : 1, 1, 1);
		fr.hue = is_player ? 110 : 0;
		fr.is_player = is_player;

		return fr;
	}
}
