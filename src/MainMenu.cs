/*
 * Drives the main menu as three GUI states: Menu, Select_Car and Select_Level. The state is held
 * in active_menu and switched by buttons or Escape. Start collects the platform's car children,
 * seeds PlayerPrefs on a first run and requests an interstitial ad. Progress lives under the keys
 * "car{i}", "car{i}level{n}" and "car{i}level{n}stars". Picking an unlocked level saves
 * selectedCar and currentLevel, then loads the matching TruckLevel scene.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public GUIStyle buttonStyle;
	public GUIStyle back;
	public GUIStyle play;
	public GUIStyle selectCar;
	public GUIStyle prev;
	public GUIStyle next;
	public Texture background;
	public Texture LockedCarIcon;
	private Texture starsCountTexture;
	
	public GameObject platform;
	public GameObject[] cars;
	private string active_menu;
	private int selectedCar;
	private bool debug;
	private int escapeFrame;
	public float spinSpeed;


	void Start ()
	{
		selectedCar = 0;
		active_menu = "Menu";
		// Children must be named car0 through car(N-1). Only car0 stays active; the prev and next
		// buttons show the others one at a time.
		cars = new GameObject[platform.transform.childCount];
		for (int i=0; i < platform.transform.childCount; i++) {
			cars [i] = platform.transform.FindChild ("car" + i).gameObject;
			if (i > 0)
				cars [i].SetActive (false);
		}
		// A missing car0level1 key marks a first run, and setting debug resets all progress on
		// every start.
		if (!PlayerPrefs.HasKey ("car0level1") || debug)
			firstPlay ();
		StartCoroutine (ShowAdMob ());
	}

	private IEnumerator ShowAdMob ()
	{
		AdMobAndroid.requestInterstital ("ca-app-pub-0000000000000000/0000000000");
		while (!AdMobAndroid.isInterstitalReady()) {
			yield return null;
			
		}
		AdMobAndroid.displayInterstital ();
	}
	
	private void firstPlay ()
	{
		// Locks every car and its 18 levels with zero stars, then unlocks car0 and its level 1.
		// The count 18 matches the 3 by 6 level grid.
		for (int i = 0; i < cars.Length; i++) {
			PlayerPrefs.SetInt ("car" + i, 0);
			for (int j =1; j<=18; j++) {
				PlayerPrefs.SetInt ("car" + i + "level" + j, 0);
				PlayerPrefs.SetInt ("car" + i + "level" + j + "stars", 0);
			}
		}
		PlayerPrefs.SetInt ("car0", 1);
		PlayerPrefs.SetInt ("car0level1", 1);
		PlayerPrefs.SetInt ("car0level1stars", 0);
	}
	
	void Update ()
	{
		platform.transform.Rotate (Vector3.up * Time.deltaTime * spinSpeed);
	}
	
	// OnGUI runs more than once a frame, and the key stays down all frame: Escape counts in the first.
	private bool EscapePressed ()
	{
		// The assignment inside the comparison records the current frame, so a later call in the
		// same frame finds the values equal and returns false.
		return Input.GetKeyDown (KeyCode.Escape) && escapeFrame != (escapeFrame = Time.frameCount);
	}
	
	void OnGUI ()
	{
		switch (active_menu) {
		case "Menu":
			if (GUI.Button (new Rect (0.35f * Screen.width, 0.8f * Screen.height, 0.3f * Screen.width, 0.15f * Screen.height), string.Empty, play)) {
				active_menu = "Select_Car";
			}   
			if (EscapePressed ())
				Application.Quit ();
			break;
		case "Select_Car":
			if (GUI.Button (new Rect (0.05f * Screen.width, 0.05f * Screen.height, 0.15f * Screen.width, 0.1f * Screen.height), string.Empty, back) || EscapePressed ()) {
				active_menu = "Menu";
			}
			// The height is taken from Screen.width so the arrow buttons stay square.
			if (GUI.Button (new Rect (0.05f * Screen.width, 0.425f * Screen.height, 0.15f * Screen.width, 0.15f * Screen.width), string.Empty, prev)) {
				if (selectedCar > 0) {
					cars [selectedCar].SetActive (false);
					selectedCar--;
					cars [selectedCar].SetActive (true);
				}
			}
			// Missing keys read as 0, so a car counts as locked unless its flag is exactly 1.
			if (PlayerPrefs.GetInt ("car" + selectedCar, 0) != 1) {
				GUI.DrawTexture (new Rect (0.45f * Screen.width, 0.5f * Screen.height, 0.2f * Screen.height, 0.2f * Screen.height), LockedCarIcon);
			}
			
			if (GUI.Button (new Rect (0.8f * Screen.width, 0.425f * Screen.height, 0.15f * Screen.width, 0.15f * Screen.width), string.Empty, next)) {
				if (selectedCar < cars.Length - 1) {
					cars [selectedCar].SetActive (false);
					selectedCar++;
					cars [selectedCar].SetActive (true);
				}
			}
			if (PlayerPrefs.GetInt ("car" + selectedCar, 0) == 1) {
				if (GUI.Button (new Rect (0.35f * Screen.width, 0.8f * Screen.height, 0.3f * Screen.width, 0.15f * Screen.height), string.Empty, selectCar)) {
					active_menu = "Select_Level";
					// The model stays hidden while the level grid is shown, and the back button
					// makes it active again.
					cars [selectedCar].SetActive (false);
					PlayerPrefs.SetInt ("selectedCar", selectedCar);
				}
			}
			break;
		case "Select_Level":
			if (GUI.Button (new Rect (0.05f * Screen.width, 0.05f * Screen.height, 0.15f * Screen.width, 0.1f * Screen.height), string.Empty, back) || EscapePressed ()) {
				cars [selectedCar].SetActive (true);
				active_menu = "Select_Car";
			}
			int level = 1;
			// Levels are numbered row by row. For example, i=1, j=2 is level 9, placed at 0.366 of
			// the width and 0.5 of the height.
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 6; j++) {
					// Every cell reuses the single buttonStyle, so its background is replaced
					// before each button is drawn.
					if (PlayerPrefs.GetInt ("car" + selectedCar + "level" + level, 0) == 1)
						buttonStyle.normal.background = Resources.Load (level.ToString ()) as Texture2D;
					else
						buttonStyle.normal.background = Resources.Load ("locked") as Texture2D;
					int starsCount = PlayerPrefs.GetInt ("car" + selectedCar + "level" + level + "stars", 0);
					starsCountTexture = Resources.Load ("Stars_" + starsCount) as Texture;
					if (GUI.Button (new Rect (0.1f * Screen.width + j * 0.133f * Screen.width, 0.25f * Screen.height + 0.25f * i * Screen.height, 0.1f * Screen.width, 0.1f * Screen.width), string.Empty, buttonStyle)) {
						// Lock state is read back from the texture's name, which is "locked" only
						// when the locked resource was loaded above.
						if (buttonStyle.normal.background.name != "locked") {
							PlayerPrefs.SetInt ("currentLevel", level);
							Application.LoadLevel ("TruckLevel_" + level);
						}
					}
					GUI.DrawTexture (new Rect (0.1f * Screen.width + j * 0.133f * Screen.width, 0.4f * Screen.height + 0.25f * i * Screen.height, 0.1f * Screen.width, 0.05f * Screen.height), starsCountTexture);
					level++;
				}
			}
			break;
		}
	}
	
}
