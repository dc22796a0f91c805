/*
 * Restores normal game speed on start, undoing any menu freeze.
 */
using UnityEngine;


public class NewGame : MonoBehaviour {
	
	void Start(){
		Time.timeScale = 1f;
		}
	
	void Update(){
		}
	
	}
