/*
 * Shows a win menu once this object hits one named "Winning Point", unlocking the next level only
 * when the finished level is the furthest unlocked. Start writes the current count to PlayerPrefs,
 * which also stores a count reset by a new game.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinningPoint1 : MonoBehaviour {
	
	  bool GameEnd = false; 
	
		public string LevelToLoad;
		
		
		void OnCollisionEnter2D(Collision2D coll){
			if (coll.gameObject.name == "Winning Point"){
				GameEnd = true;
				
				int levelNumber = LevelToLoad[6] - '0';
				// With "Level 3" next, 3 - 2 equals a count of 1, so it becomes 2; replaying
				// earlier levels changes nothing.
				if(levelNumber - 2 == sending2ltext.numOfLevels){
					sending2ltext.numOfLevels = sending2ltext.numOfLevels + 1;
				}
				PlayerPrefs.SetInt("numoflevles",sending2ltext.numOfLevels);
			    PlayerPrefs.Save();
			}
			
		}
		void Start(){
			PlayerPrefs.SetInt("numoflevles",sending2ltext.numOfLevels);
			PlayerPrefs.Save();
			
		}
		void OnGUI(){
			if(GameEnd){
					Time.timeScale = 0f;
				GUI.Box(new Rect(20,20,250,200),"Nice Game , You Have Won");
				if(GUI.Button(new Rect(30,50,225,30),"Next Level")){
					Application.LoadLevel( LevelToLoad );
				}
				if(GUI.Button(new Rect(30,90,225,30),   "Restart Level")){
					Application.LoadLevel(Application.loadedLevel);
				}
				if(GUI.Button(new Rect(30,130,225,30),   "Main Menu")){
					Application.LoadLevel( "Main Menu" );
				}
				if (GUI.Button (new Rect (30,170,225,30),"Exit")) {
					Application.Quit();
					
			}
			}
			
			
			}
		}
