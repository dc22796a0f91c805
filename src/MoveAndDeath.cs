/*
 * Moves the player at a fixed horizontal speed, jumps on Space when either ground check touches
 * ground, and toggles pause with P or Escape. OnGUI acts on the flags Update sets: touching the
 * floor layer or pausing freezes time behind a menu, and Start is reused to unfreeze.
 */
using UnityEngine;

public class MoveAndDeath : MonoBehaviour {

		public float MoveSpeed, GroundCheckRadius, Force;
		public Transform GroundCheck1, GroundCheck2;
		public LayerMask WhatIsGround, WhatIsFloor;
		Animator Anim;
	private bool whenHitFloor;
		private bool Grounded1, Grounded2, JumpKey, PauseKey, IsPaused;
		 
      void Start(){
		  Time.timeScale = 1f;
		  IsPaused = false;
		  Anim = GetComponent<Animator> ();
		  }
		  void Update(){
			
				Grounded1 = Physics2D.OverlapCircle(GroundCheck1.position, GroundCheckRadius, WhatIsGround);
				Grounded2 = Physics2D.OverlapCircle(GroundCheck2.position, GroundCheckRadius, WhatIsGround);
				 // Only the first check point detects the floor layer that ends the run.
				 whenHitFloor = Physics2D.OverlapCircle(GroundCheck1.position, GroundCheckRadius, WhatIsFloor);
			JumpKey = Input.GetKeyDown(KeyCode.Space);
			PauseKey = Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape);
			// Overwrites horizontal velocity every frame but keeps the vertical part, so gravity
			// and jumps still act.
			GetComponent<Rigidbody2D>().velocity = new Vector2(MoveSpeed, GetComponent<Rigidbody2D>().velocity.y);
			if (PauseKey && !IsPaused){
			  IsPaused = true;
			
			}
			else if (PauseKey && IsPaused){
			  IsPaused = false;
			
			}
				if(JumpKey){
				
				if(Grounded1 == true ||Grounded2 == true){
					GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, Force));
					Anim.Play("jumping");
	
				}
				}
		 }		void OnGUI(){
				if(whenHitFloor){
					  // With time frozen the player stays put, so this overlap stays true and the
					  // menu remains.
					  Time.timeScale = 0f;
					GUI.Box(new Rect(20,60,200,160),"GAME OVER");
				if(GUI.Button (new Rect (30,90,175,30), "Restart Level")){
					Application.LoadLevel(Application.loadedLevel);
			}
				if(GUI.Button (new Rect (30,130,175,30), "Main Menu")){
					Application.LoadLevel("Main Menu");
			}
				if(GUI.Button (new Rect (30,170,175,30), "Exit")){
					Application.Quit();
			}
}

if (IsPaused && !whenHitFloor){
		   Time.timeScale = 0f;
		     GUI.Box(new Rect (20,60,200,200), "Pause Menu");
		     if (GUI.Button(new Rect(30,90,175,30), "Resume")) {
		       Start();
		     }
		     if (GUI.Button(new Rect(30,130,175,30), "Restart Level")) {
		     Application.LoadLevel(Application.loadedLevel);
		     }
		     if (GUI.Button(new Rect(30,170,175,30), "Main Menu")) {
		     Application.LoadLevel("Main Menu");
		     }
		     if (GUI.Button(new Rect(30,210,175,30), "Exit")) {
		     Application.Quit();
		     }
}

// Unpausing by key: Update has cleared IsPaused while PauseKey is still true this frame, so Start
// sets the time scale back to 1.
if (PauseKey && !IsPaused){
      Start();
}
}}
