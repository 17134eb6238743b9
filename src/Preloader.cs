/*
 * Marks that the game began in the preloader, runs game initialization and loads scene1
 * asynchronously. OnMainGameLoaded returns at once when the game did not start here.
 */
using UnityEngine;

public class Preloader : MonoBehaviour {
    private static Preloader me;
    private static bool _started_from_preloader = false;
    // Use this for initialization
    public void Start()
    {
        _started_from_preloader = true;
        me = this;
        GameInitializer.Init();

        Application.LoadLevelAsync("scene1");
        


    }


    public static void OnMainGameLoaded()
    {
        if (!_started_from_preloader)
        {
            return;
        }

       

    }

   

}
