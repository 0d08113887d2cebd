/*
 * Handles menu buttons. It plays a click sound when sound is on and stores the music and sound
 * toggles in PlayerPrefs as "True" or "False" strings. Named button actions are sent on to
 * GameController menus, currency updates, scene loads and IntegrationManager events. Awake fills
 * in default settings and shows the toggle state before the first frame. Start finds the
 * GameController, which actionOfButton needs before its menu and currency branches can work.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ButtonClickActions : MonoBehaviour
{
	public GameController GC;

	public GameObject UnlockAllPopUp;

	public GameObject MoreGame;

	public Text UnlockText;

	/// <summary>
	/// Index 1 is the object shown when the setting is on and index 0 when it is off, so each array
	/// needs two entries.
	/// </summary>
	public GameObject[] MusicOn;
	public GameObject[] SoundOn;

	public AudioSource MusicSource;
	public AudioClip ClickSound;

	public UIManager ref_UIManager;

	private void Awake()
    {
		// A missing key defaults to "True", so a first run has sound and music on; this has to
		// happen before musicSetting and soundSetting read the keys.
		if (!PlayerPrefs.HasKey("Sounds"))
		{
			PlayerPrefs.SetString("Sounds", "True");
		}

		if (!PlayerPrefs.HasKey("Musics"))
		{
			PlayerPrefs.SetString("Musics", "True");
		}

        if (ref_UIManager == null)
        {
			ref_UIManager = FindObjectOfType<UIManager>();
        }

		musicSetting();
		soundSetting();
	}

    // Use this for initialization
    void Start ()
	{
		// Replaces any GameController set in the Inspector with the first one found in the scene.
		GC = FindObjectOfType<GameController>();
	}

	public void UnlockEverything()
	{
		click();
		UnlockAllPopUp.SetActive(true);
	}

	public void AdColonytest() {
	}

	public void PlayButtonPressed()
    {
		// While the key is missing or "NotSet", Play starts the game directly and stores "NotSet";
		// any other stored value sends Play to mission selection instead.
		if (!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
        {
            if (IntegrationManager.Instance)
            {
				IntegrationManager.Instance.HideBanner();
				IntegrationManager.Instance.OnLoadingScreen();
			}
			
			click();
			ref_UIManager.PlayGame();
			PlayerPrefs.SetString("Level_Completed", "NotSet");
		}
		else
        {
			actionOfButton("MissionSelection");
        }
    }

	public void PlaGame()
    {
		click();
        if (IntegrationManager.Instance)
        {
			IntegrationManager.Instance.HideBanner();
		}
		ref_UIManager.PlayGame();
	}

	void Update ()
	{
	}

	public void click()
	{
		if (PlayerPrefs.GetString("Sounds").Equals("True"))
		{
            // Needs an AudioSource on this same object.
            GetComponent<AudioSource>().PlayOneShot(ClickSound);
        }
	}

	void musicSetting()
    {
		if (PlayerPrefs.GetString("Musics").Equals("True"))
		{
			MusicSource.Play();
			MusicOn[1].SetActive(true);
			MusicOn[0].SetActive(false);
		}
		else
		{
			MusicSource.Stop();
			MusicOn[1].SetActive(false);
			MusicOn[0].SetActive(true);
		}
	}

	void soundSetting()
    {
		if (PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			SoundOn[1].SetActive(true);
			SoundOn[0].SetActive(false);
		}
		else
		{
			SoundOn[1].SetActive(false);
			SoundOn[0].SetActive(true);
		}
	}

	public void setSound(bool s)
	{
		// bool.ToString gives "True" or "False", which matches the case-sensitive Equals checks in
		// the setting methods.
		PlayerPrefs.SetString("Sounds", s.ToString());
		soundSetting();
		print("Sound is " + s.ToString());
	}

	public void setMusic(bool m)
	{
		PlayerPrefs.SetString("Musics", m.ToString());
		musicSetting();
		print("Music is " + m.ToString());
	}

	public void OnMoreGame_Clicked()
    {
		MoreGame.SetActive(true);

		if (IntegrationManager.Instance)
		{
			IntegrationManager.Instance.SetEvent("MoreGames Clicked");
		}
	}

	/// <summary>
	/// Matches are exact and case-sensitive, and an unknown string does nothing. Most branches
	/// return at once; the last ones reach the end of the method, which holds no more code.
	/// </summary>
	public void actionOfButton(string btn_type)
	{
		if (btn_type == "StorePage")		{
			click();
			GC.OpenMenu ("StorePage");
			return;
		}
		else if (btn_type == "SkinPage")		{
			click();
			GC.OpenMenu ("SkinPage");
			return;
		}
		else if (btn_type == "MissionSelection") {
            if (IntegrationManager.Instance)
            {
				IntegrationManager.Instance.SetEvent("Level Selection Screen");
			}
			GC.OpenMenu ("MissionSelection");
			return;
		}
		else if (btn_type == "play_to_levels")		{
			click();
			GC.OpenMenu ("SeasonSelection");
			return;
		}
		else if (btn_type == "game_tasks")
		{
			click();
			GC.OpenMenu ("Tasks");
			GC.OpenTask ("DailyTasks");
			return;
		}
		else if (btn_type == "achievements")
		{
			click();
			GC.OpenTask ("GameAch");
			return;
		}
		else if (btn_type == "leaderboard") {
			click();
			// Loads the scene at build index 3.
			Application.LoadLevel(3);
			return;
		}
		else if (btn_type == "daily_tasks")
		{
			click();
			GC.OpenTask ("DailyTasks");
			return;
		}
		else if (btn_type == "back_to_main") {
            if (IntegrationManager.Instance)
            {
				IntegrationManager.Instance.SetEvent("Main Menu Screen");
			}
			click();
			GC.OpenMenu ("MainMenu");
			return;
		}
		else if (btn_type == "GunStore")
		{
			click();
			GC.OpenMenu ("GunStore");
			return;
		}
		else if (btn_type == "settings")
		{
			GC.OpenMenu ("Settings");
			click();
			if (IntegrationManager.Instance)
			{
				IntegrationManager.Instance.OnSettingScreen();
				IntegrationManager.Instance.SetEvent("Settings Screen");
			}
		}
		else if (btn_type == "cash") {
			// Fixed grants: 50 cash, 100 gold, 10 XP; "energy" grants nothing.
			GC.UpdateCash(50);
			return;
		}
		else if (btn_type == "gold") {
			GC.UpdateGold(100);
			return;
		}
		else if (btn_type == "xp") {
			GC.UpdateXP(10);
			return;
		}
		else if (btn_type == "energy") {
            return;
		}
		else if (btn_type == "back")
		{
			click();
            if (IntegrationManager.Instance)
            {
				IntegrationManager.Instance.SetEvent("Exit Button Clicked");
			}
			GC.Back();
			return;
		}
		else if (btn_type == "PopUpBeforeVideo")
        {
			click();
			// The popup prefab needs a PopUp component. Parenting it with worldPositionStays false
			// keeps its local layout under the GameController object.
			GameObject popupObject = Instantiate(GC.popup);
			popupObject.name = "WatchVideo";
			popupObject.GetComponent<PopUp>().setPopUp("Watch Video!", "Watch Video and get reward of 100 Cash", "Watch Now", "RewardedVideo");
			popupObject.transform.SetParent(GC.gameObject.transform, false);
		}
		else if (btn_type == "rateus")
        {
			click();
			// Builds the store page address from the app's own identifier.
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);

            if (IntegrationManager.Instance)
            {
				IntegrationManager.Instance.SetEvent("Rateus Clicked");
			}
        }
	}
}
