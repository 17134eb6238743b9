using UnityEngine;

/// <summary>
/// The game's GUI, on the root of the "gui" prefab.
/// </summary>
public class GUIElements : MonoBehaviour
{
	public HUD hud;
	public FightScene fight_scene;
	public PrefightGUI prefight;
	public PicDialogGUI pic_dialog;
	public SimpleButton skip_button;
	public BlackScreenGUI black_screen;
	/// <summary>
	/// A label whose font is the small bold one, lent to texts shown during fights.
	/// </summary>
	public UILabel small_bold_font_calc;

	public void RedrawHUD()
	{
		hud.Redraw();
	}
}
