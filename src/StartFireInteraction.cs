/*
 * Drops ChemicalGlass and hides its SmokeParticle child. One second later Fire1 and Fire2 are lit
 * with audio. After two seconds the EmotionTrigger emote plays, if one is present.
 */
using UnityEngine;

public class StartFireInteraction : Interaction
{	
    public GameObject ChemicalGlass;

	// Use this for initialization
	void Start () {
		
	}

    public override void HandleInteraction(){
        // Turns on gravity for the first Rigidbody found on the glass or its children.
        ChemicalGlass.GetComponentInChildren<Rigidbody>().useGravity = true;
        ChemicalGlass.transform.FindChildByName("SmokeParticle").gameObject.SetActive(false);

        Invoke("StartFire",1);
        Invoke("Emote",2);
    }

    void StartFire(){
        transform.FindChildByName("Fire1").gameObject.SetActive(true);
        transform.FindChildByName("Fire2").gameObject.SetActive(true);
        StartAudio();
    }

    void Emote(){
        // play emotion on character
        if(GetComponent<EmotionTrigger>() != null){
            GetComponent<EmotionTrigger>().Emote();
        }
    }

}
