/*
 * Each ball destroys itself ten seconds after Start. Entering the object named golf_cup_collider
 * reports a good putt to the DadBehavior set when the ball was spawned.
 */
using UnityEngine;

public class GolfBall : MonoBehaviour {

    public DadBehavior DadBehavior;
    float destroyInSeconds = 10.0f;

	void Start()
	{

        Invoke("DestroyBall", destroyInSeconds);
    }

    void DestroyBall()
    {
        Destroy(gameObject);
    }

	void OnTriggerEnter (Collider collision)
	{
        Debug.Log("OnTriggerEnter " + collision.gameObject.name);
		if(collision.gameObject.name == "golf_cup_collider")
		{
            DadBehavior.HandleGoodPutt();
           
        }
	}
	
}
