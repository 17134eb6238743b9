/// <summary>
/// A button of the GUI, such as the prologue's skip button: hidden as a window is.
/// </summary>
public class SimpleButton : GUIWindow
{
}
