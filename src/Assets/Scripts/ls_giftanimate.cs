/*
 * Shows a collectible gift and remembers for good whether it was taken. PlayerPrefs "ls_gift"
 * holds a flag string where the character at sort-1 belongs to this gift, so sort must lie from 1
 * to the string length. A gift already marked "1" is removed at Start. When the current car
 * touches it, the gift writes "1" into its slot and records an achievement step.
 */
using UnityEngine;

public class ls_giftanimate : MonoBehaviour {

	public int sort;
	private string str;
	
	// Use this for initialization
	void Start ()
	{
		gameObject.transform.FindChild ("elka_gift").GetComponent<Animation> ().Play ();

		if(!PlayerPrefs.HasKey("ls_gift"))
		{
			PlayerPrefs.SetString("ls_gift","00000");
		}
		
		str = PlayerPrefs.GetString("ls_gift");
		
		if(str.Substring (sort-1,1)=="1") 
		{
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.name == "Collider" && coll.transform.parent.parent.name == MainScript.curr_car.name) {
			str = PlayerPrefs.GetString ("ls_gift");
			// For example, sort 3 turns "00000" into "00100".
			str = str.Substring (0, sort - 1) + "1" + str.Substring (sort);
			PlayerPrefs.SetString ("ls_gift", str);
			
			print (str);

			Achievements.UnlockSteps("ACHIEVEMENT_ID_GIFTS");

			Destroy (this.gameObject);

		}
	}
}
