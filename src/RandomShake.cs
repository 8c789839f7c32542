/*
 * Gives the object a damped rocking shake about its local X axis ten times, five seconds apart,
 * using LeanTween.
 */
using UnityEngine;
using System.Collections;

public class RandomShake : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(StartShake());
	}

	private IEnumerator StartShake()
	{
		for ( int i = 0; i < 10; i++ )
		{
			Shake();
			yield return new WaitForSeconds(5);
		}
	}

	private void Shake()
	{
		// The fixed seed makes every call compute the same amplitude; a noise value of 0.5 gives
		// 25, then 187.5, then 37.5.
		float seed = 9.5f;
		var angleRange = Mathf.PerlinNoise(seed, 0 ) * 50;
		angleRange = angleRange * angleRange * .3f;
		float endValue = angleRange * .2f;
		float duration = .32f;
		float delay = 5;

		var shakeTween = LeanTween.rotateAroundLocal(gameObject, Vector3.right, endValue, duration )
		                          .setEase(LeanTweenType.easeShake )
		                          .setLoopClamp()
		                          .setRepeat(-1);

		// Over five seconds this drives the endlessly repeating shake's target from endValue down
		// to zero, easing it out.
		LeanTween.value(gameObject, endValue,0, delay )
		         .setOnUpdate( (float val) => {
			shakeTween.setTo( Vector3.right * val );
		} )
		         .setEase(LeanTweenType.easeOutQuad );
	}
}
