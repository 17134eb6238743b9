/*
 * Freezes the screen by rendering the main camera into a texture shown on a plane that follows the
 * camera, then wipes that image away. Init must run first, because it stores the static instance
 * that Freeze, UnFreeze and StartFade use and hides the object. StartFade takes the snapshot;
 * Update then skips one frame before advancing phase from 0 to 1. It feeds 1 - phase into the
 * shader's _Horiz value and calls the finish callback when the fade is done.
 */
using UnityEngine;

public class ScreenFreeze : MonoBehaviour {

    private static ScreenFreeze _me;

    public GameObject textured_plane;

    protected bool fading = false;
    protected GJCommons.VoidDelegate on_finish;
    protected float phase = 0.0f;
    public float speed = 3.5f;
    protected bool waiting_for_screenshot = false;
    protected bool need_screenshot = false;
    
    public void Init()
    {
        _me = this;
        
        gameObject.SetActive(false);
        _tex = new Texture2D(MyGUIRoot.GetScreenW(), MyGUIRoot.GetScreenH(), TextureFormat.RGB24,false);
        _tex.filterMode = FilterMode.Point;
    }

    Texture2D _tex;

    protected void TakeSnapshot()
    {
        // The size comes from the screen pixel dimensions divided by 10, and the negative x and y
        // scales flip the plane.
        transform.localScale = new Vector3(-MyGUIRoot.GetScreenW() / 10f, -1, MyGUIRoot.GetScreenH() / 10f);
        OnCameraReposition();
        // A new render texture is made for every snapshot and the previous one is destroyed. The
        // camera's original target is restored afterwards so normal drawing continues.
        RenderTexture tmp_sav = new RenderTexture(MyGUIRoot.GetScreenW(), MyGUIRoot.GetScreenH(), 32, RenderTextureFormat.ARGB32);
        tmp_sav.filterMode = FilterMode.Point;
         RenderTexture sav = MainGame.me.camera.targetTexture;
         MainGame.me.camera.targetTexture = tmp_sav;
         MainGame.me.camera.Render();
        


        MainGame.me.camera.targetTexture = sav;

        // Only a previous RenderTexture is destroyed, so any other texture set on the material is
        // kept.
        if (textured_plane.renderer.material.mainTexture is RenderTexture)
            Destroy(textured_plane.renderer.material.mainTexture);
      textured_plane.renderer.material.mainTexture = tmp_sav;
        textured_plane.renderer.material.SetFloat("_Horiz", 1.0f); 
    }

    protected void TakeScreenSnapshotAndShow(GJCommons.VoidDelegate on_done=null)
    {
        TakeSnapshot();


        gameObject.SetActive(true);
        fading = true;
        if (on_done != null)
        {
            on_done();
        }
    }

    public static void Freeze(GJCommons.VoidDelegate on_done = null)
    {
        OnCameraReposition();
        _me.TakeScreenSnapshotAndShow(on_done);
    }

    public static void UnFreeze()
    {
        _me.gameObject.SetActive(false);
    }

  
    public static void StartFade(bool open_from_right, GJCommons.VoidDelegate on_finish_delegate,bool do_screenshot = true)
    {
        _me.on_finish = on_finish_delegate;
        // _Sign sets the wipe direction: -1 when opening from the right, 1 otherwise.
        _me.textured_plane.renderer.material.SetFloat("_Sign", open_from_right ? -1.0f : 1.0f);
        _me.phase = 0.0f;
        _me.need_screenshot = do_screenshot;
        _me.waiting_for_screenshot = do_screenshot;
        // Only the Freeze path sets fading, so with do_screenshot false no new fade starts here.
        if (do_screenshot)
            Freeze();
    }


    public static void OnCameraReposition()
    {
        if (_me == null) return;
        
        Vector3 p=MainGame.me.transform.localPosition;
         // The position is floored to whole units, so the snapshot sits at integer coordinates
         // even when the camera lies between them.
         _me.transform.localPosition = new Vector3(Mathf.Floor(p.x), Mathf.Floor(p.y), _me.transform.localPosition.z);
    }

	
	// Update is called once per frame
	public void Update ()
    {
        if (!fading) return;
        OnCameraReposition();
        
        // The first frame after a snapshot is skipped, and the wipe starts on the next one.
        if (waiting_for_screenshot)
        {
            waiting_for_screenshot = false;
            return;
        }

        //do actual fading
        float d=Time.deltaTime*_me.speed;
	    // With the default speed of 3.5, phase reaches 1 after about 0.29 seconds whatever the
	    // frame rate.
	    phase += d;
        if (phase >= 1.0f)
        {
            //fade is done
            UnFreeze();
            fading = false;
            if (on_finish != null)
            {
                on_finish();
            }
        }
        else
        {
            textured_plane.renderer.material.SetFloat("_Horiz", 1.0f - phase);
        }

      
	}
}
