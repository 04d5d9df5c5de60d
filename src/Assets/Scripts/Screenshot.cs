/*
 * Takes in-game screenshots, saves them to the device gallery and shows a preview that can be
 * shared. ScreenShot starts the Wait coroutine, which hides the driving controls, shows the
 * watermark, captures the finished frame and hands it to the gallery. OnImageSaved then shows the
 * preview, restores the controls and resets driving input. NewScreenshot holds the latest capture,
 * used by both the preview and Share.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Screenshot : MonoBehaviour {

	public GameObject ScreenshotBtn;
	public GameObject CanvasControlObj;
	public Image ScreenShotImg;
	public GameObject CanvasScreenshot;
	public GameObject Watermark;
	private Texture2D       NewScreenshot;
    public Text RandomTextScr;
    /// <summary>
    /// Set when the touch-drive object was deactivated here. GameObject.Find cannot find inactive
    /// objects, so wheel_obj keeps the reference needed to turn it back on.
    /// </summary>
    private bool wheel_control;
    private GameObject wheel_obj;

    void Start () {
		}
	
	public void OpenURL (string action){
		Application.OpenURL("" + action);
	}
	
	/// <summary>
	/// Names shorter than three characters, including the default empty string, are passed on as
	/// empty.
	/// </summary>
	public void Share(string app_name = ""){
		if(app_name.Length >= 3){
			AndroidSocialGate.StartShareIntent("" + Lang.mess["title_share"], "" + Lang.mess["text_share"], NewScreenshot, "" + app_name);
		}else{
			AndroidSocialGate.StartShareIntent("" + Lang.mess["title_share"], "" + Lang.mess["text_share"], NewScreenshot, "");
		}
	}

	public void ObjButton (bool enable){
        CanvasControlObj.SetActive(!enable);
		CanvasScreenshot.SetActive(enable);
		Watermark.SetActive(enable);
        // Game time is set running whether the screenshot canvas is being opened or closed.
        Time.timeScale = 1;

        if (enable == true)
        {
            if (GameObject.Find("_RGKTouchDriveManager"))
            {
                wheel_obj = GameObject.Find("_RGKTouchDriveManager");
                wheel_control = true;
                wheel_obj.SetActive(false);
            }
        }
        else
        {
            if(wheel_control == true)
            {
                wheel_control = false;
                wheel_obj.SetActive(true);
            }
        }
    }

	//Кнопка скриншота
	public void ScreenshotMod (bool enable){
		ScreenshotBtn.SetActive(enable);
	}

	
	// Update is called once per frame
	void Update () {
        
    }

	IEnumerator Wait () {
		CanvasControlObj.SetActive(false);
        if (GameObject.Find("_RGKTouchDriveManager"))
        {
            wheel_control = true;
            wheel_obj = GameObject.Find("_RGKTouchDriveManager");
            wheel_obj.SetActive(false);
        }

        Watermark.SetActive (true);

        // Waits until rendering ends, so ReadPixels copies a frame with the controls hidden and
        // the watermark shown.
        yield return new WaitForEndOfFrame();
        
		int width = Screen.width;
        int height = Screen.height;
		
		// The previous capture is destroyed before a new texture is allocated.
		Destroy(NewScreenshot);
		NewScreenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
        NewScreenshot.ReadPixels (new Rect(0, 0, width, height), 0, 0);
		NewScreenshot.Apply ();
		
		// Subscribed for each capture; OnImageSaved removes the subscription itself.
		AndroidCamera.instance.OnImageSaved += OnImageSaved;
	    AndroidCamera.instance.SaveImageToGallery(NewScreenshot, "Screenshot");
		
	}
	
	
	public void  ResetInput (){
		GameObject.Find("MAIN").GetComponent<ControlMobileUI>().ThrottleDisable();
		GameObject.Find("MAIN").GetComponent<ControlMobileUI>().SteerDisable();
		// Handbrake is called only when handbrakeInputUI is false.
		if (ControlMobileUI.handbrakeInputUI == false) {
			GameObject.Find("MAIN").GetComponent<ControlMobileUI>().Handbrake();
		}
	}
	
	public void ScreenShot (){
		StartCoroutine(Wait());
	}
	
	void OnImageSaved(GallerySaveResult result) {
		AndroidCamera.instance.OnImageSaved -= OnImageSaved;
		if(result.IsSucceeded) {
		} else {
			AndroidMessage.Create("", "Error Screenshot #1");
		}
		
		// The preview is built whether or not the gallery save succeeded, with a centred pivot and
		// 100 pixels per unit.
		ScreenShotImg.sprite = Sprite.Create(NewScreenshot, new Rect(0, 0, NewScreenshot.width, NewScreenshot.height), new Vector2(0.5F, 0.5F), 100.0F); 
	    // Random.Range with integers excludes the maximum, so one of the captions rnd_scr_0 to
	    // rnd_scr_5 is picked.
	    RandomTextScr.text = "" + Lang.mess["rnd_scr_" + Random.Range(0,6)];
        CanvasScreenshot.SetActive(true);
		CanvasControlObj.SetActive(true);
        if (wheel_control == true)
        {
            wheel_control = false;
            wheel_obj.SetActive(true);
        }

        Watermark.SetActive (false);
		ResetInput();
    }

}
