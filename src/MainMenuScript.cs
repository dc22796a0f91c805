/*
 * Runs the main menu: Start loads the saved unlocked-level count from PlayerPrefs into the shared
 * static and hides the new-user and exit canvases. Button handlers disable the main buttons while
 * a canvas is shown, and NoPress restores them.
 */
using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
	public Canvas CreateNewUserMenu;
	public Canvas ExitMenu;
	public Button NewGamePress;
	public Button LoadGamePress;
	public Button ExitPress;


	
	/// <summary>
	/// The file is opened for appending when the menu object is created, and closed when it is destroyed.
	/// </summary>
	StreamWriter prefFile = new StreamWriter(preferencesFilePath, true);
	


	private static string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
	private static string preferencesFilePath = System.IO.Path.Combine(appDataPath, "runner.ucs");


	void Start(){
		sending2ltext.numOfLevels = PlayerPrefs.GetInt("numoflevles");
		NewGamePress = NewGamePress.GetComponent<Button>();
		LoadGamePress = LoadGamePress.GetComponent<Button>();
		ExitPress = ExitPress.GetComponent<Button>();
		CreateNewUserMenu = CreateNewUserMenu.GetComponent<Canvas>();
		ExitMenu = ExitMenu.GetComponent<Canvas>();
		CreateNewUserMenu.enabled = false;
		ExitMenu.enabled = false;
		}
	void OnDestroy(){
		prefFile.Close();
		}
	public void ExitButtonPress(){
	
		NewGamePress.enabled = false;
		LoadGamePress.enabled = false;
		ExitPress.enabled = false;
		ExitMenu.enabled = true;
		}
		
		public void ExitGame(){
			Application.Quit();
			}
			
		public void NewGameButtonPress(){
			// Reset only in memory; it reaches PlayerPrefs when a level later saves it, and the
			// Levels screen then offers level one only.
			sending2ltext.numOfLevels = 0; 
		NewGamePress.enabled = false;
		LoadGamePress.enabled = false;
		ExitPress.enabled = false;
		CreateNewUserMenu.enabled = true;
		}
		/// <summary>
		/// Keeps the count loaded in Start, so the Levels screen unlocks buttons from saved
		/// progress.
		/// </summary>
		public void LoadGameButton(){
		
			Application.LoadLevel("Levels");
			}

			public void SaveNewUser(){
			Application.LoadLevel("Levels");
			}

			public void NoPress(){

			NewGamePress.enabled = true;
			LoadGamePress.enabled = true;
			ExitPress.enabled = true;
			ExitMenu.enabled = false;
			CreateNewUserMenu.enabled = false;
			}
}
