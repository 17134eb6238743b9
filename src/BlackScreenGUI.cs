using UnityEngine;
using DG.Tweening;

/// <summary>
/// A black screen with a text, over the whole game.
/// </summary>
public class BlackScreenGUI : MonoBehaviour
{
	private const float FADE_TIME = 0.5f;
	private const float TEXT_TIME = 2f;

	public UI2DSprite sprite;
	public UILabel txt_label;

	/// <summary>
	/// Darkens over FADE_TIME, calls on_max_dark at full dark and shows the text for TEXT_TIME,
	/// clears it and lightens over FADE_TIME, then hides and calls on_done.
	/// </summary>
	public void ShowText(string text, GJCommons.VoidDelegate on_done, GJCommons.VoidDelegate on_max_dark)
	{
		sprite.alpha = 0;
		txt_label.text = string.Empty;
		gameObject.SetActive(true);

		var seq = DOTween.Sequence();
		seq.Append(DOTween.To(() => sprite.alpha, (a) => sprite.alpha = a, 1f, FADE_TIME));
		seq.AppendCallback(() =>
		{
			txt_label.text = text;
			if (on_max_dark != null)
				on_max_dark();
		});
		seq.AppendInterval(TEXT_TIME);
		seq.AppendCallback(() => txt_label.text = string.Empty);
		seq.Append(DOTween.To(() => sprite.alpha, (a) => sprite.alpha = a, 0f, FADE_TIME));
		seq.AppendCallback(() =>
		{
			gameObject.SetActive(false);
			if (on_done != null)
				on_done();
		});
	}
}
