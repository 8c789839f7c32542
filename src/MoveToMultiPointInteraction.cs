/*
 * Moves this object through each point of MoveToPoints in order. A coroutine starts one tween per
 * point and waits for it before starting the next. AnimTrigger fires at the start; at the end
 * AnimOnArrival fires and the follow-on interaction runs. If DestroyOnArrival is set, touching a
 * RunToPoint trigger destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveToMultiPointInteraction : Interaction
{	
    public GameObject[] MoveToPoints;
    
    /// <summary>
    /// Used as a duration in seconds, not as a velocity.
    /// </summary>
    public float Speed = 10;
    public bool DestroyOnArrival = true;
    public string AnimTrigger;
    public string AnimOnArrival;
    public bool UseMovePointHeight;
	
	// Use this for initialization
	void Start () {
	
	}

    public override void HandleInteraction(){
        Debug.Log("MoveToPointInteraction HandleInteraction");
        StartCoroutine(Move());
	} 

	IEnumerator Move()
	{

		if(MoveToPoints.Length>0){
			
			if(!string.IsNullOrEmpty(AnimTrigger)){
	            gameObject.GetComponentInChildren<Animator>().SetTrigger(AnimTrigger);
	        }
			float moveTime = 0;
			for (int i =0; i < MoveToPoints.Length; i++) { 
				GameObject moveToPoint = MoveToPoints[i];
				// The object faces each point before moving toward it.
				transform.LookAt(moveToPoint.transform);
				Vector3 moveTo;
				if(!UseMovePointHeight){
					moveTo = new Vector3(moveToPoint.transform.position.x,transform.position.y, moveToPoint.transform.position.z);
				}else{
					moveTo = new Vector3(moveToPoint.transform.position.x,moveToPoint.transform.position.y, moveToPoint.transform.position.z);
				}
				// Each leg lasts between Speed and 1.5 × Speed seconds, whatever the distance.
				// With Speed 10 that is 10 to 15 seconds.
				moveTime = Speed + Random.Range(0,0.5f) * Speed;
				LeanTween.move( this.gameObject, moveTo, moveTime  );
				// Waiting the same time as the tween makes each leg start when the previous one
				// ends.
				yield return new WaitForSeconds(moveTime); 
			}

			if(!string.IsNullOrEmpty(AnimOnArrival)){
				Debug.Log("play idle " +AnimOnArrival);
		        gameObject.GetComponentInChildren<Animator>().SetTrigger(AnimOnArrival);
		    }
			HandleFollowOnInteraction();
		}
	} 

     void OnTriggerEnter(Collider col){
         if(col.tag == "RunToPoint" && DestroyOnArrival){
             Destroy(gameObject);
         }
    }

}
