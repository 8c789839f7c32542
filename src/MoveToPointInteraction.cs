/*
 * Picks one random point from MoveToPoints and tweens this object there. Arrival is handled by an
 * Invoke timed to the tween's length. On arrival it fires AnimOnArrival and can destroy the
 * object. It then stops the audio and runs the follow-on interaction.
 */
using UnityEngine;

public class MoveToPointInteraction : Interaction
{	
	public GameObject[] MoveToPoints;
	
	public float Speed = 10;
	public bool DestroyOnArrival = true;
	public string AnimTrigger;
	public string AnimOnArrival;
	public bool UseMovePointHeight;
	public bool StopSplineAnimation;
	// Use this for initialization
	void Start () {
	
	}

    public override void HandleInteraction(){
        Debug.Log("MoveToPointInteraction HandleInteraction");
		if(MoveToPoints.Length > 0){
            // The integer Random.Range excludes its upper bound, so with three points the index is
            // 0, 1 or 2.
            GameObject moveToPoint = MoveToPoints[Random.Range(0,MoveToPoints.Length)];
			transform.LookAt(moveToPoint.transform);
            Vector3 moveTo;
			if(!UseMovePointHeight){
				moveTo = new Vector3(moveToPoint.transform.position.x, transform.position.y, moveToPoint.transform.position.z);
			}else{
				moveTo = new Vector3(moveToPoint.transform.position.x, moveToPoint.transform.position.y, moveToPoint.transform.position.z);
			}
            // Between Speed and 1.5 × Speed seconds. The same value times both the tween and
            // Arrived, so they finish together.
            float moveTime = Speed + Random.Range(0,0.5f) * Speed;
            LeanTween.move( this.gameObject, moveTo, moveTime  );

            if(!string.IsNullOrEmpty(AnimTrigger)){
                gameObject.GetComponentInChildren<Animator>().SetTrigger(AnimTrigger);
            }

            // If StopSplineAnimation is set, the SplineAnimator is disabled before the tween moves
            // the object.
            if(StopSplineAnimation && GetComponent<SplineAnimator>() != null){
            	GetComponent<SplineAnimator>().enabled = false;
            }

            StartAudio();
            Invoke("Arrived",moveTime);
        }
	} 

	void Arrived(){
        
        if(!string.IsNullOrEmpty(AnimOnArrival)){
            gameObject.GetComponentInChildren<Animator>().SetTrigger(AnimOnArrival);
        }

		// Destroy takes effect at the end of the frame, so EndAudio and the follow-on still run in
		// this call.
		if(DestroyOnArrival){
			Destroy(gameObject);
		}
        EndAudio();
		HandleFollowOnInteraction();
	} 

	 void OnTriggerEnter(Collider col){
        if(col.tag == "RunToPoint" && DestroyOnArrival){
			Destroy(gameObject);
		}
    }

}
