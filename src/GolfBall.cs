using UnityEngine;

public class GolfBall : MonoBehaviour {

    public DadBehavior DadBehavior;
    float destoryInSeconds = 10.0f;

	void Start()
	{

        Invoke("DestoryBall", destoryInSeconds);
    }

    void DestoryBall()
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
