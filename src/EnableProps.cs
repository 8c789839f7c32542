/*
 * Hides a set of props at startup, then on request shows them one by one at random intervals, each
 * vanishing again four seconds after appearing.
 */
using UnityEngine;
using System.Collections;

public class EnableProps : MonoBehaviour {
	
	public GameObject[] Props;
	private bool activated;
	public bool DoEnable = true;

	// Use this for initialization
	void Start () {
		foreach(GameObject prop in Props){
			// Props tagged NoHideTag stay visible here but are still shown and later hidden by the
			// timed sequence.
			if(prop.tag!="NoHideTag"){
				prop.SetActive(false);		
			}
		}
	}
	
	public void ActivateProps(){
		Debug.Log(gameObject+" ActivateProps");
		// The flag makes repeat calls harmless, since the sequence starts only once.
		if(!activated){
			StartCoroutine(ActivateTimedProps());
		}
		activated = true;
	}
	
	IEnumerator ActivateTimedProps(){
		bool first = true;
		foreach(GameObject go in Props){
			// The first prop appears immediately; later ones wait 1 to 3 seconds each, measured
			// from the previous prop.
			if(!first){
				yield return new WaitForSeconds(Random.Range(1f,3f));
			}
			if(DoEnable){
				go.SetActive(true);
				if(go.GetComponentInChildren<Rigidbody>()!=null){
					go.GetComponentInChildren<Rigidbody>().useGravity=true;
				}
				StartCoroutine(DisableProp(go));
				first=false;
			}
		}
	}
	IEnumerator DisableProp(GameObject go){
		yield return new WaitForSeconds(4);
		go.SetActive(false);
	}
}
