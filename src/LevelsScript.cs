/*
 * Level select screen: turns level buttons on or off from the shared unlocked count, loads the
 * chosen level scene, and draws a Back button to the main menu.
 */
using UnityEngine;

using UnityEngine.UI;

public class LevelsScript : MonoBehaviour {
	public Button butoon1;
	public Button buton2;
	public Button buton3;
	int savedNumOfLevels;	
	
	void Start(){
		savedNumOfLevels = PlayerPrefs.GetInt ("numoflevles");
		// A count of 0 leaves only level one on, and 1 adds level two; any other value turns level
		// three on.
		if(sending2ltext.numOfLevels == 0){
				buton2.enabled = false;
				buton3.enabled = false;
		}
		else if(sending2ltext.numOfLevels == 1){
				buton3.enabled = false;			
		}
		else{
			buton3.enabled = true;
		}
		}
		
		
		public void OnClicklevelone(){
		Application.LoadLevel("Level 1");
		}
		public void onclickleveltwo(){
		Application.LoadLevel("level 2");
		}
		public void onclicklevel3(){
		Application.LoadLevel("Level 3");
		}
		
		void OnGUI(){
			if(GUI.Button(new Rect(20,20,175,30),"Back")){
				Application.LoadLevel("Main Menu");
				}}

}
