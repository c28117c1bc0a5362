/*
 * Plays sound effects: SEPlay(i) loads clip i of ses into the AudioSource and starts it.
 */
using UnityEngine;

public class SEControl : MonoBehaviour{
	public AudioSource seControl;
	public AudioClip[] ses;

	void Start () {
		seControl = GetComponent<AudioSource>();
	}

	public void SEPlay (int i) {
		seControl.clip = ses[i];
		seControl.Play ();
	}
}
