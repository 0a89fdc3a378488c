/*
 * Runs one race on a track. Awake spawns the chosen car at a saved checkpoint, wires the camera,
 * compass, skidmarks and on-screen control textures to it, and sizes the HUD from the screen. Each
 * frame Update checks whether the car is alive and times the run between the car's start and
 * finish flags against timeToWin. OnGUI reads the resulting win, lose and pause state to draw
 * overlays whose buttons load other scenes, with PlayerPrefs carrying state between scenes.
 */
using UnityEngine;

public class mainSceneScript : MonoBehaviour {
	
	public float timeToWin;
	public string nextTrack;
	
	public GameObject[] vehicles;
	public GameObject currentVhicle;
	public int currentVehicleIndex;
	
	public GameObject[] playerResps;
	public GameObject[] botCars;
	public Skidmarks skidmarks;
	public GameObject start;
	public GameObject finish;
	
	public Vector2 Acc;

	public GUITexture buttonHandbrake;
	
	public GUITexture buttonUp;
	public GUITexture buttonDown;

    public GUITexture buttonLeft; 
    public GUITexture buttonRight; 
	
	public GUIStyle buttonPause;

	public GUITexture timerTexture;

	
	public GUIStyle buttonHiLow;
	public Texture2D Hi;
	public Texture2D Low;
	
	public GUIStyle buttonLockOnOff;
	public Texture2D lockOn;
	public Texture2D lockOff;
	
	public GUITexture pausedMenu;
	public GUIStyle pauseExitButton;
	public GUIStyle pausePlayButton;
	
	public GUITexture youLoose;
	public GUIStyle looseMenu;
	public GUIStyle looseRestart;
	
	public GUIStyle youWin;
	public GUIStyle carFound;
	
	
	public GUIText speedText;
	public GUIText timeText;
	public GUIText timeToWinText;

	public bool isPaused;
	public bool isMap;
	public bool isPressed;
	public bool isLow;
	public bool isLock;
	public float startTime;
	public float gameTime;
	public bool isLoose;
	public bool isWin;
	
	bool isHuman;
	public bool isGameOver;
	
	public GameObject camera;
	GameObject HUDCamera;
	public GameObject compas;
	public int respIndex;
	
	void Awake(){
		AdmobAd.Instance().LoadInterstitialAd(true);
		
		// A missing carIndex is stored as 0, so the first vehicle prefab is used.
		if (!PlayerPrefs.HasKey("carIndex")) {
			PlayerPrefs.SetInt("carIndex", 0);
		}
		currentVehicleIndex = PlayerPrefs.GetInt ("carIndex");

		
		// respIndex keeps its inspector value unless this level has a saved checkpoint; the key is
		// then reset to 0, so a saved checkpoint applies to one load only unless something stores
		// it again.
		if(PlayerPrefs.HasKey(Application.loadedLevelName+"checkpoint")){
			respIndex = PlayerPrefs.GetInt (Application.loadedLevelName+"checkpoint");
		}

		//go checkpoint reset
		PlayerPrefs.SetInt(Application.loadedLevelName+"checkpoint", 0);
		
		//create
		currentVhicle = (GameObject)Instantiate(vehicles[currentVehicleIndex], playerResps[respIndex].transform.position, playerResps[respIndex].transform.rotation);
		currentVhicle.GetComponent<CarControl>().compas = compas;
		currentVhicle.GetComponent<CarControl>().target = start;
		currentVhicle.GetComponent<CarDynamics>().SetController("Axis");
		currentVhicle.GetComponent<CarDynamics>().SetController("Mobile");
		
		//camera
		
		camera.transform.position = currentVhicle.transform.position;
		
		camera.GetComponent<CarCameras>().target = currentVhicle.transform;
		
		camera.transform.position = currentVhicle.transform.position;
		
		if(PlayerPrefs.HasKey("cameraFar")){
			camera.camera.farClipPlane = PlayerPrefs.GetFloat("cameraFar");
		}else{
			camera.camera.farClipPlane = 200f;
		}
		
		//skidmarks
		if(currentVhicle.transform.GetComponent<CarDynamics>().skidmarks == null && skidmarks){
			currentVhicle.transform.GetComponent<CarDynamics>().skidmarks = (Skidmarks)Instantiate(skidmarks, Vector3.zero, Quaternion.identity);
		}
		
		//compas
		compas.SetActive(false);
		
		//timertexture
		timerTexture.gameObject.SetActive(false);
		
		//timetowin
		timeToWinText.gameObject.SetActive(false);
		
		//lose
		Vector3 position = youLoose.transform.position;
		position.z = 10;
		
		youLoose.transform.position = position;
		
		
		//buttons
		
		buttonHandbrake.pixelInset = new Rect (Screen.width/2 - Screen.width/15 - Screen.width/30,
		                                       Screen.height/50,
		                                       Screen.width/15,Screen.width/15);
		
		// Insets are offsets from each texture's position, with sizes taken from Screen.width by
		// integer division; at 800 pixels wide the throttle button is 160 square and starts at x =
		// 400 - 114 - 26 = 260.
		buttonUp.pixelInset = new Rect (Screen.width/2  - Screen.width/7 - Screen.width/30,
		                                -Screen.height/2 + Screen.width/20,
		                                Screen.width/5,Screen.width/5);
		
		buttonDown.pixelInset = new Rect (Screen.width/2  - Screen.width/7*2 - Screen.width/30,
		                                  -Screen.height/2 + Screen.width/20,
		                                  Screen.width/7,Screen.width/7);
		
		youLoose.pixelInset = new Rect (-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		timerTexture.pixelInset = new Rect (-Screen.width/(2.05f),
		                                    -Screen.height/(10f),
		                                    Screen.height/10,Screen.height/12);
		
		
		// The car's mobile controller is handed these textures for its throttle, brake and
		// handbrake buttons.
		currentVhicle.GetComponent<MobileCarController>().throttleButton.texture = buttonUp;
		currentVhicle.GetComponent<MobileCarController>().brakeButton.texture = buttonDown;
		currentVhicle.GetComponent<MobileCarController>().handbrakeButton.texture = buttonHandbrake;
		
		 
		 buttonLeft.pixelInset = new Rect (-Screen.width/2  + Screen.width/20,
		                                  -Screen.height/2 + Screen.width/20,
		                                  Screen.width/7,Screen.width/7);
		 buttonRight.pixelInset = new Rect (-Screen.width/2  + Screen.width/20 + Screen.width/7,
		                                  -Screen.height/2 + Screen.width/20,
		                                  Screen.width/7,Screen.width/7);
		
		
		currentVhicle.GetComponent<MobileCarController>().leftButton.texture = buttonLeft;
		currentVhicle.GetComponent<MobileCarController>().rightButton.texture = buttonRight;
		
		// A stored isButtons of 0 means gyro steering: the left and right buttons are hidden and
		// the controller is told not to use them; any other value, or no key, leaves the steering
		// buttons in place.
		if(PlayerPrefs.HasKey("isButtons"))
		{
			if(PlayerPrefs.GetInt("isButtons") == 0){
				buttonLeft.gameObject.SetActive(false);
				buttonRight.gameObject.SetActive(false);
				currentVhicle.GetComponent<MobileCarController>().isButtons = false;
			}else if(PlayerPrefs.GetInt("isButtons") == 1)
			{
			}
		}		
		
		
		pausedMenu.pixelInset = new Rect (-Screen.width/(4),
		                                   -Screen.height/(4),
		                                   Screen.width/2,Screen.height/2);
		
		pausedMenu.gameObject.SetActive(false);
		
		
		//text
		
		speedText.pixelOffset = new Vector2(-Screen.width/(8), -Screen.height/(2.5f));
		speedText.fontSize = Screen.height/(10);
		
		
		timeToWinText.pixelOffset = new Vector2(-Screen.width/(2.37f), -Screen.height/(15.7f));
		timeToWinText.fontSize = Screen.height/(10);
		timeToWinText.text = timeToWin.ToString();
		timeToWinText.gameObject.SetActive(false);
	
	}

	/// <summary>
	/// GetInput, PauseMenu and getSpeed have empty bodies, so each frame only the alive check and
	/// the race timer do work.
	/// </summary>
	void Update () {
		GetInput();
		PauseMenu ();
		getSpeed();
		getCarAlife();
		startFinish();
	}



	void startFinish(){
		if (currentVhicle.GetComponent<CarControl>().isStart && !currentVhicle.GetComponent<CarControl>().isFinish) {
			// A startTime of 0 marks a run that has not started, so Time.time is recorded once, on
			// the first frame after the start flag.
			if(startTime == 0){
				startTime = Time.time;
			}

			// Elapsed time is rounded to two decimals: 12.3456 s becomes round(1234.56) = 1235,
			// then 12.35.
			gameTime = Mathf.Round ((Time.time - startTime)*100)/100;
			timeToWinText.text = gameTime.ToString();
		}
		
		
		// Runs on every frame once the finish flag is set, using the last time recorded before
		// finishing; a tie with timeToWin counts as a win and writes 1 under the nextTrack key,
		// and both outcomes end the controller's game.
		if (currentVhicle.GetComponent<CarControl>().isFinish) {
			if(gameTime <= timeToWin ){
				isWin = true;

				PlayerPrefs.SetInt(nextTrack, 1);
				
				currentVhicle.GetComponent<MobileCarController>().isGameOver = true;
			}else{
				isLoose = true;
				currentVhicle.GetComponent<MobileCarController>().isGameOver = true;
			}
		}
		
	}


	
	/// <summary>
	/// Same virtual 480x320 scaling as the menus, so every rect in OnGUI is in that layout.
	/// </summary>
	void AutoResize(float screenWidth,float screenHeight)
	{
		
		Vector3 scale = new Vector3(Screen.width / screenWidth,Screen.height / screenHeight, 1.0f);
	  
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
	   
	}

	void OnGUI(){

		AutoResize (480 ,320);

		
	
		// The pause button is drawn only while the car's controller is not game over.
		if(!currentVhicle.GetComponent<MobileCarController>().isGameOver )
		if (GUI.Button (new Rect (430,37, 40, 40), "", buttonPause)) {
			// Toggling off here resets timeScale to 1; toggling on leaves it, and the isPaused
			// block below then holds it at 0 on every GUI pass.
			isPaused = !isPaused;
			pausedMenu.gameObject.SetActive(isPaused);
			if(Time.timeScale == 0){
				Time.timeScale = 1;
			}

		}
		
	
		if(isPaused){
			
			Time.timeScale = 0;
			
			// Both pause buttons restore timeScale to 1 before loading, since Time.timeScale is
			// global and a scale of 0 would carry into the next scene.
			if (GUI.Button (new Rect (170,180, 50, 30), "", pausePlayButton)) {
				Time.timeScale = 1;
				isPaused = false;
				Application.LoadLevel("loading");
			}
			if (GUI.Button (new Rect (260,180, 50, 30), "", pauseExitButton)) {
				Time.timeScale = 1;
				isPaused = false;
				Application.LoadLevel("garage");
			}
			
		}
		
	
		if(isWin){
			if (GUI.Button (new Rect (120,80, 240, 160), "", youWin)) {
				AdmobAd.Instance().ShowInterstitialAd();
				Application.LoadLevel("choseTrack");
			}
		}
		
		// The car-found panel stays up until clicked, which clears the car's flag.
		if(currentVhicle.GetComponent<CarControl>().isCarFound){
			if (GUI.Button (new Rect (120,80, 240, 160), "", carFound)) {
				currentVhicle.GetComponent<CarControl>().isCarFound = false;
			}
		}


		
		// Shown when the car is dead or the time limit was missed; both buttons show an
		// interstitial ad before loading the main menu or the loading scene.
		if(currentVhicle.GetComponent<CarControl>().isAlife == false ||isLoose){
			
			youLoose.gameObject.SetActive(true);		
			if (GUI.Button (new Rect (280,160, 65, 73), "", looseMenu)) {
				AdmobAd.Instance().ShowInterstitialAd();
				Application.LoadLevel("mainMenu");
			}
			
			if (GUI.Button (new Rect (140,160, 65, 73), "", looseRestart)) {
				AdmobAd.Instance().ShowInterstitialAd();
				Application.LoadLevel("loading");
			}
			
		}
		

		
	}






	/// <summary>
	/// Passes the car's death to its mobile controller as game over, which also hides the pause
	/// button in OnGUI.
	/// </summary>
	public void getCarAlife(){
		if(!currentVhicle.GetComponent<CarControl>().isAlife){
			currentVhicle.GetComponent<MobileCarController>().isGameOver = true;
		}
		
	}
	
	
	
	public void getSpeed(){
		
		
	}
	
	public void PauseMenu(){
		
		
	}
	
	
	
	public void GetInput ()
	{
		
		
		
	}
	
	
	
}
