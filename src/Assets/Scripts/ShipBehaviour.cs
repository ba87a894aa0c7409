/*
 * Flies the player ship and tracks its health, points and pause state. Start picks a forward speed
 * from the saved difficulty. While not stopped, each frame moves the ship along the current world
 * piece and handles the wing toggle. Other objects report hits through obstacleCollision and
 * wallCollision, which lower health until destroyed() sets stopped and stamps endTime. endGame
 * then loads the next scene two seconds later. OnGUI draws the health bar, the points in mode 1,
 * and the pause menu.
 */
using UnityEngine;

public class ShipBehaviour : MonoBehaviour {
	/// <summary>
	/// Units per second. Difficulty sets it, each wing toggle changes it by 50, and increaseSpeed
	/// adds 10.
	/// </summary>
	private int forwardSpeed;
	public int easySpeed = 60;
	public int normalSpeed = 80;
	public int hardSpeed = 120;

	public int upSpeed = 10;
	public int sideSpeed = 15;
	public int rotateSpeed = 45;
	public int turnSpeed = 1200;
	public int numParticles = 100;

	public int jumpSize = 2;

	public GameObject world;
	public GameObject laser;
	private float rotation;
	/// <summary>
	/// Set to the roll on curved pieces or to ±15 after a wall hit, then eased back by 0.5 per
	/// frame on straight pieces.
	/// </summary>
	private float actualTurn; //to know where the ship is turning
	private bool wingsOpenned = true;
	/// <summary>
	/// True while paused or after destruction. getStopped lets the cannon scripts stop firing too.
	/// </summary>
	private bool stopped;
	private bool pauseMenuActivated;
	private int health = 100;
	private Texture2D healthBarTexture;
	private int points;
	public GameObject soundEffects;
	private int gameMode;
	/// <summary>
	/// Stays zero until destroyed() stamps it, which is what endGame waits for.
	/// </summary>
	private float endTime;

	// Use this for initialization
	void Start () {

		soundEffects.SendMessage("playXWing");
		// The bar starts green.
		setHealthBarTexture(0,1,0);
		gameMode = PlayerPrefs.GetInt( "GameMode" );
		int difficulty = PlayerPrefs.GetInt( "GameDifficulty" );
		// A difficulty of 0 is easy and 1 is normal; any other saved value falls through to hard.
		if( difficulty == 0){
			forwardSpeed = easySpeed;
		}
		else if(difficulty == 1){
			forwardSpeed = normalSpeed;
			rotateSpeed +=10;
		}
		else{
			forwardSpeed = hardSpeed;
			rotateSpeed +=20;
		}
	}
	
	// Update is called once per frame
	void Update(){
		// When stopped, endGame acts only after destruction, so a pause simply freezes the ship.
		if(!stopped){
			move();
			setWings();
		}
		else{
			endGame();
		}
		// Checked even when stopped, so Escape can resume the game.
		pause();
	}

	public void move(){

		// Move the ship forward
		float frameForwardSpeed = Time.deltaTime * forwardSpeed;


		float planeAug = 0;
		
		
		// Move up or down
		float axisVertical = Input.GetAxis("Vertical");		
		// Climbing is allowed only below y = 7, while descending is always allowed, which caps the
		// altitude.
		if((transform.position.y < 7) || axisVertical < 0){
			planeAug = axisVertical * Time.deltaTime * upSpeed;
		}

		float sideMovement;

		// Check if the actual piece wall
		if (world.GetComponent<WorldBehaviour>().isCurrentStraightPiece()){
			// Evaluate sideMovement
			sideMovement = Input.GetAxis("Horizontal")* Time.deltaTime *sideSpeed;
			//turns the ship
			transform.rotation = world.GetComponent<WorldBehaviour>().getCurrentPieceForward( actualTurn ); 
			// Simulate going to the side
			if(actualTurn > 0){
				// After a wall hit sets 15, it takes 30 frames to return to zero.
				actualTurn -= 0.5f;
			}
			else if(actualTurn < 0){
				actualTurn += 0.5f;
			}

		}
		else{

			// Evaluate angles
			float angulation = Input.GetAxis("Horizontal")* Time.deltaTime;
			// Yaw accumulates across frames. With axis 1, dt 0.02 and rotateSpeed 45, it gains
			// 0.9° per frame, while the roll is 0.02 × 1200 = 24°.
			rotation += angulation * rotateSpeed;
			angulation = angulation * turnSpeed ;

			//Set the rotation axes
			transform.rotation = Quaternion.Euler(180, rotation, angulation);
			

			// No sideways drift on curved pieces; steering there only turns the ship.
			sideMovement = 0;

			// The last roll carries into the next straight piece, where it eases off.
			actualTurn = angulation;
		}

		// Moving the ship to the right position
		Vector3 move =(transform.forward*-1)*frameForwardSpeed;
	
		// The ship flies along -forward. At speed 80 and dt 0.02, it moves 1.6 units per frame.
		transform.position = transform.position + move;
		transform.position += new Vector3(0,planeAug,0); //this is for move up and down

		// Move right or left
		transform.position += sideMovement*world.GetComponent<WorldBehaviour>().getCurrentPieceForwardVector();

	}

	/// <summary>
	/// Closing the wings adds 50 and opening subtracts 50, so each pair of toggles leaves the speed
	/// unchanged.
	/// </summary>
	public void setWings(){
		if(Input.GetButtonDown( "Fire2" )){ 

			soundEffects.SendMessage("playXWing");
			if(wingsOpenned){
				animation.Blend("Close");
				forwardSpeed += 50;
				wingsOpenned = false;
			}
			else{
				animation.Blend("Open");
				forwardSpeed -= 50;
				wingsOpenned = true;
			}
		}
	}

	public void endGame(){
		// Waits two seconds after destruction so the explosion can be seen before the scene
		// changes.
		if(endTime > 0 && Time.time - endTime > 2){

			if(gameMode == 1){ //defence
				Application.LoadLevel("Defeat");
			}else{ //arcade
				// Arcade mode saves the elapsed world time for the menu scene before loading it.
				PlayerPrefs.SetFloat("EndTime", world.GetComponent<WorldBehaviour>().getTime());
				Application.LoadLevel("Menu");
			}
		}
	}

	public void pause(){
		// The health check blocks unpausing after destruction, which would otherwise clear stopped
		// and move the ship again.
		if(Input.GetKeyUp(KeyCode.Escape) && health > 0){ 
			stopped = !stopped;
			activatePauseMenu();
		}
	}
	private void activatePauseMenu(){
		pauseMenuActivated = !pauseMenuActivated;
	}

	private void showPauseMenu(){

		GUIStyle bgBox = new GUIStyle( GUI.skin.box );
		
		
		
		// A screen-sized box lies behind the menu buttons.
		GUI.Box( new Rect( 0, 0, Screen.width, Screen.height), string.Empty, bgBox );
		
		
		
		GUIStyle msgStyle = new GUIStyle( GUI.skin.button );
		
		msgStyle.font = (Font)Resources.Load( "Star_Jedi_Rounded" );
		
		msgStyle.fontSize = 30;
		
		msgStyle.normal.textColor = Color.yellow;
		
		msgStyle.alignment = TextAnchor.MiddleCenter;
		
		
		
		int height = 60;
		
		int width = 320;
		
		
		
		if( GUI.Button( new Rect( Screen.width/2- 120, Screen.height /2 - 150, width, height ), "main menu", msgStyle ) )
			
		{ 
			
			soundEffects.SendMessage("playLaser");		
			//Reset player pref
			PlayerPrefs.SetInt("Points", 0);
			PlayerPrefs.SetFloat("Time", 0);	
			Application.LoadLevel("Menu");  
			
		}


		if( GUI.Button( new Rect( Screen.width/2- 120, Screen.height /2 -70, width, height ), "exit to desktop", msgStyle ) )
			
		{ 
			
			soundEffects.SendMessage("playChewy");		
			//Reset player pref
			PlayerPrefs.SetInt("Points", 0);
			PlayerPrefs.SetFloat("Time", 0);	
			Application.Quit();  
			
		}
	}

	public void obstacleCollision(){
		transform.FindChild("CenterExplosion").gameObject.particleSystem.Emit(50);
		hit();
	}

	/// <summary>
	/// The wall's tag also names a child particle system on the ship. Left and Right walls push the
	/// ship back along the piece's forward vector and set a counter-roll.
	/// </summary>
	public void wallCollision(Transform element){
		string side = element.tag;


		// The try block swallows the exception when no child matches the tag.
		try{
		transform.FindChild(side).gameObject.particleSystem.Emit(numParticles);
		}
		catch(System.Exception){
		}
		if( side.Contains("Left") ){
			transform.position += jumpSize * world.GetComponent<WorldBehaviour>().getCurrentPieceForwardVector();
			hit();
			actualTurn = 15;
			
		}
		else if( side.Contains("Right" ) ){
			transform.position -= jumpSize * world.GetComponent<WorldBehaviour>().getCurrentPieceForwardVector();
			hit();
			actualTurn = -15;
		}else if(side.Equals("FrontExplosion")){
			health = 0;
			destroyed();
		}
	}

	/// <summary>
	/// At 5 damage per hit, full health lasts 20 hits. The bar turns yellow at 50 and red at 25.
	/// </summary>
	private void hit(){
		health -= 5;

		soundEffects.SendMessage("playR2");

		//Change color
		if( health <=50 &&  health > 25 ){
			setHealthBarTexture(1,1,0);
		}
		else  if(health <= 25){
			setHealthBarTexture(1,0,0);
		}

		if(health <= 0){
			//this is all
			destroyed();
		}

	}

	/// <summary>
	/// At 40 damage, full health goes 100 → 60 → 20 (red) → -20, so the third hit destroys the
	/// ship.
	/// </summary>
	private void laserHit(){
		health -= 40;	
	
		soundEffects.SendMessage("playR2");
		
		transform.FindChild("FrontExplosion").gameObject.particleSystem.Emit(100);
		//Change color
		if( health <=50 &&  health > 25 ){
			setHealthBarTexture(1,1,0);
		}
		else  if(health <= 25){
			setHealthBarTexture(1,0,0);
		}
		
		if(health <= 0){
			//this is all
			destroyed();
		}
		
	}

	/// <summary>
	/// Hides the base and all four wing groups instead of destroying the object, so the explosion
	/// and smoke children stay alive.
	/// </summary>
	private void destroyed(){
	stopped = true;

		transform.FindChild("DestroyExplosion").gameObject.particleSystem.Emit(1000);
		
		transform.FindChild("DestroySmoke").gameObject.particleSystem.Emit(500);
		
		transform.FindChild("Base").renderer.enabled=false;
		// Destroy right wings
		Transform parent = transform.FindChild("RightWingGroup");
		Transform wings1 = parent.FindChild("WingGroup");
		wings1.FindChild("Motor").renderer.enabled=false;
		wings1.FindChild("CannonPart1").renderer.enabled=false;
		wings1.FindChild("CannonPart2").renderer.enabled=false;
		wings1.FindChild("Wing").renderer.enabled=false;
		
		
		Transform wings2 = parent.FindChild("WingGroup001");
		wings2.FindChild("Motor001").renderer.enabled=false;
		wings2.FindChild("CannonPart003").renderer.enabled=false;
		wings2.FindChild("CannonPart004").renderer.enabled=false;
		wings2.FindChild("Wing001").renderer.enabled=false;
		
		
		//Destroy left wings
		Transform parent2 = transform.FindChild("LeftWingGroup");
		
		Transform wings3 = parent2.FindChild("WingGroup002");
		wings3.FindChild("Motor002").renderer.enabled=false;
		wings3.FindChild("CannonPart005").renderer.enabled=false;
		wings3.FindChild("CannonPart006").renderer.enabled=false;
		wings3.FindChild("Wing002").renderer.enabled=false;
		
		
		Transform wings4 = parent2.FindChild("WingGroup003");
		wings4.FindChild("Motor003").renderer.enabled=false;
		wings4.FindChild("CannonPart007").renderer.enabled=false;
		wings4.FindChild("CannonPart008").renderer.enabled=false;
		wings4.FindChild("Wing003").renderer.enabled=false;

		endTime = Time.time;
		PlayerPrefs.SetFloat("Time", world.GetComponent<WorldBehaviour>().getTime());

		soundEffects.SendMessage("playExplosion");

		// Points are zeroed after the time is saved.
		PlayerPrefs.SetInt("Points", 0);
	}

	/*
	Getter and Setters
	*/
	public void increaseSpeed(){
		// Speed and turn rate both rise; each call adds 10 and 3.
		forwardSpeed += 10;
		rotateSpeed +=3;
	}

	public int getSpeed(){
		return forwardSpeed;
	}

	public bool getStopped(){
		return stopped;
	}

	public void sumPoints(int newPoints){
		points += newPoints;
	}

	public int getPoints(){
		return points;
	}


	/*
	* All that related to drawings
	*/

	private void OnGUI(){
		// At zero health the bar width would be zero or negative, so it is skipped.
		if(health > 0){
			setHealthBar();
		}

		if(gameMode == 1){
			setPoints();
		}

		if(pauseMenuActivated){
			showPauseMenu();
		}
	}

	private void setPoints(){

		GUIStyle box = new GUIStyle( GUI.skin.box );
		
		box.font = (Font)Resources.Load( "Star_Jedi_Rounded" );
		box.fontSize = 12;
		box.normal.textColor = Color.yellow;
		GUI.Box( new Rect( Screen.width /2 -75 , 5, 155, 25 ) , "Points: "+points,box);
	}

	private void setHealthBar(){

		// Begin the GUI rendering
		GUIStyle healthStyle = new GUIStyle( GUI.skin.box );
		
		healthStyle.alignment = TextAnchor.MiddleLeft;
		
		healthStyle.font = (Font)Resources.Load( "Star_Jedi_Rounded" );

		healthStyle.normal.textColor = Color.black;
		
		healthStyle.normal.background = healthBarTexture;
		
		// Health bar
		GUI.Box( new Rect( 20, 10, this.health * 5, 20), "Health", healthStyle );	
	}

	/// <summary>
	/// Builds a fresh 2×2 texture filled with one half-transparent colour, replacing the previous
	/// one.
	/// </summary>
	private void setHealthBarTexture(float r, float g, float b){
		Color color = new Color(r,g,b,0.5f); //color r,g,b,alpha
		
		Color[] colors = new Color[4];
		for(int i = 0; i < colors.Length; i++){
			colors[i] = color;
		}
		
		healthBarTexture = new Texture2D(2, 2);
		
		healthBarTexture.SetPixels(colors);
		
		healthBarTexture.Apply();
	}
}
