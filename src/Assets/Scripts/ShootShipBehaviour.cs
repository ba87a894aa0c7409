using UnityEngine;

public class ShootShipBehaviour : MonoBehaviour
{

		public int forwardSpeed = 20;
		public int upSpeed = 10;
		public int sideSpeed = 15;

		private bool countdown = false;
		private float startTime = 0;
		private bool shooted = false;

		public GameObject crosshair;
	
		public GameObject fireball;

		private int maxTime = 6;
	
		public AudioSource soundEffects;
		private bool musicPlayed = false;

		private float musicStartTime;

		private bool failed = false;
	
		void Start ()
	{
				musicStartTime = Time.time;
				Screen.showCursor = false;
				int difficulty = PlayerPrefs.GetInt ("GameDifficulty");
				// Seconds allowed to shoot: easy 6, normal 5, any other value 4.
				if (difficulty == 0)
						maxTime = 6;
				else if (difficulty == 1)
						maxTime = 5;
				else
						maxTime = 4;

		}

		void Update ()
	{
			move ();
			shoot ();
			playMusic();		
		}
    
		public void move ()
	{
				
				float forwardMovement = Time.deltaTime * forwardSpeed; //Set up the new value of speed according to deltaTime to avoid differences while running in different frame-rate computers

				float upMovement = 0.0f;
				float v = Input.GetAxis ("Vertical"); //Up-Down movement input
				Vector3 upPosition = transform.position;
				// Y is clamped before this frame's vertical move is added, so it can overshoot the
				// range by one frame's step. X is clamped after moving.
				upPosition.y = Mathf.Clamp (transform.position.y, -2.0f, 7.25f);//Block excessive up or down movement
				transform.position = upPosition;
				upMovement = v * Time.deltaTime * upSpeed; //Again multiply for the deltaTime to avoid frame rate problems

				float sideMovement = Input.GetAxis ("Horizontal") * Time.deltaTime * sideSpeed; //Self explanatory

				Vector3 forwardP = transform.forward * -1 * forwardMovement; //Change forward from (0,0,1) to (1,0,0) [the ship is rotated 90 degrees]
				transform.position = transform.position + forwardP; //Change the position according to forward value [at this point will be fixed but is done in case continues with this value]
				transform.position += new Vector3 (0, upMovement, 0); //Change the ship's position adding the up value in Y
				transform.position += sideMovement * new Vector3 (1, 0, 0); //Change the ship's position adding the left-right value in X
				
				float x = transform.position.x;
				x = Mathf.Clamp (x, -1, 8.5f);//Block excessive left right movement

				transform.position = new Vector3 (x, transform.position.y, transform.position.z);
		}

		public void shoot(){
				// Fires only during the countdown, only once, and on button release.
				if (countdown && !shooted && Input.GetButtonUp ("Fire1")) { //Left Control Key or Left Mouse
						Instantiate (fireball, transform.position, transform.rotation); //Create a new fireball on the position of the ship in the same direction
						shooted = true;
						// Removes the +10 added by startCountdown, so the ship returns to its base
						// speed after the shot.
						forwardSpeed -= 10;
				}
		}

		public void playMusic(){
				// Background music starts once, 28 seconds after the scene starts.
				if (Time.time - musicStartTime >= 28 && !musicPlayed) {
						soundEffects.Play ();
						musicPlayed = true;
				}
		}

		public void startCountdown(){
				startTime = Time.time;
				countdown = true;
				crosshair.SendMessage ("activate");
				forwardSpeed += 10;
		}

		public void end(){
				// Points are zeroed before the defeat scene loads.
				PlayerPrefs.SetInt("Points", 0);
				Application.LoadLevel("Defeat");
		}

		void OnGUI(){
				if (countdown) {
						// Example: with maxTime 5 and 3.4 seconds elapsed, 1.6 remain and "1" is
						// shown.
						float remainingTime = maxTime - (Time.time - startTime);
						int seconds = (int)remainingTime % 60;
						GUIStyle style = new GUIStyle(GUI.skin.box);
						style.font = (Font) Resources.Load("Star_Jedi_Rounded");
						style.normal.textColor = Color.yellow;
						GUI.Box (new Rect (Screen.width - 300, 10, 180, 35), "shoot now!   " + seconds, style);
			
						// When time runs out, end() loads "Defeat". This is checked on every GUI
						// event.
						if (remainingTime <= 0) {
								end ();
						}
				}
		}
}
