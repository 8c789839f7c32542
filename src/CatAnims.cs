/*
 * Builds a fixed animation playlist once at start: each CrossFadeQueued call waits for the clips
 * before it to finish, then fades in. The cat cycles idle, cry and play, crosses to the B clips
 * through "AtoB", and then runs the same sequence a second time.
 */
using UnityEngine;

public class CatAnims : MonoBehaviour {

    void Start()
    {
        GetComponent<Animation>().CrossFadeQueued("A_idle");

        // Clips play in the order they are queued, so the paired "B_picks" calls below play that
        // clip twice in a row.
        GetComponent<Animation>().CrossFadeQueued("A_cry");
        GetComponent<Animation>().CrossFadeQueued("A_idle");

        GetComponent<Animation>().CrossFadeQueued("A_play");
        GetComponent<Animation>().CrossFadeQueued("A_idle");

        GetComponent<Animation>().CrossFadeQueued("AtoB");

        GetComponent<Animation>().CrossFadeQueued("B_picks");
        GetComponent<Animation>().CrossFadeQueued("B_picks");

        GetComponent<Animation>().CrossFadeQueued("B_idle");

        GetComponent<Animation>().CrossFadeQueued("B_wash");

        GetComponent<Animation>().CrossFadeQueued("B_idle");

        // The second pass of the same A-to-B sequence starts here.
        GetComponent<Animation>().CrossFadeQueued("A_idle");

        GetComponent<Animation>().CrossFadeQueued("A_cry");
        GetComponent<Animation>().CrossFadeQueued("A_idle");

        GetComponent<Animation>().CrossFadeQueued("A_play");
        GetComponent<Animation>().CrossFadeQueued("A_idle");

        GetComponent<Animation>().CrossFadeQueued("AtoB");

        GetComponent<Animation>().CrossFadeQueued("B_picks");
        GetComponent<Animation>().CrossFadeQueued("B_picks");

        GetComponent<Animation>().CrossFadeQueued("B_idle");

        GetComponent<Animation>().CrossFadeQueued("B_wash");

        GetComponent<Animation>().CrossFadeQueued("B_idle");

        // The playlist ends on "B_idle_loop", the clip that AnimSpeed sets to a random speed
        // outside Dog scenes.
        GetComponent<Animation>().CrossFadeQueued("B_idle_loop");


    }


}
