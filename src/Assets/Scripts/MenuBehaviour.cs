/*
 * Runs the menu as a small state machine that OnGUI reads on every pass: 0 is the main menu, 1 and
 * 2 are the difficulty choice for campaign and survival, 3 is a moving text with a back button,
 * and 4 is the result screen. Choices go to PlayerPrefs as GameMode and GameDifficulty for the
 * game scenes. Points and EndTime are read on start to pick the result screen, and they are zeroed
 * when a game starts, on exit and while the result is shown. Button sounds reach the soundEffects
 * object through SendMessage.
 */
using UnityEngine;

public class MenuBehaviour : MonoBehaviour {

		/// <summary>
		/// Buttons are 240 by 60 pixels, and vertical offsets use integer thirds of buttonHeight:
		/// 7*60/3 = 140, 4*60/3 = 80, 60/3 = 20, 2*60/3 = 40 and 5*60/3 = 100, so rows sit 60
		/// pixels apart.
		/// </summary>
		private const int buttonHeight = 60;
		private const int buttonLength = 240;
	
		private int state;

		public GameObject controlText;
		public GameObject instructionText;
		/// <summary>
		/// Remembers which text object was activated, so state 3 can wait for it and then reset it.
		/// </summary>
		private GameObject movingText;

		private int points;
		private float time;

		public GameObject soundEffects;
	

		void Start () {
				Screen.showCursor = true;
				points = PlayerPrefs.GetInt("Points");
				time = PlayerPrefs.GetFloat("EndTime");
				// A positive score or end time left in PlayerPrefs opens the menu on the result
				// screen (state 4) instead of the main menu.
				if (points > 0 || time > 0)
						state = 4;

		}
		
		void Update () {
		}

		void OnGUI(){
				// Makes the background fully transparent, so only the yellow text of each button
				// shows.
				GUI.backgroundColor = new Color(0f,0f,0f,0f);
				GUIStyle menuStyle = new GUIStyle(GUI.skin.button);
				menuStyle.font = (Font) Resources.Load("Star_Jedi_Rounded");
				menuStyle.fontSize = 30;
				menuStyle.normal.textColor = Color.yellow;
				menuStyle.alignment = TextAnchor.MiddleCenter;

				if (state == 0)
						drawMainMenu(menuStyle);
				else if(state == 1 || state == 2)
						showDifficultyMenu(menuStyle);
				else if(state == 3)
						showBackButton(menuStyle);
				else if(state == 4)
						showWinDialog(menuStyle);
		}

		private void drawMainMenu(GUIStyle menuStyle){
				// buttonLength/2 is 120 while the rows below use 23*60/12 = 115, so this row sits
				// 5 pixels further left.
				if (GUI.Button(new Rect(Screen.width/2 - buttonLength/2,Screen.height/2 - 7 * buttonHeight/3,buttonLength,buttonHeight),"campaign",menuStyle)){
						soundEffects.SendMessage("playLaser");
						PlayerPrefs.SetInt("GameMode",1);
						state = 1;
				}

				if(GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 - 4 * buttonHeight/3,buttonLength,buttonHeight),"survival",menuStyle)){
						soundEffects.SendMessage("playLaser");
						PlayerPrefs.SetInt("GameMode",2);
						state = 2;
				}

				if(GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 - buttonHeight/3,buttonLength,buttonHeight),"controls",menuStyle)){
						soundEffects.SendMessage("playLaser");
						controlText.SendMessage("activate");
						movingText = controlText;
						state = 3;
				}

				if(GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 + 2 * buttonHeight/3,buttonLength,buttonHeight),"instructions",menuStyle)){
						soundEffects.SendMessage("playLaser");
						instructionText.SendMessage("activate");
						movingText = instructionText;
						state = 3;
				}

				// Zeroing the stored results first makes the next launch open on the main menu
				// rather than the result screen.
				if(GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 + 5 * buttonHeight/3,buttonLength,buttonHeight),"exit",menuStyle)){
						soundEffects.SendMessage("quit");
						PlayerPrefs.SetInt("Points",0);
						PlayerPrefs.SetFloat("EndTime",0);
						Application.Quit();
				}
		}
	
		private void showDifficultyMenu(GUIStyle menuStyle){
				if (GUI.Button(new Rect(Screen.width/2 - buttonLength/2,Screen.height/2 - 7 * buttonHeight/3 ,buttonLength,buttonHeight),"easy",menuStyle)){
						goToGame(0);
				}

				if(GUI.Button(new Rect(Screen.width/2 - 28 * buttonHeight/15,Screen.height/2 - 4 * buttonHeight/3 ,buttonLength,buttonHeight),"normal",menuStyle)){
						goToGame(1);
				}

				if(GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 - buttonHeight/3 ,buttonLength,buttonHeight),"hard",menuStyle)){
						goToGame(2);
				}

				if(GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 + 2 * buttonHeight/3,buttonLength,buttonHeight),"back",menuStyle)){
						soundEffects.SendMessage("playLaser");
						state = 0;
				}
		}

		private void showBackButton(GUIStyle menuStyle){
				if (movingText != null){
						// The back button appears only once the text's TextBehaviour reports that
						// it has stopped.
						if (movingText.GetComponent<TextBehaviour>().isStopped()){
								if (GUI.Button(new Rect(Screen.width/2 - buttonLength/2,Screen.height/2 + 10 * buttonHeight/3,buttonLength,buttonHeight),"back",menuStyle)){
										soundEffects.SendMessage("playLaser");
										movingText.GetComponent<TextBehaviour>().returnToOriginalPosition();
										state = 0;
								}
						}
				}

		}

		/// <summary>
		/// difficulty is 0, 1 or 2 for easy, normal or hard. state still holds the mode chosen on
		/// the main menu: 1 loads Reunion and 2 loads Main.
		/// </summary>
		private void goToGame(int difficulty){
				PlayerPrefs.SetInt("GameDifficulty",difficulty);
				PlayerPrefs.SetInt("Points",0);
				PlayerPrefs.SetFloat("EndTime",0);
				soundEffects.SendMessage("playLaser");			
				if (state == 1)
						Application.LoadLevel("Reunion");
				else if (state == 2)
						Application.LoadLevel("Main");

		}

		private void showWinDialog(GUIStyle menuStyle){
				GUIStyle pointStyle = new GUIStyle(GUI.skin.box);
				pointStyle.font = (Font) Resources.Load("Star_Jedi_Rounded");
				pointStyle.fontSize = 60;
				pointStyle.normal.textColor = Color.yellow;
				pointStyle.alignment = TextAnchor.MiddleCenter;
				if (points > 0){
						GUI.Box(new Rect(Screen.width/2 - 200,Screen.height/2 - 200,400,150), "you win!",pointStyle);
						pointStyle.fontSize = 30;
						GUI.Box(new Rect(Screen.width/2 - 200,Screen.height/2 - 50,400,60), "Points: " + points,pointStyle);
				}else if (time > 0){
						int seconds = (int)(time) % 60;
						int minutes = (int)(time) / 60;

						string minutesText = string.Empty;
						if (minutes < 10)
								minutesText = "0";
						string secondsText = string.Empty;
						if (seconds < 10)
								secondsText = "0";
						minutesText += minutes;
						secondsText += seconds;
						pointStyle.fontSize = 30;
						GUI.Box(new Rect(Screen.width/2 - 200,Screen.height/2 - 50,400,60), "Your time: " + minutesText +":" + secondsText ,pointStyle);
				}
				if (GUI.Button(new Rect(Screen.width/2 - 23 * buttonHeight/12,Screen.height/2 + 2 * buttonHeight/3,buttonLength,buttonHeight),"main menu",menuStyle)){
						soundEffects.SendMessage("playLaser");
						state = 0;
				}
				
				// Clearing the stored values on every pass leaves the points and time fields
				// untouched, so the dialog stays on screen while the next menu start falls back to
				// the main menu.
				PlayerPrefs.SetInt("Points",0);
				PlayerPrefs.SetFloat("EndTime",0);
		}
}
