/*
 * Plays a clip picked at random from RandomAnimationNames whenever onAnimationCompleteEvent is
 * called.
 */
using UnityEngine;

public class GorrilaAnimationSwitcher : MonoBehaviour {

	public AnimationClip[] RandomAnimationNames;

	Gorrila goatScript;
	// Use this for initialization
	void Start () {
		goatScript	=	transform.GetComponent<Gorrila>();
	}
	
	public void onAnimationCompleteEvent()
	{
			// The integer Random.Range excludes its upper bound, so the index spans the whole
			// array.
			int rand_Animation_number	=	Random.Range(0,RandomAnimationNames.Length);
			Debug.Log("OnAnimationCompleteEvent "+RandomAnimationNames[rand_Animation_number].name);
			animation.Play(RandomAnimationNames[rand_Animation_number].name);
	}
}
