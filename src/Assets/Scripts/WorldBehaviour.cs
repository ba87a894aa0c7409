/*
 * Keeps a rolling track of three pieces. createNew picks a straight, right or left prefab, and
 * insertPiece joins it at the last piece's named exit, fills straight pieces with obstacles and
 * drops the front piece. Two turn counters track heading: one for the newest piece, used to place
 * obstacles, and one for pieces dropped from the front, read by the getCurrentPiece methods.
 * Update adds up run time while the ship moves. OnGUI shows that time, asks the ship to speed up
 * at intervals and, in game mode 1, stores the ship's points and loads the Shoot scene when
 * maxSeconds is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBehaviour : MonoBehaviour
{
	/// <summary>
	/// Index of the last of the three pieces; insertPiece reads this slot and refills it.
	/// </summary>
	private const int END = 2;
	private const int RANDOM_LIMIT = 3;
	/// <summary>
	/// Obstacle draws run from 0 to 8, and draws 5 to 8 all give a turret, so a turret comes up 4
	/// times in 9.
	/// </summary>
	private const int MAX_OBSTACLE_TYPES = 9;
	/// <summary>
	/// Number of obstacle slots per straight piece, and also the range of each slot's creation
	/// roll.
	/// </summary>
	private const int RANDOM_OBSTACLES = 4;

		private List<GameObject> pieces;
		public GameObject firstPiece;
		public GameObject secondPiece;
		public GameObject thirdPiece;
		public GameObject straightPiecePrefab;
		public GameObject rightPiecePrefab;
		public GameObject leftPiecePrefab;

		public GameObject cubePrefab;
		public GameObject columnPrefab;
		public GameObject bridgePrefab;
		public GameObject turretPrefab;
		public GameObject ship;

		public GameObject firstPersonCamera;

		public GameObject greenLaser;

		/// <summary>
		/// Net right turns of the pieces dropped from the front. Reaching 4 or -4 resets it to 0,
		/// so -1 and 3 give the same heading.
		/// </summary>
		private int numRightRotations;
		/// <summary>
		/// The same count for the newest piece, updated in createNew before that piece is placed.
		/// </summary>
		private int numRightRotationsCreated;
		/// <summary>
		/// Threshold for the creation roll: on easy, 2 of 4 outcomes pass, so about half the slots
		/// get an obstacle; otherwise 4 of 4 pass, so every slot does.
		/// </summary>
		private int createObstacle;
		private float currentTime;

		private int gameMode;

		/// <summary>
		/// Height of the last type 2 cube, reused by the type 3 cube on the opposite side.
		/// </summary>
		private float lastHeight = -10;

		public int secondsForIncreasing = 20;
		/// <summary>
		/// Starts true, so no speed increase is sent at zero seconds.
		/// </summary>
		private bool increasedSpeed = true;

		public int maxSeconds = 120;
    
		void Start ()
	{
			Screen.showCursor = false;
			pieces=new List<GameObject>();
			pieces.Insert(0,firstPiece);
			pieces.Insert(1,secondPiece);
			pieces.Insert(2,thirdPiece);

			firstPersonCamera.GetComponent<Camera>().enabled = false;

			int difficulty = PlayerPrefs.GetInt ("GameDifficulty");
			if (difficulty == 0)
					createObstacle = 2;
			else
					createObstacle = 4;

			gameMode =	PlayerPrefs.GetInt ("GameMode");

		}
    
		void Update ()
	{	
			Random.seed = System.DateTime.Now.Millisecond;			

			// The clock runs only while ShipBehaviour reports that the ship is not stopped.
			if (!ship.GetComponent<ShipBehaviour>().getStopped())
					currentTime += Time.deltaTime;
    }
    
	
		private void createNew(){
				GameObject prefabToUse;
				string outName;
    
				int random = Random.Range(0,RANDOM_LIMIT);

				if (random == 0){
						prefabToUse = straightPiecePrefab;
						outName = "StraightOut";
        
				}else if (random == 1){
						prefabToUse = rightPiecePrefab;
						// Four right turns make a full circle, so the count wraps to 0. A left
						// turn subtracts, for example 0 to -1, which the direction lookups treat
						// like 3.
						numRightRotationsCreated++;
						if (numRightRotationsCreated == 4)
								numRightRotationsCreated = 0;
						outName = "RightOut";
				}else{
						prefabToUse = leftPiecePrefab;
						numRightRotationsCreated --;
						if (numRightRotationsCreated == -4)
								numRightRotationsCreated = 0;
						outName = "LeftOut";
				}
		
				insertPiece(prefabToUse, outName);
	}
    
	
		private void insertPiece(GameObject pieceObject, string outName){
		
				GameObject lastPiece = pieces[END]; //Last element of pieces list
				Vector3 lastPosition = lastPiece.transform.position;
				// The new piece is created at this exit child of the current last piece, with its
				// rotation, so pieces join end to end.
				GameObject pieceOut = lastPiece.transform.FindChild(outName).gameObject; //The output of the last piece

				GameObject instance = (GameObject) Instantiate (pieceObject, pieceOut.transform.position, pieceOut.transform.rotation);//The new piece to be scene
				instance.SendMessage("setShip", ship.gameObject);
				instance.transform.FindChild("EnterDetector").SendMessage("setWorld", this.gameObject);

				// pieces[0] is the piece about to be dropped, so its turn is added to
				// numRightRotations here.
				if (pieces[0].transform.tag.Equals("RightPiece")){
						numRightRotations++;
						if (numRightRotations == 4)
								numRightRotations = 0;
				}
				else if (pieces[0].transform.tag.Equals("LeftPiece")){
						numRightRotations -- ;
						if (numRightRotations == -4)
								numRightRotations = 0;
				}
		
				if (instance.tag.Equals("StraightPiece")){
						createObstacles(instance);
				}

				// The old piece is destroyed after one second but leaves the list at once, so the
				// list keeps three entries and END stays the last index.
				Destroy(pieces[0],1.0f); //Remove first object of pieces list
				pieces.RemoveAt(0); //Remove it
				pieces.Insert(END,instance); //Last element of pieces is now the new piece
		}

		private void createObstacles(GameObject piece){		
				// Slot x is placed -50*x along the piece: 0, -50, -100 and -150.
				for (int x = 0; x < RANDOM_OBSTACLES; x++){
						int probOfCreation = Random.Range (0,RANDOM_OBSTACLES);
						
						if (probOfCreation < createObstacle){
								int obstacle = Random.Range(0,MAX_OBSTACLE_TYPES);
								
								// Draw 0 gives a cube and 1 a column. Draw 2 gives a pair of cubes
								// at one height, 3 a pair of columns at -1 and 8, 4 a bridge, and
								// any other draw a turret.
								if (obstacle == 0)
										setObstacle(0, -50 * x, piece);
								else if(obstacle == 1)
										setObstacle(1, -50 * x, piece);
								else if (obstacle == 2){
										setObstacle(2, -50 * x, piece);
										setObstacle (3, -50 * x, piece);
								}else if (obstacle == 3){
										setObstacle(4, -50 * x, piece);
										setObstacle (5, -50 * x, piece);
								}else if (obstacle == 4){
										setObstacle (6, -50 * x, piece);
								}else{
										setObstacle(7, -50 * x, piece);
								}
						}
				}
		}

	
		/// <summary>
		/// type picks the prefab and offsets, and stPosition is the distance along the piece.
		/// Lateral offsets use getCreatedPieceForwardVector and distance uses
		/// getCreatedPieceRealForwardVector, both taken from the newest piece's heading.
		/// </summary>
		private void setObstacle (int type, int stPosition, GameObject piece){
				GameObject instance = null;
				float randomWidthForward = 0;
				float randomWidthUp = 0;

		
				if (type == 0){
						// The integer overload excludes its maximum, so this returns 0 or 1, which
						// map to the two sides, -2.5 and 9.5.
						randomWidthForward = Random.Range (0,2);
						if (randomWidthForward == 0f){
								randomWidthForward = -2.5f;
						}else if (randomWidthForward == 1f){
								randomWidthForward = 9.5f;
						}
						randomWidthUp = Random.Range (-2.8f,5f);
						
				}else if (type == 1){
						// 0 and 1 give the sides -1 and 8; 2 gives any float from 0 to 7.
						randomWidthForward = Random.Range (0,3);
						if (randomWidthForward == 0f){
								randomWidthForward = -1f;
						}else if (randomWidthForward == 1f){
								randomWidthForward = 8f;
						}else{
								randomWidthForward = Random.Range (0f,7f);
						}
				}else if (type == 2){
						randomWidthForward = -2.5f;
						randomWidthUp = Random.Range (-2.8f,5f);
						// Type 3 reuses this height, so it must follow type 2, and createObstacles
						// calls them in that order.
						lastHeight = randomWidthUp;
				}else if (type == 3){
						randomWidthForward = 9.5f;
						randomWidthUp = lastHeight;
				}else if (type == 4){
						randomWidthForward = -1f;
				}else if (type == 5){
						randomWidthForward = 8f;
				}

				if (type == 0 || type == 2 || type == 3){
						Vector3 forwardVector = randomWidthForward * getCreatedPieceForwardVector();
						Vector3 upVector = new Vector3(0,randomWidthUp,0);
						Vector3 stVector = stPosition * getCreatedPieceRealForwardVector();
		                
						instance = (GameObject) Instantiate (cubePrefab, piece.transform.position + forwardVector + upVector + stVector , piece.transform.rotation);
						instance.SendMessage("setShip", ship.gameObject);
						// Parenting the obstacle to the piece means it is destroyed along with the
						// piece.
						instance.transform.parent = piece.transform;

				}else if (type == 1 || type == 4 || type == 5){
						Vector3 forwardVector = randomWidthForward * getCreatedPieceForwardVector();
						// Columns sit at a fixed height of 2.6 and are turned 90 degrees about x;
						// only their lateral position varies.
						Vector3 upVector = new Vector3(0,2.6f,0);
						Vector3 stVector = stPosition * getCreatedPieceRealForwardVector();

						instance = (GameObject) Instantiate (columnPrefab, piece.transform.position + upVector + forwardVector + stVector, piece.transform.rotation);
						instance.transform.Rotate(new Vector3(90,0,0));
						instance.SendMessage("setShip", ship.gameObject);
						instance.transform.parent = piece.transform;
				}else if (type == 6){
						randomWidthUp = Random.Range (0,2);
						if (randomWidthUp == 0f){
								randomWidthUp = -0.5f;
						}else if (randomWidthUp == 1f){
								randomWidthUp = 5.5f;
						}

						Vector3 forwardVector = 3.75f * getCreatedPieceForwardVector();
						Vector3 upVector = new Vector3(0,randomWidthUp,0);
						Vector3 stVector = stPosition * getCreatedPieceRealForwardVector();
		
						instance = (GameObject) Instantiate (bridgePrefab, piece.transform.position + forwardVector + upVector + stVector, piece.transform.rotation);
						instance.transform.Rotate(new Vector3(90,0,0));
						instance.SendMessage("setShip", ship.gameObject);
						instance.transform.parent = piece.transform;
				}else if (type == 7){
						randomWidthUp = Random.Range (0,2);
						if (randomWidthUp == 0f){
								randomWidthUp = -2f;
						}else if (randomWidthUp == 1f){
								randomWidthUp = 8.9f;
						}
						
						// Here randomWidthUp holds a lateral offset of -2 or 8.9, and setLeft is
						// sent true for -2.
						Vector3 forwardVector = randomWidthUp * getCreatedPieceForwardVector();
						Vector3 upVector = new Vector3(0,0,0);
						Vector3 stVector = stPosition * getCreatedPieceRealForwardVector();
						
						instance = (GameObject) Instantiate (turretPrefab, piece.transform.position + forwardVector + upVector + stVector, piece.transform.rotation);
						instance.SendMessage("setShip", ship.gameObject);
						instance.SendMessage("setLaser", greenLaser);
						instance.SendMessage("setLeft", randomWidthUp == -2);
						instance.transform.parent = piece.transform;
				}
		}

	
		public bool isCurrentStraightPiece(){
				return pieces[0].transform.tag.Equals("StraightPiece");
		}
    
		/// <summary>
		/// Maps the heading to a yaw of 0, 90, 180 or 270 degrees; for example, 1 or -3 gives 90.
		/// The x angle stays at 180 and turn becomes the z angle.
		/// </summary>
		public Quaternion getCurrentPieceForward(float turn){
				if (numRightRotations == 0){
						return Quaternion.Euler(180,0,turn);
				}else if (numRightRotations == 1 || numRightRotations == -3){
						return Quaternion.Euler(180,90,turn);
				}else if (numRightRotations == 2 || numRightRotations == -2){
						return Quaternion.Euler(180,180,turn);
				}else{
						return Quaternion.Euler(180,270,turn);
				}
		}
    
		/// <summary>
		/// Uses the same heading cases: 0 gives +x, one right turn -z, two -x, and three right
		/// turns or one left turn +z.
		/// </summary>
		public Vector3 getCurrentPieceForwardVector(){
				if (numRightRotations == 0){
						return new Vector3(1,0,0);
				}else if (numRightRotations == 1 || numRightRotations == -3){
						return new Vector3(0,0,-1);
				}else if (numRightRotations == 2 || numRightRotations == -2){
						return new Vector3(-1,0,0);
				}else{
						return new Vector3(0,0,1);
				}
		}
    
		/// <summary>
		/// The same table, driven by the newest piece's counter, gives the across-track axis used
		/// for lateral offsets.
		/// </summary>
		public Vector3 getCreatedPieceForwardVector(){
				if (numRightRotationsCreated == 0){
						return new Vector3(1,0,0);
				}else if (numRightRotationsCreated == 1 || numRightRotationsCreated == -3){
						return new Vector3(0,0,-1);
				}else if (numRightRotationsCreated == 2 || numRightRotationsCreated == -2){
						return new Vector3(-1,0,0);
				}else{
						return new Vector3(0,0,1);
				}
		}

		/// <summary>
		/// Along-track axis of the newest piece: +z at heading 0, then +x, -z and -x for each
		/// further right turn.
		/// </summary>
		public Vector3 getCreatedPieceRealForwardVector(){
				if (numRightRotationsCreated == 0){
						return new Vector3(0,0,1);
				}else if (numRightRotationsCreated == 1 || numRightRotationsCreated == -3){
						return new Vector3(1,0,0);
				}else if (numRightRotationsCreated == 2 || numRightRotationsCreated == -2){
						return new Vector3(0,0,-1);
				}else{
						return new Vector3(-1,0,0);
				}
		}

		public float getTime(){
				return currentTime;
		}


	
		void OnGUI(){

				int seconds;
				int minutes;
				if (gameMode == 1){
						// Mode 1 counts down. With maxSeconds 120 and currentTime 45.3, the
						// difference 74.7 truncates to 74 and shows as "01:14". Other modes show
						// the elapsed time.
						seconds = (int)(maxSeconds - currentTime) % 60;
						minutes = (int)(maxSeconds - currentTime) / 60;
				}else{
						seconds = (int)(currentTime) % 60;
						minutes = (int)(currentTime) / 60;
				}

				GUIStyle style = new GUIStyle(GUI.skin.box);
				style.font = (Font) Resources.Load("Star_Jedi_Rounded");
				style.normal.textColor = Color.yellow;

				string minutesText = string.Empty;
				if (minutes < 10)
						minutesText = "0";
				string secondsText = string.Empty;
				if (seconds < 10)
						secondsText = "0";

				minutesText += minutes;
				secondsText += seconds;
			
				GUI.Box(new Rect(Screen.width - 150,10,100,35), minutesText +":" + secondsText, style);

				// seconds runs from 0 to 59, so with the default of 20 the ship gets increaseSpeed
				// when the clock reads :00, :20 or :40. The flag sends it once per match and
				// re-arms once seconds moves past it.
				if (seconds % secondsForIncreasing == 0 && !increasedSpeed){
						ship.SendMessage("increaseSpeed"); 
						increasedSpeed = true; 
				}else if(seconds % secondsForIncreasing != 0)
						increasedSpeed = false; 

				// The ship's score is stored under Points, which the menu reads on start, before
				// the Shoot scene loads.
				if (gameMode == 1 && currentTime >= maxSeconds){
						PlayerPrefs.SetInt("Points", ship.GetComponent<ShipBehaviour>().getPoints());
						Application.LoadLevel("Shoot");
				}

		}
}
