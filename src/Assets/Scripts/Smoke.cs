/*
 * Switches a car's exhaust particles between normal and heavy emitters, starting on normal, with a
 * global switch that silences both.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {
	
	
	public ParticleEmitter[] Normal = new ParticleEmitter[2];
	public ParticleEmitter[] Heavy = new ParticleEmitter[2];
	bool normal = true;
	bool normal_bool = true;
	
	bool global_smoke = true;
	
	void  Start (){
		
		Enable(false);
	}

	
    /// <summary>
    /// EnableAll only stores the flag, which takes effect on the next Enable call.
    /// </summary>
    public void Enable (bool action){
		if(global_smoke){
			for (int i = 0; i < Normal.Length; i++) {     
				Normal[i].emit = !action;
				Heavy[i].emit = action;
			}
		}else{
			for (int i = 0; i < Normal.Length; i++) {     
				Normal[i].emit = false;
				Heavy[i].emit = false;
			}
		}
	}
	
	public void EnableAll (bool action){
		global_smoke = action;
	}
	
	void  Update (){
		
	}
}
