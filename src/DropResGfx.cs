/*
 * Shows resources gained or lost as on-screen effects and credits them to the character. A
 * resource is split into atoms, sorted, and each atom gets an instance of the cached prefab under
 * the UI root, placed from the shared drop point. Atoms the HUD describes fly as icons between the
 * drop point and the HUD fly point, toward the HUD for gains and out of it for losses, while hp
 * and energy atoms show a rising, fading label. Losses and hp/energy atoms are credited before
 * animating, flying gains by a delayed callback, and atoms neither path covered are credited at
 * the end. Instances destroy themselves when their sequences finish, or at once when nothing is
 * shown.
 */
using UnityEngine;
using System;
using System.Linq;

using DG.Tweening;

public class DropResGfx : MonoBehaviour
{
	private float _time_born;
	
	private const float TOTAL_LIFETIME = 1.5f;
	private const float DEFAULT_Z = 0f;
	public UILabel txt_label;
	public UI2DSprite sprite;
	public UI2DSprite back_sprite;
	public UI2DSprite sprite_sad;
	
	private Vector3 _target;
	
	/// <summary>
	/// Shared start position for every Create call; it is copied into a local first, so the
	/// per-atom shifts never change it.
	/// </summary>
	public static Vector3 drop_res_point;
	
	protected Vector3? custom_fly_point = null;

	private static DropResGfx _prefab = null;


	public static void Create(GameRes res, float tierd_k, Vector3? custom_fly_destination = null, bool horizontal_shift = true)
	{
		var list = res.ToAtomList(tierd_k);

		var drop_point = drop_res_point;
		
		int horis_shift = 0;

		// Ascending order by GetSortingN; List.Sort is unstable, so atoms with equal keys may come
		// out in any order.
		list.Sort((x, y) =>
			{
				int xx = x.GetSortingN();
				int yy = y.GetSortingN();

				if (xx == yy)
					return 0;

				if (xx > yy)
					return 1;

				return -1;
			});

		foreach(var r in list)
		{
			var point = drop_point;
			
			// Each loss is offset by a growing shift: the first at +0, the second at +20, the
			// third at +40, on top of any shift gains have added.
			if (r.value < 0 && horizontal_shift)
			{
				point.x += horis_shift;
				horis_shift += 20;
			}

			bool flown = Create(r, point, custom_fly_destination);
			// Only gains that actually flew push the next atom 20 to the right; without
			// horizontal_shift every atom steps 20 up instead.
			if (horizontal_shift && flown && r.value > 0)	
				drop_point.x += 20;

			if (!horizontal_shift)
				drop_point.y += 20;
		}
	}

	//если вернет true, значит, показался летящий от добычи к показателю кружочек
	//false - если показалось всякое разное (числовые значения, хп, энергия)
	private static bool Create(GameResAtom res, Vector2 pos, Vector3? custom_fly_destination = null)
	{
		if (VHSConst.LOG_DROP_RES)
			Debug.Log("DropResGfx " + res);

		string string_res = res.ToString();
		bool is_really_small = false;

		// A '#' prefix or "_tired" in the type marks the atom small: it is destroyed at once and
		// never reported as flown to the caller.
		if (res.type.Length > 0 && res.type[0] == '#')
		{
			is_really_small = true;
		}

		if (res.type.Contains("_tired")) {
			is_really_small = true;
		}

		bool flown = false;

		// Getting destination point and the image to fly

		var desc = MainGame.me.gui_elements.hud.GetGameDropDescription(res.type);

		Vector3 start_point = new Vector3(pos.x, pos.y, DEFAULT_Z);
		Vector3 first_destination = Vector3.zero;

		var dr = UnityEngine.Object.Instantiate(prefab) as DropResGfx;
		
		dr.sprite_sad.gameObject.SetActive(false);

		dr.name = "DropRes " + string_res;
		dr.gameObject.transform.parent = MainGame.me.ui_root.gameObject.transform;
		dr.transform.localScale = Vector3.one;
		
		// The fill is split between the two sprites, e.g. fill 0.3 gives back 0.7 and front 0.3.
		dr.back_sprite.fillAmount = 1f - res.fill;
		dr.sprite.fillAmount = res.fill;
		
		bool res_added = false;
		
		if (MainGame.me.gui_elements.fight_scene.IsShown())
			dr.txt_label.bitmapFont = MainGame.me.gui_elements.small_bold_font_calc.bitmapFont;

		
		bool plus = res.value >= 0;

		// desc is null for types the HUD has no fly point for; such atoms get no icon.
		if (desc != null)
		{
			first_destination = custom_fly_destination ?? desc.fly_point.transform.position;
			flown = true;
			
			// Если это -smth то летящая точка это и есть start_point
			// исходная точка летит к HUDу
			if (!plus)
			{
				// Losses swap the endpoints: t0 is the drop point in world space, then the HUD
				// point is read back in local space as t1, so the icon starts at the HUD and flies
				// to the drop point.
				dr.transform.localPosition = start_point;

				var t0 = dr.transform.position;

				dr.transform.position = first_destination;

				var t1 = dr.transform.localPosition;

				first_destination = t0;
				start_point = t1;
			}
		}
		
		dr.transform.localPosition = start_point;
		dr.txt_label.text = res.GetDropResDescription();
		
		

		bool is_core_int = res.type == GameRes.ResType.fight_hp.ToString() || res.type == GameRes.ResType.fight_energy.ToString(); 
		var seq = DOTween.Sequence();

		// Losses and hp/energy are credited before the animation starts.
		if ( !plus || is_core_int )
		{
			// add mood point before animation to hide mood sad
			// add char res
			MainGame.save.ch.AddCharRes(res);
			res_added = true;

		}

		//показывает описание предмета +1
		if (flown)
		{
			// Stat gains show the sad overlay while mood is 50 or less.
			if (res.type == "_str" || res.type == "_agl" || res.type == "_stm" ) {
				if (MainGame.save.ch.char_res.Get(GameRes.ResType._mood) <= 50f) {
					dr.sprite_sad.gameObject.SetActive(true);
				}
			}

			dr.sprite.sprite2D = EasySpritesCollection.GetSprite(desc.sprite_name);
			dr._target = first_destination;
			// Start at 0.2 scale, or -0.2 for losses, so lost icons appear mirrored while DOScale
			// grows them to 1 over one second.
			dr.transform.localScale = Vector3.one * 0.2f * ((plus) ? 1 : -1) ;
			
			// Timeline: a 1s lift of 0.3 (a drop for losses), then a 2s move to the target, then
			// DestroyMe at 3s.
			seq.Append(dr.transform.DOMoveY(dr.transform.position.y + 0.3f * ((plus) ? 1 : -1), 1).SetEase(Ease.InOutQuad));
			seq.Append(dr.transform.DOMove(dr._target, 2).SetEase(Ease.InCubic));
			seq.onComplete += dr.DestroyMe;

			dr.transform.DOScale(Vector3.one, 1).SetEase(Ease.InBounce);
			
			
			// Reassigning seq leaves the earlier sequence playing; this one waits 2.5s and fades
			// the icon over 0.5s, ending as the move ends.
			seq = DOTween.Sequence();
			seq.AppendInterval(2.5f);
			seq.Append(DOTween.To(() => dr.sprite.alpha, (a) => dr.sprite.alpha = a, 0f, 0.5f));

			// A third sequence: for gains it credits the resource and redraws the HUD at 2.6s,
			// just before the icon arrives at 3s.
			seq = DOTween.Sequence();
			seq.AppendInterval(2.6f);

			if (plus)
			{
				// add char res
				res_added = true;
				
				seq.AppendCallback(() =>
				{
					MainGame.save.ch.AddCharRes(res);
					MainGame.me.gui_elements.RedrawHUD();
				});
			}
			
			seq.Append(dr.transform.DOScale((Vector3.one * 3), 1).SetEase(Ease.InSine));
		}

		//показывает изменение параметра
		if (is_core_int)
		{
			// If the atom also flew, this rise is appended to the third sequence after its scale;
			// otherwise seq is the fresh empty one and the rise starts at once. The label fades
			// separately over 2s.
			seq.Append(dr.transform.DOMoveY(dr.transform.position.y + 1, 3).SetEase(Ease.Unset));
			seq.onComplete += dr.DestroyMe;
			

			DOTween.To(() => dr.txt_label.alpha, (a) => dr.txt_label.alpha = a, 0f, 2f);
		}


		// The label shows only for hp/energy and the icon only when it flies.
		NGUITools.SetActive(dr.txt_label.gameObject, is_core_int);
		NGUITools.SetActive(dr.sprite.gameObject, flown);

		// Fallback credit for atoms that neither path above credited.
		if (!res_added)
			MainGame.save.ch.AddCharRes(res);

		//Если это время или мелкая хуйня, которая не анимируется, удалить сразу
		// An atom that shows neither its text nor a flying icon is removed at once too.
		if (res.type == "_time" || is_really_small || (!flown && !is_core_int))
		{
			// Deactivate first because Destroy only takes effect at the end of the frame.
			dr.gameObject.SetActive(false);
			Destroy(dr.gameObject);
		}

		// The caller uses true to shift the next drop point.
		return flown && !is_really_small;
	}

	private static DropResGfx prefab
	{
		get
		{
			// Loaded once and cached; if the load finds nothing, it is tried again on the next
			// access.
			if (_prefab == null)
				_prefab = Resources.Load<DropResGfx>("drop_res");

			return _prefab;
		}
	}

	private void Start()
	{				
		_time_born = GJCommons.GetTicksInSeconds();
	}

	private void DestroyMe()
	{
		Destroy(gameObject);
	}

	private void Update()
	{
	}
	
	public static void DestroyAllDropRes()
	{
		// FindObjectsOfType skips inactive objects, so deactivated drops are not collected here.
		var all = MonoBehaviour.FindObjectsOfType<DropResGfx>();
		foreach(var drpg in all)
		{
			drpg.DestroyMe();
		}
	}
}
