/*
 * Runs a level's story and status layer: it loads the plot text into a list of lines, types
 * mission lines into a box, queues dialog on a timer, and draws those panels plus fuel and pause
 * overlays from OnGUI. Update advances the typing, polls keys, checks for remaining enemies on a
 * timer to advance waves, and routes the return key to achievements, rants or skip-ahead. Fuel is
 * capped by experienceLevel, and letting it fall below zero calls epicFail, which sets bitTheDust
 * and reloads the scene after eight seconds. Rants and achievements pause the game through
 * Time.timeScale until return resumes it.
 */
using UnityEngine;

public partial class GameBrain : MonoBehaviour
{

	//The vehicle
	public GameObject Griffon;

	//current level objects
	public GameObject LROI;


	// GUI VARS
		public bool autoWake = false;
		
		public GameObject crosshairs; //if applicable in the level
		
		public GUITexture FuelLevel;
		
		public bool achieving = false;
		public GameObject AchievementImage;
		public string AchievementText;
		/// <summary>
		/// Filled from the Achievements text resource, one entry per line, and indexed from zero by
		/// showAchievement.
		/// </summary>
		public UnityScript.Lang.Array Achievements;

	public GUIText CurrentMission;
	public GUIText TargetInfo;
	
		public GameObject skipAheadObject;
	/// <summary>
	/// When above zero, the return key in a scene with no Griffon passes this number to the flybot
	/// component on LROI.
	/// </summary>
	public int skipAheadNumber;
	
	public float experienceLevel = 1000;
	public float amountOfFuel = 1000;
	
	/// <summary>
	/// Always a prefix of fullMissionString whose length is currentLetter; Update lengthens it
	/// until the two match.
	/// </summary>
	public string wordsSoFar;
	public string fullMissionString;
	
	public int currentLetter;
	
	/// <summary>
	/// Update only advances the typing when this is at or below Time.frameCount, and it is then set
	/// to the current frame, so the typing advances on every frame.
	/// </summary>
	public int myLastFrame;
	
	public GameObject fuelLevel;
	public Font missionFont;
	public float refuelRate = 0.001f;

    public bool typing = false;
	public bool dismissed = true;
	
	/// <summary>
	/// Plot lines split on newlines; callers pass 1-based line numbers, so line n is read from
	/// index n-1.
	/// </summary>
	public UnityScript.Lang.Array conversation;
	public string plotFileName = "Plot1";
	
	public float dialogBoostSpeed = 1;
	
	/// <summary>
	/// An empty string means no queue is active; queued lines are joined with newlines.
	/// </summary>
	public string currentDialogQueue = "";
	
	public float queueTimeout = 4;
	float currentQueueTime;

    public string FOV = "Zoom: 1x";
    public TripodCam makeLookAtMeWhenITalk;

    /// <summary>
    /// Pixel height of the fuel bar when fuel equals experienceLevel.
    /// </summary>
    public float fuelLevelMaxSize = 256;
	
	/// <summary>
	/// Loaded from the plot resource name with "D" appended; epicFail shows one entry chosen at
	/// random.
	/// </summary>
	public UnityScript.Lang.Array deadWords;
	
	public bool bitTheDust = false;
	
	public int missileCount;
	public int enemyCount;
	
	public bool watchingForBaddies;
	
	public GameObject[] waves;
	/// <summary>
	/// Equals waves.Length once the final scene has been triggered, which makes levelOutTest stop.
	/// </summary>
	public int currentWave;
	
	public GameObject finalScene;
	
	/// <summary>
	/// Comma-delimited list that starts and ends with a comma, so searching for ",7," cannot match
	/// the entry 17.
	/// </summary>
	public string dontShowAgain = ",";
	public bool noBrain = false;
	
	public bool isRanting = false;
	/// <summary>
	/// RantLineStart of zero means no rant is active, and RantLineCurrent of zero means the first
	/// line is not yet shown.
	/// </summary>
	public int RantLineStart;
	public int RantLineCurrent;
	public int RantLineEnd;
	public string RantText = "";
	

	
	public float levelOutTimeout;
	public float levelOutTestDuration =5;
	
	
	public float talkingTimeout;
	public float talkingDuration =4;
	
	
	
	public GameObject[] Prizes;
	public AudioSource talkNoise;
	
	public GUIStyle AchievementStyle;
	public GUIStyle RantStyle;
	public GUIStyle guiStyle;
	public GUIStyle xpStyle;
	public GUIStyle dismissalStyle;
	
	public bool isMainMenu;
	
	public int AmberAmmoCount;
	public int TorrentAmmoCount;
	public int MissileAmmoCount;
	public int DeployableTurretCount;
	
	/// <summary>
	/// Freezes game time and shows 1-based plot lines startLine through endLine, one line per call
	/// to updateRant.
	/// </summary>
	public void Rant(int startLine, int endLine)
	{
		Time.timeScale = 0;
		RantLineStart = startLine;
		RantLineEnd = endLine;
		isRanting = true;
		updateRant();
	}
	
	public void updateRant()
	{
		if (RantLineStart ==0) return;
		// For Rant(3,5), the first call shows conversation[2], the next two show [3] and [4], and
		// a fourth call ends the rant.
		if (RantLineCurrent ==0)
			RantLineCurrent = RantLineStart;
		else
			RantLineCurrent++;
		
		
		
		if (RantLineCurrent <= RantLineEnd)
			RantText = (string)conversation[RantLineCurrent-1];
		else
		{
			// Clearing all rant state lets the next Rant start fresh, and restoring timeScale
			// unpauses the game.
			isRanting = false;
			RantLineStart =0;
			RantLineCurrent =0;
			RantLineEnd =0;
			RantText = "";
			Time.timeScale = 1;
		}
	}
	
	public void Poke(Vector3 spotOfDeath)
	{
		
		// With int arguments, Range returns 0 to 9, so 5 of the 10 outcomes drop a prize.
		float pokeOutcome = Random.Range(0, 10);
		
		if (pokeOutcome < 5)
		{
			if(Prizes.Length>0)
			{
				
				// The upper bound of the int Range is exclusive, so any index it returns is inside
				// Prizes.
				GameObject chosenPrize = Prizes[Random.Range(0,Prizes.Length)];
						
				Instantiate(chosenPrize,spotOfDeath,Quaternion.identity);
			}
		}
	}

	public void boostCurrentWave()
	{
		goNextWave();
		
	}

	public void goNextWave()
	{
		// Without a final scene assigned, waves never advance.
		if (!finalScene)
			return;
		
		print("Wave complete, going to wave number "+ (currentWave+1));
			
		
		currentWave++;
		
		// Looked up by its exact name, including the leading space.
		GameObject tempLevelMusic = GameObject.Find(" LevelMusic");
		if (tempLevelMusic)
		{
			PlayMusic levelMusic = (PlayMusic)tempLevelMusic.GetComponent(typeof(PlayMusic));
			levelMusic.ActivateMusic(5);
			// Track 5 plays for the transition, then track 2 starts seven seconds later.
			Invoke("replayHuntMusic", 7);
		}
		
		if (currentWave < waves.Length)
		{
			if (waves[currentWave])
				waves[currentWave].SendMessage("WaveActivate", 1, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			finalScene.SendMessage("WaveActivate", 1, SendMessageOptions.DontRequireReceiver);
			// Pinning the counter here marks every wave as done for levelOutTest.
			currentWave = waves.Length;
		}
	}
	
	
	public void replayHuntMusic()
	{
		GameObject tempLevelMusic = GameObject.Find(" LevelMusic");
		PlayMusic levelMusic = (PlayMusic)tempLevelMusic.GetComponent(typeof(PlayMusic));
		levelMusic.ActivateMusic(2);
	}
	
	/// <summary>
	/// Update calls this every levelOutTestDuration seconds; an empty set of Enemy-tagged objects
	/// moves on to the next wave.
	/// </summary>
	public void levelOutTest()
	{
		if (currentWave == waves.Length)
			return;
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		if (enemies.Length==0)
			goNextWave();
		else
			enemyCount = enemies.Length;
	}
	
	public void setZoomLevel(string newFOV)
	{
		FOV = newFOV;
	}

	
	public void updateMissileCount(int numberOfMissiles)
	{
		// The argument is only used in the log; the count drops by one per call and never goes
		// below zero.
		missileCount = Mathf.Max(missileCount-1, 0);
		print(" missile update : "+numberOfMissiles+ " remaining!");
	}
	public void updateTorrentCount(int numberOfMissiles)
	{
		missileCount = Mathf.Max(missileCount-1, 0);
		print(" torrent update : "+numberOfMissiles+ " remaining!");
	}
	public void updateAmberCount(int numberOfMissiles)
	{
		missileCount = Mathf.Max(missileCount-1, 0);
		print(" amber update : "+numberOfMissiles+ " remaining!");
	}
	
	public void setGriffon(GameObject griff)
	{
		Griffon = griff;
		
	}
	
	/// <summary>
	/// Takes a 1-based plot line number; outside the main menu, each line number is queued at most
	/// once per level load.
	/// </summary>
	public void addLineToQueue(int whichLine)
	{
		
			if (!isMainMenu)
			{
				if (dontShowAgain.IndexOf(","+whichLine+",") != -1)
					return;
				dontShowAgain += whichLine+",";
			}
			if (currentDialogQueue == "") // start a queue from empty
			{
				if (whichLine ==0)
					print("You're passing zero to addLineToQueue. Did you mean to pass an actual valid line? From 1 to n? Maybe?");
				else
				{
					if (conversation != null)
					{
						if (whichLine - 1 < conversation.length)
							currentDialogQueue = currentDialogQueue +conversation[whichLine-1]+"\n";
					}
					else
						print("you screwed something up, and now conversation is bunk.");
						
					// Starting the timer only for an empty queue keeps the first line on screen
					// for talkingDuration before Update next calls updateFromQueue.
					talkingTimeout = Time.time + talkingDuration;
				}
			}
			
				//add the new line
			else if (whichLine - 1 < conversation.length)
				currentDialogQueue =  currentDialogQueue +conversation[whichLine-1]+"\n";

	}

    public void achievement(string whatDidTheyWin)
    {
        GUITexture adIcon = null;
    }
	
	public void clearQueue()
	{
		currentDialogQueue = "";
		// A timeout of zero makes Update's talking check succeed on the next frame.
		talkingTimeout = 0;

	}
	
	
	public void addToQueue(string words)
	{
		
		if (currentDialogQueue == "")
		{
			currentDialogQueue = words;
			talkingTimeout = Time.time + talkingDuration;
		}
		else
			currentDialogQueue = currentDialogQueue + "\n" + words;

	}
	/// <summary>
	/// Refuel rate is experienceLevel/100 capped at 0.05, so an experience level of 3 gives 0.03,
	/// and anything above 5 gives 0.05.
	/// </summary>
	public void wakeUp()
	{
		if (Griffon)
		{
			Griffon.transform.SendMessage("GlobalActivate", 1,SendMessageOptions.DontRequireReceiver);
			
			if (crosshairs) 
				crosshairs.SetActive(true);
				
				if(fuelLevel)
					fuelLevel.SetActive(true);
			
				if(experienceLevel != 0)
				refuelRate = Mathf.Min(experienceLevel/100, 0.05f);
				else
				refuelRate =1;
	
		}
	}
	
	/// <summary>
	/// Raises fuel and its cap by the same amount; for example, experience 1100 gives a refuel rate
	/// of 1100/256*0.1, about 0.43 per addFuel call.
	/// </summary>
	public void boostExperienceLevel(int amount)
	{
		experienceLevel+=amount;
		amountOfFuel+=amount;
		amountOfFuel = Mathf.Min(amountOfFuel, experienceLevel);
	

		refuelRate = (experienceLevel/256)*0.1f;
		
	}
	
	public float currentFuelLevel()
	{
		return amountOfFuel;
	}

	public int currentExperienceLevel()
	{
		return (int)experienceLevel;
	}
	
	public float currentRefuelRate()
	{
		return refuelRate;
	}
	
	public void depleteFuel (float amount)
	{
		// Once fuel has dropped below zero, later calls do nothing, so epicFail is reached only by
		// the call that crossed zero.
		if (amountOfFuel < 0) // we're dead folks.
			return;
		
		amountOfFuel-=amount;
		
		if (amountOfFuel < 0)
			epicFail();
		else
			updateFuelLevel();
	}
		
	public void maxOutFuel()
	{
		amountOfFuel = experienceLevel;
		updateFuelLevel();
	}
	
	public void addFuel()
	{
		
		// Each call adds one refuelRate step and clamps the total at experienceLevel.
		amountOfFuel += refuelRate;
		amountOfFuel = Mathf.Min(amountOfFuel, experienceLevel);
		updateFuelLevel();
	}
	
	
	public void updateFuelLevel()
	{
		if (FuelLevel)
		{
			// The bar height scales with the fuel ratio; for example, 500 of 1000 fuel with a 256
			// maximum gives 128 pixels.
			float amount = fuelLevelMaxSize*(amountOfFuel/experienceLevel);
			Rect inset = FuelLevel.pixelInset;
			inset.height = amount;
			FuelLevel.pixelInset = inset;
			
			
		}
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Starting with an empty list keeps later null checks passing even if loading the plot
		// fails.
		conversation = new UnityScript.Lang.Array();
		loadAndShow(plotFileName);
		if (TargetInfo)
			TargetInfo.text = "";
				
		
		if (autoWake)
			wakeUp();
			
		flipCount = 0;

	}
	
	/// <summary>
	/// Only one panel set is drawn per call: a rant first, then an achievement, and otherwise the
	/// mission box and HUD.
	/// </summary>
	public void OnGUI()
	{
		Rect tempBounds;
		
		
		if (isRanting)
		{
			tempBounds = new Rect(42, Screen.height/2, Screen.width -84, Screen.height-84);
			GUI.Box(tempBounds,GUIContent.none);
			GUILayout.BeginArea(tempBounds);
				GUILayout.Label(RantText, RantStyle);
			GUILayout.EndArea();
		}
       else if (achieving == true) 
        {
			
			
			// First create a rect and draw the background box
			tempBounds = new Rect(24, 24, Screen.width-48, Screen.height-48);
			 
			// The first box is a full-screen backdrop with an empty layout area; the achievement
			// text sits in a second box on the lower half.
			GUI.Box(tempBounds,GUIContent.none);
			 
			// start the GUI handler for this box
			GUILayout.BeginArea(tempBounds);
			 
			// close the GUI for this box
			GUILayout.EndArea();
		
		
		


			
				
			// First create a rect and draw the background box
			tempBounds = new Rect(42, Screen.height/2, Screen.width-84, Screen.height/2-42);
			 
			GUI.Box(tempBounds,GUIContent.none);
			 
			// start the GUI handler for this box
			GUILayout.BeginArea(tempBounds);

			
		
			
			GUILayout.Label(AchievementText, AchievementStyle);
			 
			// close the GUI for this box
			GUILayout.EndArea();
		
			
		}
		
		else
		{
		
			if (!dismissed)
			{
				tempBounds = new Rect( Screen.width-528,16,512, 100);
				 
				GUI.Box(tempBounds,GUIContent.none);
				 
				// start the GUI handler for this box
				GUILayout.BeginArea(tempBounds);
				 
				GUILayout.Label(wordsSoFar, guiStyle);
				 
				 
				// close the GUI for this box
				GUILayout.EndArea();
				
				// Typing ends here in OnGUI once every character is shown, which stops Update from
				// advancing further.
				if(currentLetter == fullMissionString.Length)
					typing = false;
					
				tempBounds = new Rect( Screen.width-213,96,512, 100);
					
				GUILayout.BeginArea(tempBounds);
				 
				GUILayout.Label("(hit return to skip)", dismissalStyle);
				 
				 
				// close the GUI for this box
				GUILayout.EndArea();
			}
			
			if(Griffon)
			{
				GUI.Label(new Rect(50,Screen.height - 32,100,20), FOV);

				if(experienceLevel > 0)
				{
					Rect myNewStupidRect = new Rect(20,20, 300,30);
					
					GUILayout.BeginArea(myNewStupidRect);
					
					
					// Rounded current fuel over the experience level, which is the maximum fuel.
					GUILayout.Label(Mathf.Round(amountOfFuel) +"/"+experienceLevel, xpStyle);
				 
				 
					// close the GUI for this box
					GUILayout.EndArea();
				}
			}


			
			
		}


	}

    /// <summary>
    /// Pauses the game and shows Achievements[which], a zero-based index; the return key resumes
    /// the game.
    /// </summary>
    public void showAchievement(int which)
    {
        if (AchievementImage)
            AchievementImage.SetActive(true);

        achieving = true;
        Time.timeScale = 0;
        AchievementText = (string)Achievements[which];
    }
	
	// Update is called once per frame
	public virtual void Update () {
		if (noBrain)
			return;
			
		if (!dismissed && typing && fullMissionString != wordsSoFar )
		{
			if(myLastFrame <=Time.frameCount)
			{
				// Four characters are revealed per step and clamped to the string length; a
				// 10-character string shows 4, 8 and then all 10.
				currentLetter +=4; // each 4 frame we chunk a character.
				if (currentLetter > fullMissionString.Length)
					currentLetter = fullMissionString.Length;
			
					wordsSoFar = fullMissionString.Substring(0,currentLetter);
			
					myLastFrame = Time.frameCount;
					
					// The talk sound plays only while a vehicle is set or on the main menu.
					if(Griffon || isMainMenu)
					if(talkNoise)
					talkNoise.Play();
			}
			
			
		}
		
		// Main menu keys: 1 loads scene 1 with the cursor hidden and locked, 2 to 8 show a plot
		// line and queue the line after it, Q quits, 9 loads scene 2, and 0 opens a web page.
		if (isMainMenu)
		{
			if(Input.GetKeyDown(KeyCode.Alpha1))
			{
				Screen.showCursor = false;
			
				Screen.lockCursor = !Screen.showCursor;
				
				Application.LoadLevel(1);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha2))
			{
				talkNoise.Play();
				// Clearing first makes the queued line start a new queue instead of being appended
				// to old dialog.
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(95);
				addLineToQueue(96);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha3))
			{
				talkNoise.Play();
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(98);
				addLineToQueue(99);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha4))
			{
				talkNoise.Play();
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(101);
				addLineToQueue(102);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha5))
			{
				talkNoise.Play();
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(104);
				addLineToQueue(105);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha6))
			{
				talkNoise.Play();
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(107);
				addLineToQueue(108);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha7))
			{
				talkNoise.Play();
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(110);
				addLineToQueue(111);
			}
			else if(Input.GetKeyDown(KeyCode.Alpha8))
			{
				talkNoise.Play();
				clearQueue();

				talkingTimeout = Time.time + talkingDuration;
				
				setCurrentMissionLine(113);
				addLineToQueue(114);
			}
			else if(Input.GetKeyDown(KeyCode.Q))
			{
				Application.Quit();
				return;
			}
			else if(Input.GetKeyDown(KeyCode.Alpha9))
			{
				Application.LoadLevel(2);
				return;
			}
			else if(Input.GetKeyDown(KeyCode.Alpha0))
			{
				Application.OpenURL("http://www.studio.example/Griffon/Buy.html");
			}


		}
			
		else if (inGameMenuActive == true)
		{
			if(Input.GetKeyDown(KeyCode.Q))
			{
				Application.Quit();
				return;
			}
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				activateInGameMenu();
				return;

			}
		}
		
		// After death, wave checks, dialog timing, the debug keys and return-key handling all
		// stop.
		if(bitTheDust)
			return;
		if (levelOutTimeout < Time.time)
		{
			levelOutTimeout = Time.time+levelOutTestDuration;
			levelOutTest();
		}
		
		if (talkingTimeout < Time.time)
		{
			talkingTimeout = Time.time + talkingDuration;
			updateFromQueue();
		}
			
		
		// Only the eleventh press of "c" adds 100 experience and resets the counter; the earlier
		// presses leave Update early and skip the rest of that frame.
		if(Input.GetKeyDown("c"))
		{
			flipCount ++;
			
			if(flipCount > 10)
				flipCount = 0;
			else
				return;
			boostExperienceLevel(100);
			
		}
		
		if(Input.GetKeyDown("b"))
			boostCurrentWave();
			
		
		
		
		
		if (Input.GetKeyDown ("return")) 
		{
			// Every press toggles the mission box, even when the press is used to close an
			// achievement or advance a rant.
			dismissed = !dismissed;
			
			if (achieving == true) 
			{
				
				
				Time.timeScale = 1;
				if (AchievementImage)
					AchievementImage.SetActive(false);
				
				achieving = false;
				
			}
			else if(isRanting)
				updateRant();
			else if(!Griffon)
			{
				
				if (conversation == null)
					print("not yet, conversation file not loaded...");
				else
				{
						setCurrentMission("Hold your horses, we're skipping ahead already...");
						
					if (skipAheadObject)
					skipAheadObject.SendMessage("Activate", 1, SendMessageOptions.DontRequireReceiver);
				
				
					if (skipAheadNumber > 0)
					{
						// If LROI is not assigned, it is found by object name.
						if(!LROI)
						{
							LROI =  GameObject.Find("LROI");
							if (!LROI)
								print("Level Brain Can't find LROI.");
						}
						flybot remoteController = (flybot)LROI.GetComponent(typeof(flybot));
						remoteController.setCurrentTargetInList(skipAheadNumber);
					}
				}
			}
		}
	}
	
	public bool inGameMenuActive = false;
	public int flipCount;
	/// <summary>
	/// The cursor is shown and unlocked while the menu is open, and hidden and locked when it
	/// closes.
	/// </summary>
	public void activateInGameMenu()
	{
		inGameMenuActive = !inGameMenuActive;

		Screen.showCursor = inGameMenuActive;
		Screen.lockCursor = !inGameMenuActive;
	}
	
	public void setCurrentObjectInfo(string theString)
	{
	}
	
	//Set Info gui text
	public void setCurrentMission(string theString)
	{
		if(bitTheDust)
			return;
			
		if(makeLookAtMeWhenITalk)
		{
			makeLookAtMeWhenITalk.setFloatingCamera(true);
			makeLookAtMeWhenITalk.setTarget(Camera.main.gameObject);
		}
		currentLetter = 0;
	    if(theString.Length > 0)
		{
			fullMissionString = theString;
			wordsSoFar = "";
	    	typing = true;
			dismissed = false;
		}
	}
	
	public void setCurrentTargetInfo(string theString)
	{
		TargetInfo.text = theString;
	}
	
	/// <summary>
	/// Runs only once per level: it switches to track 3, types a random line from deadWords, and
	/// reloads the scene after eight seconds.
	/// </summary>
	public void epicFail()
	{
		if(bitTheDust)
			return;
		bitTheDust = true;
		Invoke("restartLevel", 8);
		
		
		GameObject tempLevelMusic = GameObject.Find(" LevelMusic");
		if (tempLevelMusic)
		{
			PlayMusic levelMusic = (PlayMusic)tempLevelMusic.GetComponent(typeof(PlayMusic));
			levelMusic.ActivateMusic(3);
		}
		
		if(deadWords != null && deadWords.length>0)
		{
			string tempLine = (string)deadWords[Random.Range(0,deadWords.length)];
			currentLetter = 0;
	    	if(tempLine.Length > 0)
			{
				fullMissionString = tempLine;
				wordsSoFar= "";
		    	typing = true;
				dismissed = false;
			}
		}
	}
	
	public void restartLevel()
	{
		print("reloading...");
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Takes a 1-based line number and types conversation[lineNumber-1] through setCurrentMission.
	/// </summary>
	public void setCurrentMissionLine(int lineNumber)
	{	
		if (conversation == null)
			print("no conversation? WTF?");
		else if (lineNumber - 1 < conversation.length)
		{
			string tempLine = (string)conversation[lineNumber-1];
			
			setCurrentMission(tempLine);
		}
		else
			print("setCurrentMissionLine was given a lineNumber of "+lineNumber+" but the line count for the data is "+conversation.length);
	}
	
	public void updateText (string dText)
	{
	    if(dText.Length > 0)
	        conversation = dText.Split('\n');
					
	}
	
	/// <summary>
	/// Loads the plot resource, then the same name with "D" appended for deadWords (for example,
	/// Plot1 and then Plot1D), then Achievements, but only if the "D" resource loaded.
	/// </summary>
	public void loadAndShow (string theTag)
	{
		
		if (string.IsNullOrEmpty(theTag) == false){
			if (theTag != "") 
			{
				TextAsset tempText = (TextAsset)Resources.Load(theTag, typeof(TextAsset));
				if(!tempText)
					print ("I tried to load "+theTag+" and it failed. So you get nothing.");
				else
				{
					 if(tempText.text.Length > 0)
	       			 conversation = tempText.text.Split('\n');
	       			 
	       			 tempText = (TextAsset)Resources.Load(theTag+"D", typeof(TextAsset));
	       			 if(!tempText)
						print ("I tried to load "+theTag+"D and it failed. So you get nothing.");
					else
					{
						 if(tempText.text.Length > 0)
		       			 deadWords = tempText.text.Split('\n');
			
			
					tempText = (TextAsset)Resources.Load("Achievements", typeof(TextAsset));
					if (!tempText)
						print ("I tried to load Achievements.txt and it failed. So you get no prizes.");
					else if(tempText.text.Length > 0)
						Achievements = tempText.text.Split('\n');
					}
				}
			}
		}
		else
			print("theTag is empty for loadAndShow. So you get nothing.");
	}
}
