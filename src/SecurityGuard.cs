/*
 * A guard that reacts to a CNPC walking in: it aims, turns smoothly to face the CNPC each frame
 * and scares it. It then announces either a robbery or shoplifting, sends the CNPC running and
 * lowers its aim. Target is cleared at the end, which stops the turning in Update.
 */
using UnityEngine;
using System.Collections;
using dalreno;

public class SecurityGuard : MonoBehaviour {
	
	Animator anim;
	Transform target;
	Vector3 origPos;
	bool steal;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void Update() {
		if(!target)
			return;
		SmoothLookAt(target.position);
	}
	
	public void Aim(CAI criminal) {
		// Started by name so it runs as a coroutine with the criminal as its argument.
		StartCoroutine("Attack", criminal);
	}
	
	IEnumerator Attack(CAI criminal) {
		anim.SetBool("Aim", true);
		target = criminal.transform;		
		// sneak is captured now because it later picks which message to show.
		steal = criminal.sneak;
		criminal.CancelRoutines();
		yield return new WaitForSeconds(3);
		criminal.Scared();
		yield return new WaitForSeconds(1);
		MasterAudio.PlaySound("alert");
		if(!steal)
		{
			Singleton<Manager>.Instance.UI.ShowMessage("Your security guard has just repelled a robbery!");
		}
		else
		{
			Singleton<Manager>.Instance.UI.ShowMessage("Your security guard has just stopped a shoplifting attempt!");
		}
		yield return new WaitForSeconds(2);
		criminal.RunAway();
		yield return new WaitForSeconds(1);
		anim.SetBool("Aim", false);
		target = null;
	}
	
	public void SmoothLookAt (Vector3 pos){
		Quaternion rot = Quaternion.LookRotation(pos - transform.position);
		// A factor of deltaTime * 3 closes about 3/60 = 5% of the remaining angle per frame at 60
		// fps.
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 3.0f);
	}
}
