/*
 * Shows a win menu once this object hits one named "Winning Point", raising the shared
 * unlocked-level count and saving it to PlayerPrefs. While shown, time is frozen and each button
 * loads a scene or quits, then disables this component.
 */
using UnityEngine;

public class WinningPoint : MonoBehaviour {
		/// <summary>
		/// Kept per level, so a restarted or reloaded level starts without the win menu.
		/// </summary>
		public bool GameEnd = false;
		
		public string LevelToLoad;
		

		void OnCollisionEnter2D(Collision2D coll){
			if (coll.gameObject.name == "Winning Point"){
				GameEnd = true;
	Debug.Log("there has been a collision" + coll.gameObject.name);
				sending2ltext.numOfLevels = sending2ltext.numOfLevels + 1;
				// A count of 0 becomes 1 and is raised to 3; a count of 3 becomes 4.
				if(sending2ltext.numOfLevels < 3){
					sending2ltext.numOfLevels = 3;
				}
			}
			// Runs on every collision, not only the winning one.
			PlayerPrefs.SetInt("numoflevles",sending2ltext.numOfLevels);
			PlayerPrefs.Save();
		}
		void OnGUI(){
			if(GameEnd){
					Time.timeScale = 0f;
				GUI.Box(new Rect(20,60,250,200),"Nice Game , You Have Won");
				if(GUI.Button(new Rect(30,90,225,30),   "Next Level")){
					Application.LoadLevel( LevelToLoad );
					enabled = false;
				}  else if(GUI.Button(new Rect(30,130,225,30),   "Restart Level")){
					Application.LoadLevel(Application.loadedLevel);
					enabled = false;
		} else if(GUI.Button(new Rect(30,170,225,30),   "Main Menu")){
					Application.LoadLevel( "Main Menu" );
					enabled = false;
					}
					else if (GUI.Button (new Rect (30,210,225,30),"Exit")) {
					Application.Quit();
					enabled = false;
					}
			}
		}
	}
