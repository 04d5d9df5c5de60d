/*
 * Attaches a trailer to a car through a CharacterJoint added to the car, locating the car by name
 * and its body/joint child. It also copies the car's cargo type to the trailer's MissionCar. In
 * multiplayer, Start picks the CarMP-tagged car whose PhotonView owner matches this trailer's,
 * falling back to the local current car; otherwise it uses the current car directly. Connecting
 * sets start, after which FixedUpdate keeps the wheel meshes on their colliders, and
 * DisconnectTrailer removes the joint and the trailer.
 */
using UnityEngine;
using EVP;

public class Trailer : MonoBehaviour {

	Vector3 vec3;
	Quaternion Qua3;
	CharacterJoint joint;

	public WheelCollider[] Wheels = new WheelCollider[2];
	public GameObject[] WheelsObj = new GameObject[2];
	public GameObject ConnectObj;
	bool start;

	public PhotonView photonView;
	Vector3 position;
	Quaternion rotation;

	void Start () 
	{

		// Stays true when no networked car shares this trailer's owner, which triggers the
		// fallback to the local car.
		bool _dis = true;
		if (MainScript.multiplayer) {

			photonView = GetComponent<PhotonView>();
			for (int i = 0; i < GameObject.FindGameObjectsWithTag ("CarMP").Length; i++) {
				GameObject car = GameObject.FindGameObjectsWithTag ("CarMP") [i];
				if (photonView.networkView.ownerId == car.GetComponent<PhotonView> ().networkView.ownerId) {
					ConnectTrailer (car.name);
					gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz = car.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz;
					gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().GryzActiveCarMP(true);
					_dis = false;
				}
			}
			if (_dis) {
				ConnectTrailer (MainScript.curr_car.name);
				gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz = MainScript.curr_car.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz;
				gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().GryzActiveCarMP(true);
			}

		} else {
			ConnectTrailer (MainScript.curr_car.name);
			gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz = MainScript.curr_car.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz;
			gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().GryzActiveCarMP(true);
		}
	}

	/// <summary>
	/// Places the trailer at the car's body/PosTrailer child if there is one, otherwise at
	/// body/joint. It then joins the car to the trailer with a new CharacterJoint whose anchor and
	/// connected anchor both take body/joint's local position.
	/// </summary>
	public void ConnectTrailer(string player_name)
	{
		if (GameObject.Find (""+player_name+"/body/PosTrailer")) {
			gameObject.transform.position = GameObject.Find (""+player_name+"/body/PosTrailer").transform.position;
			gameObject.transform.rotation = GameObject.Find (""+player_name+"/body/PosTrailer").transform.rotation;
		} else {
			gameObject.transform.position = GameObject.Find (""+player_name+"/body/joint").transform.position;
			gameObject.transform.rotation = GameObject.Find (""+player_name+"/body/joint").transform.rotation;
		}

		joint = GameObject.Find (""+player_name).AddComponent<CharacterJoint>();
		joint.anchor = GameObject.Find (""+player_name+"/body/joint").transform.localPosition;
		joint.connectedAnchor = GameObject.Find (""+player_name+"/body/joint").transform.localPosition;
		// The joint on the car drives the trailer's Rigidbody, so the trailer needs one.
		joint.connectedBody	= gameObject.GetComponent<Rigidbody> ();;
		start = true;

		if (MainScript.multiplayer) {
		}
	}

	/// <summary>
	/// Networked variant: it takes the cargo type as a value, always positions at body/joint and
	/// reuses any CharacterJoint already on the car. Only anchor is set, so connectedAnchor keeps
	/// whatever value it had.
	/// </summary>
	public void ConnnectTrailerMP(string player_name, int _type_gryz)
	{
		gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().type_gryz = _type_gryz;
		gameObject.transform.Find("body/missions-objects").GetComponent<MissionCar>().GryzActiveCarMP(true);
		gameObject.transform.position = GameObject.Find (""+player_name+"/body/joint").transform.position;
		gameObject.transform.rotation = GameObject.Find (""+player_name+"/body/joint").transform.rotation;

		if (GameObject.Find (""+player_name).GetComponent<CharacterJoint> ()) {
			joint = GameObject.Find (""+player_name).GetComponent<CharacterJoint>();
		} else {
			joint = GameObject.Find (""+player_name).AddComponent<CharacterJoint>();
		}

		joint.anchor = GameObject.Find (""+player_name+"/body/joint").transform.localPosition;

		joint.connectedBody = gameObject.GetComponent<Rigidbody> ();;
		start = true;
	}

	public void DisconnectTrailer(string player_name)
	{
		// Removes the first CharacterJoint on the named car before the trailer is destroyed.
		Destroy (GameObject.Find (""+player_name).GetComponent<CharacterJoint>());
		if (MainScript.multiplayer) {
			// PhotonNetwork.Destroy removes the trailer for all clients, whereas a plain Destroy
			// would remove only the local copy.
			PhotonNetwork.Destroy(gameObject);
		} else {
			Destroy (gameObject);
		}
	}
		
	public void FixedUpdate()
	{
		// No wheel work happens until a connect call has positioned the trailer.
		if (start) {
			for (int i = 0; i < Wheels.Length; i++) {
				// Copies each collider's simulated pose to its mesh; WheelsObj needs at least as
				// many entries as Wheels.
				Wheels [i].GetWorldPose (out position, out rotation);
				WheelsObj [i].transform.position = position;
				WheelsObj [i].transform.rotation = rotation;
			}
		}
	}

	void Update () 
	{

	}
}
