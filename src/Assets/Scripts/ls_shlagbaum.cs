/*
 * Runs a barrier gate as three states. State 0 is idle, state 1 raises the gate and counts down
 * TIMERs seconds, and state 2 lowers it. The gate turns at 20 degrees a second up to about 95,
 * which takes about 4.75 s, and it is back at idle once it drops below 1 degree.
 */
using UnityEngine;

public class ls_shlagbaum : MonoBehaviour {
	public float TIMERs = 10;
	
	private GameObject gate;
	
	private int work;
	private float timer;
	private float angle;
	
	// Use this for initialization
	void Start ()
	{
		gate = gameObject.transform.FindChild ("gate").gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (work == 1) {
			timer -= Time.deltaTime;
			if (angle < 95.0f) {
				angle += Time.deltaTime * 20.0f;
				gate.transform.localRotation = Quaternion.Euler (0, 0, angle);
			}
		}
		if (work == 2 && angle > 0.0f) {
			angle -= Time.deltaTime * 20.0f;
			gate.transform.localRotation = Quaternion.Euler (0, 0, angle);
		}
		if (work == 1 && timer < 0.0f) {
			timer = 0.0f; 
			work = 2; 
		}
		if (work == 2 && angle < 1.0f) {
			work = 0;
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Triggers are ignored until the gate is idle again, so the hold time does not restart
		// while the gate is up.
		if (other.name == "Collider" && work == 0) {
			timer = TIMERs;
			work = 1;
		}
	}
}
