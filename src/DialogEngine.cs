/*
 * Steps the main camera through an ordered list of viewpoints as the player presses Return, and
 * collects typed digits into an unlock code that is saved in PlayerPrefs under this level's
 * number. Update reads the keys, calls checkCode after each digit and eases the camera toward the
 * current viewpoint, while OnGUI shows the code state. Once Return passes the last viewpoint the
 * scene changes, and a URL may open first.
 */
using UnityEngine;

[System.Serializable]
public class DialogEngine : MonoBehaviour {
	
	public GameObject[] cameras;
	public float dialogBoostSpeed = 2;
	/// <summary>
	/// Starts at -1 so that the increment in Start lands on index 0, the first viewpoint.
	/// </summary>
	public int currentLine = -1;
	public int finalLoadScene;
	public string finalLoadURL=string.Empty;
	public AudioSource soundEffect;
	public string unlockCode;
	public string correctCodeForThisLevel = "1234";
	public  int nextLevel = -1;
	public bool requiresCode;
	public string thisLevelNumber = "2";

	public void Start() {
		currentLine++;
		unlockCode = PlayerPrefs.GetString(thisLevelNumber);	
	}
	
	public void checkCode() {
		// The code is only judged once at least four characters are typed; any string of that
		// length that does not match clears both the saved key and the buffer, so entry restarts
		// from empty.
		if(nextLevel != -1 && unlockCode.Length > 3) {
			if(unlockCode == correctCodeForThisLevel) {
				PlayerPrefs.SetString(thisLevelNumber, unlockCode);
			}
			else {
				PlayerPrefs.DeleteKey(thisLevelNumber);
				unlockCode = string.Empty;
			}
		}
	}
	
	void OnGUI() {
		if(nextLevel != -1 && unlockCode.Length > 0) {
			if(unlockCode == correctCodeForThisLevel) {
				GUI.Label(new Rect(30,Screen.height-30, 300,20), "Level "+thisLevelNumber+" Unlocked!"); 
			}
			else GUI.Label(new Rect(30,Screen.height-30, 300,20), "Unlock code: "+unlockCode); 
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// With no viewpoints, no keys are handled at all, including digits and Escape.
		if(cameras.Length == 0) return;
		
		if(Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0)){
			unlockCode+="0"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1)){
			unlockCode+="1"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2)){
			unlockCode+="2"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3)){
			unlockCode+="3"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4)){
			unlockCode+="4"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5)){
			unlockCode+="5"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6)){
			unlockCode+="6"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7)){
			unlockCode+="7"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8)){
			unlockCode+="8"; checkCode();
		} if(Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9)){
			unlockCode+="9"; checkCode();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel(0);
		}
		
		// In dialog mode, the SHIP is not in control of the camera.
		if(Input.GetKeyDown(KeyCode.Return)) {
			
			if(soundEffect) soundEffect.Play();
			currentLine++;
			
			// With three viewpoints, for example, the third Return press moves currentLine from 2
			// to 3, which leaves the scene.
			if(currentLine >= cameras.Length) {
				if(finalLoadURL.Length != 0) {
					
					if(Screen.fullScreen == true) Screen.fullScreen = false;
					Application.OpenURL(finalLoadURL);
					
					Application.LoadLevel(finalLoadScene);
				}
				else {
					
					// Only a correct code leads to nextLevel; any other code goes to
					// finalLoadScene.
					if(requiresCode && unlockCode == correctCodeForThisLevel) {
						Application.LoadLevel(nextLevel);
						return;
					}
					else { 
						Application.LoadLevel(finalLoadScene);
					}
				}
			}
		}
		
		if(currentLine < cameras.Length && currentLine > -1) {
			// The blend factor is a per-frame fraction, about 2 × 0.016 ≈ 0.03 of the remaining
			// gap at 60 fps, so the camera eases in rather than snapping.
			Camera.main.transform.position = Vector3.Slerp(Camera.main.transform.position, cameras[currentLine].transform.position, dialogBoostSpeed * Time.deltaTime);
			Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, cameras[currentLine].transform.rotation, dialogBoostSpeed * Time.deltaTime);
		}
	}
}
