/*
 * Options screen: Start loads the saved view distance and control mode, and OnGUI draws sliders
 * and toggles on a 480x320 layout that apply quality and volume at once. The control mode is
 * written to isButtons as soon as it is picked, while the view distance is saved as cameraFar only
 * when Back is pressed.
 */
using UnityEngine;
   
public class optionsScript : MonoBehaviour {
	public GUITexture mainTexture;
	public GUIStyle fast;
	public GUIStyle simple;
	public GUIStyle good;
	public GUIStyle fantastik;
	public GUIStyle back;
	public GUIStyle gyro;
	public GUIStyle buttons;
	public bool isGyro;
	public bool isButtons = true;
	private float cameraFar = 100;
	// Use this for initialization
	void Start () {
	
		Vector3 position = mainTexture.transform.position;
		position.z = -8;
		
		mainTexture.transform.position = position;
		mainTexture.pixelInset = new Rect (-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		//cameraFar
		
		if(PlayerPrefs.HasKey("cameraFar")){
			cameraFar = PlayerPrefs.GetFloat("cameraFar");
		}
		
		// A stored 0 selects gyro and any other value selects buttons; without the key the field
		// defaults (buttons on, gyro off) apply.
		if(PlayerPrefs.HasKey("isButtons"))
		{
			if(PlayerPrefs.GetInt("isButtons") == 0){
				isButtons = false;
				isGyro = true;
			}else{
				isButtons = true;
				isGyro = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	void OnGUI(){
		
		AutoResize (480 ,320);

	
		AudioListener.volume= GUI.HorizontalSlider(new Rect (120,260, 240, 40),AudioListener.volume,0, 1);
		// The slider keeps cameraFar between 100 and 1000; the race scene falls back to 200 when
		// nothing is saved.
		cameraFar = GUI.HorizontalSlider(new Rect (120,220, 240, 40), cameraFar,100, 1000);

		
			// Each toggle is drawn checked when it matches the current quality level, so the three
			// act as one radio group.
			if (GUI.Toggle(new Rect (170,10, 140, 40), QualitySettings.currentLevel==QualityLevel.Fastest, "", simple )) {
			QualitySettings.currentLevel = QualityLevel.Fastest;
		}

		
			if (GUI.Toggle(new Rect (170,60, 140, 40), QualitySettings.currentLevel==QualityLevel.Good, "", good  )) {
			QualitySettings.currentLevel = QualityLevel.Good;
		}
		if (GUI.Toggle(new Rect (170,110, 140, 40), QualitySettings.currentLevel==QualityLevel.Beautiful, "", fantastik  )) {
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		}
		
		// Gyro and buttons are kept exclusive; the 0 or 1 stored under isButtons is what the race
		// scene reads.
		if (GUI.Toggle(new Rect (80, 160, 130, 40), isGyro, "", gyro  )) {
			PlayerPrefs.SetInt("isButtons", 0);
			isGyro = true;
			isButtons = false;
		}
		
		if (GUI.Toggle(new Rect (260, 160, 130, 40), isButtons, "", buttons  )) {
			PlayerPrefs.SetInt("isButtons", 1);
			isGyro = false;
			isButtons = true;
		}
		if (GUI.Button (new Rect (6, 260, 70, 80), "", back  )) {
			Application.LoadLevel("mainMenu");
			PlayerPrefs.SetFloat("cameraFar", cameraFar);
		}
	}
	
	
	void AutoResize(float screenWidth,float screenHeight)
	{
		
		Vector3 scale = new Vector3(Screen.width / screenWidth,Screen.height / screenHeight, 1.0f);
	  
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
	   
	}
	}
