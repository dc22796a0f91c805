/*
 * Destroys a colliding object whose name starts with "Coin", adds score to the shared total and
 * plays the pickup sound.
 */
using UnityEngine;

public class CoinPickUp : MonoBehaviour {
	public int score;
	public AudioClip CoinPickUpSound;
	AudioSource Source;
	void Start(){
		Source = GetComponent<AudioSource> ();
	}
	void OnCollisionEnter2D(Collision2D coll){
		string objectName = coll.gameObject.name;
		if (objectName.Length >= 4 && objectName.Substring (0, 4) == "Coin") {
				Destroy (coll.gameObject);
				Score.addpoint (score);
				Source.PlayOneShot (CoinPickUpSound, 1.0f);
		}
	}
}
