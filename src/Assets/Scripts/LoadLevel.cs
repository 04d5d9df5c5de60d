/*
 * Runs a loading screen that loads the scene named by the loadlevel preference in the background
 * and holds it inactive. Meanwhile it animates a time-driven progress bar and a pulsing prompt,
 * and at 100 shows the start button so StartScene can activate the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour {

	AsyncOperation AsOp;
	private float loading_progress;
	private int Round_load;
	public Text Progress;
	public Text EndTextProgress;
	public Button StartGameButton;
	public Image ProgressImage;
	
	private float timer;

	public Text Title1;
	public Text Title2;

	public GameObject Partners;
	private bool transperent = true;
	private int transperent_value = 255;

	void Start () {
		// Resets the time scale so the Time.deltaTime-driven animation below advances even if time
		// was frozen at zero.
		Time.timeScale = 1;

		Title1.text = "" + Lang.mess ["title_progress"];
		Title2.text = "" + Lang.mess ["game_name"];
		EndTextProgress.text = "" + Lang.mess ["pleasetouchscreen"] + "...";
		if (PlayerPrefs.HasKey ("start_game_load"))
		{
			Partners.SetActive(true);
			PlayerPrefs.DeleteKey("start_game_load");
		}

		AsOp = Application.LoadLevelAsync(PlayerPrefs.GetString("loadlevel"));
		// Keeps the loaded scene from activating until StartScene is called.
		AsOp.allowSceneActivation = false;
	}

	public void StartScene()
	{
		AsOp.allowSceneActivation = true;
	}

	void Update () {
		timer += Time.deltaTime;

		if (timer >= 0.05f) {
			timer = 0;
			if (transperent) {
				// Alpha steps by 10 every 0.05 s, from 255 down to 45, then back up to 245, so it
				// stays within byte range.
				transperent_value -= 10;
				if (transperent_value < 50) {
					transperent = false;
				}	
				EndTextProgress.color = new Color32 (99, 52, 41, (byte)transperent_value);
			} else {
				transperent_value += 10;
				if (transperent_value > 240) {
						transperent = true;
				}
				EndTextProgress.color = new Color32 (99, 52, 41, (byte)transperent_value);
			}
		}

		if (loading_progress <= 100) 
		{
			// The bar follows elapsed time, not AsOp.progress: at 25 per second it reaches 100
			// after about 4 seconds.
			loading_progress += Time.deltaTime*25;
			Round_load = Mathf.RoundToInt(loading_progress);
		}

		if(Round_load >= 100)
		{
			StartGameButton.gameObject.SetActive(true);
			Progress.gameObject.SetActive(false);
		}

		if (AsOp != null)
		{
			ProgressImage.fillAmount = loading_progress/100;
			Progress.text = "" + Round_load + "%";
		}
	}
}
