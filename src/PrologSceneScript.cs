/*
 * Skipping the prologue disables the prologue script component on the object found by name, hides
 * the skip button, removes all speech bubbles and returns to the house_1_kitchen location.
 */
using UnityEngine;

public class PrologSceneScript : MonoBehaviour {
    
    public static bool auto_start_prologue_after_init = false;
    // Use this for initialization
    public void Start()
    {
        if (MainGame.me != null) return;
       
     
       
    }

    public static void OnSkipPrologPressed()
    {
        GameObject script=GameObject.Find("prolog uscript");
        script.GetComponent<prolog_script_Component>().enabled=false;
        MainGame.me.gui_elements.skip_button.Hide();
        
        SpeechBubbleGUI.DestroyAllImmidiate();

        MainGame.me.ReturnFromMovie("house_1_kitchen");
       
       
    }


}
