/*
 * Shows the shared static coin total on this Text each frame; Start zeroes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public static int score;
	private static Text MyText;
    
	void Start (){
		MyText = GetComponent<Text> ();
		score = 0;
	}
	void Update () {
		MyText.text ="Coins : " + score;
	}
	public static void addpoint(int points) {
		score += points;
	}
}
