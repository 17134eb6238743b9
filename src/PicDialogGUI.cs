using UnityEngine;

/// <summary>
/// A dialog with a picture.
/// </summary>
public class PicDialogGUI : GUIWindow
{
	/// <summary>
	/// The second answer's button, active when the dialog offers a choice.
	/// </summary>
	public UIButton btn_2;
}
