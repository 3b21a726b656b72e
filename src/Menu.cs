/*
 * A persistent IMGUI menu shown on the menu scene and whenever time is paused. Play, labelled
 * Restart outside the menu, loads the Start scene and resets the gas count and time scale.
 * Settings shows sensitivity and quality sliders, and Controls shows the key bindings. Update
 * applies the chosen quality every frame and maps it to a CamerSettings camera index. During play,
 * only the gas-can counter is drawn.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Rects are computed once from the screen size in Awake, so a later resolution change does not
	/// move them.
	/// </summary>
	private Rect playRect;
	private Rect settingsRect;
	private Rect ctrlsRect;
	private Rect sensXRect;
	private Rect sensYRect;
	private Rect textXRect;
	private Rect textYRect;
	private Rect sensBGRect;
	private Rect controlsRect;
	private Rect qualTextRect;
	private Rect qualRect;
	
	
	private string playbuttonstring = "Play";
	private string ctrls = " W, A, S, D  -  MOVE\n SPACE  -  Jump\n LEFT CTRL/LEFT ALT  -  CROUCH\n E / LMB  -  INTERACT\n P  -  PAUSE";
	private string mousx = "HORIZONTAL SENSITIVITY";
	private string mousy = "VERTICAL SENSITIVITY";
	
	public GUISkin skin;
	private int settings = 0;
	private int level;
	private int qual;
	private string qualstring;
	
	public Texture logo;
	
	void Update ()
	{
		if(Application.loadedLevelName != "Manu")
		{
			playbuttonstring = "RESTART";
		}
		else 
		{
			playbuttonstring = "PLAY";
		}
		// Applied every frame, not only when the slider moves.
		QualitySettings.SetQualityLevel(qual);
		// Quality 0–1 selects camera 2, 2–3 selects camera 1, and 4–5 selects camera 0.
		switch(qual)
		{
		case 0:
			qualstring = "FASTEST";
			CamerSettings.setting = 2;
			break;
		case 1:
			qualstring = "FAST";
			CamerSettings.setting = 2;
			break;
		case 2:
			qualstring = "SIMPLE";
			CamerSettings.setting = 1;
			break;
		case 3:
			qualstring = "GOOD";
			CamerSettings.setting = 1;
			break;
		case 4:
			qualstring = "BEAUTIFUL";
			CamerSettings.setting = 0;
			break;
		case 5:
			qualstring = "FANTASTIC";
			CamerSettings.setting = 0;
			break;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		playRect = new Rect(Screen.width*0.1f, Screen.height*0.5f, 200, 50);
		settingsRect = new Rect(Screen.width*0.1f, Screen.height*0.5f+70, 200, 50);
		ctrlsRect = new Rect(Screen.width*0.1f, Screen.height*0.5f+140, 200, 50);
		sensXRect = new Rect(Screen.width*0.5f, Screen.height*0.5f+30, 200, 20);
		sensYRect = new Rect(Screen.width*0.5f, Screen.height*0.6f+30, 200, 20);
		textXRect = new Rect(Screen.width*0.5f, Screen.height*0.5f, 400, 50);
		textYRect = new Rect(Screen.width*0.5f, Screen.height*0.6f, 400, 50);
		sensBGRect = new Rect(Screen.width*0.5f-10, Screen.height*0.5f-10, 270, 290);
		controlsRect = new Rect(Screen.width*0.5f, Screen.height*0.5f, 240, 200);
		qualTextRect = new Rect(Screen.width*0.5f, Screen.height*0.7f, 220, 200);
		qualRect = new Rect(Screen.width*0.5f, Screen.height*0.7f+30, 220, 20);
	}
	
	void Start ()
	{
		// Remembers the scene index so OnLevelWasLoaded can close any open panel when the scene
		// actually changes.
		level = Application.loadedLevel;
		qual = QualitySettings.GetQualityLevel();
	}
	
	void OnLevelWasLoaded (int lvl)
	{
		if(level!=lvl)
		{
			settings = 0;
			level = lvl;
		}
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		// Pause is detected only by timeScale being exactly 0.
		if(Time.timeScale==0 || Application.loadedLevelName == "Manu")
		{
			if(Time.timeScale==0)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			}
			GUI.DrawTexture(new Rect(Screen.width*0.5f-200, 10, 400, 200), logo);
			if (GUI.Button(playRect, playbuttonstring)) 
			{
				Application.LoadLevel("Start");
				GasCounter.counter = 0;
				Time.timeScale = 1;
				// With timeScale just set to 1, this restores a 0.02-second physics step.
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
			}
			// Each panel's button is hidden while that panel is open, and the panel draws a BACK
			// button in the same rect, so the spot toggles the panel.
			if (settings != 1 && GUI.Button(settingsRect, "SETTINGS")) 
			{
				settings = 1;
			}
			if (settings != 2 && GUI.Button(ctrlsRect, "SEE CONTROLS")) 
			{
				settings = 2;
			}
			if (settings == 1) 
			{
				GUI.Box(sensBGRect, string.Empty);
				GUI.Label(textXRect, mousx);
				GUI.Label(textYRect, mousy);
				MouseLook.speedx = GUI.HorizontalSlider(sensXRect, MouseLook.speedx, 0.5f, 20.0f);
				MouseLook.speedy = GUI.HorizontalSlider(sensYRect, MouseLook.speedy, 0.5f, 20.0f);
				GUI.Label(qualTextRect, "QUALITY: " + qualstring);
				// The cast truncates the slider value, so 2.7 becomes quality 2.
				qual = (int)GUI.HorizontalSlider(qualRect, qual, 0, 5);
				if (GUI.Button(settingsRect, "BACK")) 
				{
					settings = 0;
				}
			}
			if (settings == 2)
			{
				GUI.Box(sensBGRect, string.Empty);
				GUI.Label(controlsRect, ctrls);
				if (GUI.Button(ctrlsRect, "BACK")) 
				{
					settings = 0;
				}
			}
		}
		else 
		{
			// The fixed 8 matches the can count GasSpawn places and Car requires.
			GUI.Label(new Rect(20,Screen.height -40, 150, 40), GasCounter.counter.ToString() + "/" + 8 + " Gas Cans");
		}
	}
}
