/*
 * Draws the main menu: Start stretches the background texture over the whole screen and hides the
 * loading effect, then OnGUI draws image-only buttons on a 480x320 layout. Each race button stores
 * the isFreeRide flag in PlayerPrefs before showing the loading effect and loading the garage
 * scene.
 */
using UnityEngine;

   
public class mainMenuScript : MonoBehaviour {
	public GUITexture mainTexture;
	public  GUIStyle freeRideButton;
	public  GUIStyle quickRaceButton;
	public GUIStyle optionsButton;
	public GUIStyle exitButton;
	public Vector2 touchCoord;
	public bool isTouched;
	public string lockedCars;
	public GameObject loadingEffect;
		
		void Start () {
			Vector3 position = mainTexture.transform.position;
		position.z = -8;
		
		mainTexture.transform.position = position;
			mainTexture.pixelInset = new Rect (-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		loadingEffect.SetActive(false);
		}
	

		
		void OnGUI(){

			AutoResize (480 ,320);
		
			if (GUI.Button (new Rect (310,225, 160, 40),"", quickRaceButton)) {
				
				PlayerPrefs.SetInt("isFreeRide", 0);
			
				loadingEffect.SetActive(true);
				
				Application.LoadLevel("garage");
		
			}

			if (GUI.Button (new Rect (310,265, 160, 40),"", optionsButton)) {
				loadingEffect.SetActive(true);
				Application.LoadLevel("options");
			}
			

			if (GUI.Button (new Rect (0,0, 0, 0),"", freeRideButton)) {
				
				PlayerPrefs.SetInt("isFreeRide", 1);
		
				loadingEffect.SetActive(true);
			
				Application.LoadLevel("garage");

			}
		
		
			if (GUI.Button (new Rect (440,10, 40, 40),"", exitButton)) {
				AdmobAd.Instance().ShowInterstitialAd();
				Application.Quit();
				
			}
	
	}

		/// <summary>
		/// Scales all later GUI drawing from a virtual screenWidth x screenHeight layout to the
		/// real screen; at 960x640 the scale is 2,2, so the quick race rect (310,225,160,40) covers
		/// (620,450,320,80).
		/// </summary>
		void AutoResize(float screenWidth,float screenHeight)
        {
			
			Vector3 scale = new Vector3(Screen.width / screenWidth,Screen.height / screenHeight, 1.0f);
		  
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
			
		   
		}



			
		void Update () {
		

		}
		}
