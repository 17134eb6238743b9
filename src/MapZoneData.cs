/*
 * Balance record for a map zone; opening it may load a linked scene and may run a Lua snippet.
 */
using System;

[Serializable]
public class MapZoneData : BalanceBase {
	public string 	open_lua;
	public string 	linked_scene;

	public void OpenMapZone() {
		if (linked_scene != string.Empty) {
			// Hides the character while the linked scene loads; the handler added below shows it
			// again when the scene wakes.
			MainGame.save.ch.char_gfx.gameObject.SetActive(false); 
			LoadingScreen.LoadScene(linked_scene, LoadingScreen.FadeType.NoFade);
			DynamicScene.on_awaken += () => {
				MainGame.save.ch.char_gfx.gameObject.SetActive(true); 
			};
		}
		if (open_lua != string.Empty) {
			MainGame.me.ExecuteLua(open_lua);
		}
	}
}
