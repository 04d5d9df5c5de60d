/*
 * Configures a networked vehicle according to who owns its PhotonView. In Awake, the local
 * player's copy is left as is. A remote copy has its driving, audio, fuel and camera parts
 * removed, is made kinematic and is renamed "Player#" plus the owner id. Without the "multiplayer"
 * key, the component removes itself. In Start, a remote copy looks up its owner in the player list
 * and applies the wheel, rope and tuning values that ConnectInGame.OnJoinedRoom published as
 * custom properties.
 */
using UnityEngine;

public class ControllerMP : MonoBehaviour {
	
	public StateMP _StateMP;
	/// <summary>
	/// Stays -1 until Awake reads the owner id.
	/// </summary>
	public int player_id = -1;
	// Use this for initialization
	void Awake () {
		// Only the key's presence matters here, not its value.
		if (PlayerPrefs.HasKey ("multiplayer")) {
			player_id = GetComponent<PhotonView> ().ownerId;
			if (GetComponent<PhotonView> ().isMine) {
				_StateMP = StateMP.MyPlayer;
			} else {
				_StateMP = StateMP.OtherPlayer;
				CleanMPObject ();
				SetNameObj (player_id);
			}
		} else {
			Destroy (GetComponent<ControllerMP> ());
		}
	}
	void Start(){
		if (_StateMP == StateMP.OtherPlayer) {
			// The owner is matched by comparing ownerId with each player's ID. The casts unbox, so
			// each property must be stored as an int; a missing key yields null and the cast
			// throws.
			for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
				if (GetComponent<PhotonView> ().ownerId == PhotonNetwork.playerList [i].ID) {
					// Wheel id 19 skips SetWheel and leaves the model's own wheels, while the rope
					// is still applied in both branches.
					if((int)PhotonNetwork.playerList [i].customProperties ["wheel"] != 19){
						SetWheel ((int)PhotonNetwork.playerList [i].customProperties ["wheel"],(int)PhotonNetwork.playerList [i].customProperties ["car_id"]);
						SetRope((int)PhotonNetwork.playerList [i].customProperties ["rope"]);
					} else {
						SetRope((int)PhotonNetwork.playerList [i].customProperties ["rope"]);
					}
					SetTuning ((int)PhotonNetwork.playerList [i].customProperties ["tuning"],(int)PhotonNetwork.playerList [i].customProperties ["car_id"]);
				}
			}
		}
	}
	public void CleanMPObject(){
		// Cars lose their EVP vehicle scripts and several child objects; other types lose only the
		// tank controller and fuel tank. Both become kinematic so physics no longer moves them.
		if (GetComponent<InfoCar> ()._TypeCar == TypeCar.Car) {
			Destroy (GetComponent<EVP.VehicleAudio> ());
			Destroy (GetComponent<EVP.VehicleStandardInput> ());
			Destroy (GetComponent<EVP.VehicleTireEffects> ());
			Destroy (GetComponent<EVP.VehicleController> ());
			Destroy (GetComponent<FuelTank> ());
			Destroy (GetComponent<EVP.RigidbodyPause>());
			Destroy (gameObject.transform.FindChild ("Wheels").GetComponent<DirtOnWheel> ());
			Destroy(gameObject.transform.FindChild ("body/HandsPoints").gameObject);
			Destroy(gameObject.transform.FindChild ("body/Others/Smoke").gameObject);
			Destroy(gameObject.transform.FindChild ("body/Others/Headlights").gameObject);
			Destroy(gameObject.transform.FindChild ("body/SteeringWheelParent").gameObject);
			Destroy(gameObject.transform.FindChild ("body/Cameras").gameObject);
			Destroy(gameObject.transform.FindChild ("body/COG").gameObject);
			GetComponent<Rigidbody> ().isKinematic = true;
		} else {
			Destroy (GetComponent<RTCTankController> ());
			Destroy (GetComponent<FuelTank> ());
			GetComponent<Rigidbody> ().isKinematic = true;
		}
	}
	void SetNameObj(int _player_id){
		// SetWheel locates this object by this name through GameObject.Find, so the name must be
		// unique in the scene.
		transform.gameObject.name = "Player#"+_player_id;
	}
	public void SetWheel(int id_wheel, int car_id){
		// Car id 16 is skipped entirely.
		if (car_id != 16) {
			bool truck = false;
			// Negative ids clamp to 0 (for example, -3 becomes 0). Ids at or past the end of
			// Wheels return before anything changes.
			if(id_wheel <= 0){
				id_wheel = 0;
			}
			GameObject[] Wheels = GameObject.Find ("MAIN").GetComponent<MainScript> ().Wheels;
			GameObject[] WheelsTruck = GameObject.Find ("MAIN").GetComponent<MainScript> ().WheelsTruck;
			if (id_wheel >= Wheels.Length) {
				return;
			}
			string name_obj = gameObject.transform.gameObject.name;
			Vector3 scale;
			int wheels_count = GameObject.Find (string.Empty + name_obj + "/Wheels").transform.childCount;
			// Trucks with wheel id 0 use truck prefabs: children 0 and 1 get WheelsTruck[0] and
			// the rest get WheelsTruck[1].
			if (gameObject.GetComponent<InfoCar> ()._ClassCar == ClassCar.Truck && id_wheel == 0) {
				truck = true;
			}
			Object _scr_wheel = null;
			for (int i = 0; i < wheels_count; i++) {
				if (truck == true) {
					if (i <= 1) {
						_scr_wheel = (GameObject)Instantiate (WheelsTruck [0]);
					} else {
						_scr_wheel = (GameObject)Instantiate (WheelsTruck [1]);
					}
				} else {
					_scr_wheel = (GameObject)Instantiate (Wheels [id_wheel]);
				}
							// The prefab scale is read before parenting and reapplied afterwards.
							// Its x component also scales the slot's WheelCollider radius, so 0.5
							// with a scale of 1.2 becomes 0.6, and each further call multiplies
							// again.
							scale = ((GameObject)_scr_wheel).transform.localScale;
				if (gameObject.transform.FindChild ("Wheels/" + gameObject.transform.FindChild ("Wheels/").transform.GetChild (i).name + "/most")) {
					Destroy (gameObject.transform.FindChild ("Wheels/" + gameObject.transform.FindChild ("Wheels/").transform.GetChild (i).name + "/most").gameObject);
				}
				((GameObject)_scr_wheel).transform.parent = gameObject.transform.FindChild ("Wheels/" + gameObject.transform.FindChild ("Wheels/").transform.GetChild (i).name + "/mirror").transform;
				((GameObject)_scr_wheel).transform.localPosition = new Vector3 (0, 0, 0);
				// Even-indexed wheel children get the rotation built here, and odd ones get
				// identity.
				if (i % 2 == 0) {
					((GameObject)_scr_wheel).transform.localRotation = new Quaternion (0, 180, 0, 0);
				} else {
					((GameObject)_scr_wheel).transform.localRotation = Quaternion.identity;
				}
				((GameObject)_scr_wheel).transform.localScale = scale;
				((GameObject)_scr_wheel).transform.parent.parent.GetComponent<WheelCollider> ().radius = ((GameObject)_scr_wheel).transform.parent.parent.GetComponent<WheelCollider> ().radius * scale.x;
			}
			// Each spare-wheel slot is looked for under tuning5 first, then directly under tuning.
			// Spares always use Wheels[id_wheel], even when truck prefabs were chosen.
			if (gameObject.transform.Find ("body/tuning/tuning5/zapaska1")) {
				Zapaska (Wheels, id_wheel, "tuning5/zapaska1");
			} else {
				if (gameObject.transform.Find ("body/tuning/zapaska1")) {
					Zapaska (Wheels, id_wheel, "zapaska1");
				}
			}
			if (gameObject.transform.Find ("body/tuning/tuning5/zapaska2")) {
				Zapaska (Wheels, id_wheel, "tuning5/zapaska2");
			} else {
				if (gameObject.transform.Find ("body/tuning/zapaska2")) {
					Zapaska (Wheels, id_wheel, "zapaska2");
				}
			}
		}
	}

	void Zapaska(GameObject[] Wheels, int id_wheel, string dir){
		Object _wheel = (GameObject)Instantiate (Wheels [id_wheel]);
		Vector3 scale = ((GameObject)_wheel).transform.localScale;
		((GameObject)_wheel).transform.parent = gameObject.transform.Find("body/tuning/" + dir).transform;
		((GameObject)_wheel).transform.localPosition = new Vector3 (0, 0, 0);
		((GameObject)_wheel).transform.localRotation = Quaternion.identity;
		((GameObject)_wheel).transform.localScale = scale;
	}

	void SetTuning(int tuning_level, int car_id){
		bool car_drive = false;
		// Car 3 keeps only the matching level; other cars keep every level up to it. At level 3,
		// car 3 keeps tuning3 alone while other cars keep tuning1–3, and level 0 destroys all
		// five.
		if (car_id == 3) {
			car_drive = true;
		} else {
			car_drive = false;
		}
		// Destroy is deferred to the end of the frame, so later passes of this loop still find the
		// same children.
		for (int i = 0; i < 5; i++) {
			if(car_drive){
				for(int ii = 1; ii <= 5; ii++){
					if (ii == tuning_level) {
						gameObject.transform.Find ("body/tuning/tuning" + tuning_level).gameObject.SetActive (true);
					} else {
						Destroy (gameObject.transform.Find ("body/tuning/tuning" + ii).gameObject);
					}
				}
			} else {
				for (int ii = 1; ii <= 5; ii++) {
					if (ii <= tuning_level) {
						gameObject.transform.Find ("body/tuning/tuning" + ii).gameObject.SetActive (true);
					} else {
						Destroy (gameObject.transform.Find ("body/tuning/tuning" + ii).gameObject);
					}
				}
			}
		}
		// A portable fuel bank, when present, is switched on.
		if (gameObject.transform.Find ("FuelBankPortable")) {
			gameObject.transform.Find ("FuelBankPortable").GetComponent<FuelBankPortable> ().Active (true);
		}
	}

	void SetRope(int rope_id){
		// Rope ids of zero or below remove the rope objects, and positive ids keep them.
		if (rope_id <= 0) {
			Destroy (gameObject.transform.Find ("body/Others/RopeObjs").gameObject);
		}
	}

		// Update is called once per frame
	void Update () {
	}
}
