/*
 * Runs the main menu screen. Start reads the voice and music choices from PlayerPrefs, tints their
 * icons, and shows the ad banner only while the purchase key for ads is absent. Update runs every
 * frame: it shows the social, rate and share buttons only while their PlayerPrefs keys are
 * missing, and copies the coin count and present timer into text. The button handlers toggle the
 * static isvoice and ismusic flags, which other scripts such as Music read, save them through
 * funmusic, and load other scenes. Purchases go through a Purchaser instance, whose
 * ProcessPurchase sets isremoveads for Update to act on once.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Menu : MonoBehaviour
{
	public Button btnVoice;

	public Button btnMusic;

	public Button btnFb;

	public Text textStart;

	public Image Music;

	public Image Voice;

	public AudioClip pause;

	public AudioClip menuon;

	public AudioClip menuoff;

	/// <summary>
	/// Static, so other scripts read the current choice; Start overwrites this flag and ismusic
	/// from PlayerPrefs each time the menu starts.
	/// </summary>
	public static bool isvoice = true;

	public static bool ismusic = true;

	public bool firstenter;

	public Text acceler;

	public Text acceler1;

	public GameObject Soundobj1;

	public Text txttimer;

	/// <summary>
	/// Selects which of Present and Present1 Update shows; PressPresent clears it.
	/// </summary>
	public static bool isopenpresent;

	public GameObject Present;

	public GameObject Present1;

	public Text txtcoins;

	public Text txtOpen;

	public GameObject btnRate;
	public GameObject btnFB;
	public GameObject btnTwitter;
	public GameObject btnYoutube;
	public GameObject btnfriend;
	public GameObject btnShare;
	public GameObject buyPanel;
	public GameObject banerpanel;

	/// <summary>
	/// One-shot signal set by ProcessPurchase after the ads product is bought; Update hides the
	/// banner and resets it to false.
	/// </summary>
	public static bool isremoveads = false;
	public GameObject Ads;

	/// <summary>
	/// Update shows btnFB and btnFb only while MyUser is empty.
	/// </summary>
	public static string MyUser = string.Empty;
	public static string fbname = string.Empty;
	public static string fbfirstname = string.Empty;
	public static string email = string.Empty;
	Purchaser pr = new Purchaser();


	public void PressShop()
	{
		buyPanel.SetActive(true);
	}

	public void ClosebuyPanel()
	{
		buyPanel.SetActive(false);
	}


	private void Start()
	{
		txtOpen.text = Splash.open;
		Soundobj1.gameObject.SetActive(false);
		// Kept inactive and carried across scene loads; PressStart activates it before loading the
		// levels scene when voice is on.
		DontDestroyOnLoad(Soundobj1);

		// A missing key does not equal "on", so on a fresh install both flags start false. The key
		// spelling "isvoise" must match the one funmusic writes.
		if (PlayerPrefs.GetString("isvoise") == "on")
		{
			isvoice = true;
		}
		else
		{
			isvoice = false;
		}
		if (PlayerPrefs.GetString("ismusic") == "on")
		{
			ismusic = true;
		}
		else
		{
			ismusic = false;
		}
		// Full opacity means enabled and 0.39 alpha means disabled, the same tinting SetSoundImage
		// applies after a toggle.
		if (isvoice)
		{
			Voice.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
		}
		else
		{
			Voice.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0.39f);
		}
		if (ismusic)
		{
			Music.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
		}
		else
		{
			Music.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0.39f);
		}

		// ProcessPurchase writes the same Shifr.Encrypt-derived key when the ads product is
		// bought, so its presence hides Ads instead of showing the banner.
		string ads = Shifr.Encrypt("ads");
		if (!PlayerPrefs.HasKey(ads))
        {
			banerpanel.SetActive(true);
		}
		else
        {
			Ads.gameObject.SetActive(false);
        }
	}

	void Awake()
	{

	}

	public void PressRate()
	{
		Application.OpenURL("http://bit.ly/70seconds");
		// Writing this key keeps the rate button hidden by Update on later frames; it is also
		// hidden here at once.
		string rate = Shifr.Encrypt("rate");
		PlayerPrefs.SetString(rate, "1");
		PlayerPrefs.Save();
		btnRate.SetActive(false);
		addcoins.coin = 40;
	}

	public void PressShareRate()
	{
		// The key is saved before the share runs, so the share button stays hidden even if the
		// intent below fails.
		string oneshare = Shifr.Encrypt("oneshare");
		if (!PlayerPrefs.HasKey(oneshare))
		{
			PlayerPrefs.SetString(oneshare, "1");
			PlayerPrefs.Save();
		}
		// Files in streamingAssets are read through WWW because on Android they sit inside the
		// package; the empty loop blocks the main thread until the read completes.
		string path = Path.Combine(Application.streamingAssetsPath, "share.jpg");

		WWW www = new WWW(path);
		while (!www.isDone)
		{

		}

		// The image is copied here so a java.io.File can point at it for the share intent.
		var contentPath = Application.persistentDataPath + "/share.jpg";
		File.WriteAllBytes(contentPath, www.bytes);


		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "image/*");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "70 seconds!");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "70 seconds");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Play 70 seconds!\n http://bit.ly/70seconds\n http://games.example");
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
		AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/share.jpg");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
		bool fileExist = fileObject.Call<bool>("exists");
		Debug.Log("File exist : " + fileExist);
		// The image is attached as EXTRA_STREAM only if the copy exists; otherwise only the text
		// is shared.
		if (fileExist)
		{
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		}
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
		btnShare.SetActive(false);
		addcoins.coin = 50;

	}

	private void SetSoundImage()
	{
		if (isvoice)
		{
			Voice.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
		}
		else
		{
			Voice.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0.39f);
		}
		if (ismusic)
		{
			Music.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
		}
		else
		{
			Music.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0.39f);
		}
	}

	/// <summary>
	/// Saves the static flags as "on" or "off". A key is only overwritten if it already exists, so
	/// this method never creates one, and Start reads a missing key as off.
	/// </summary>
	public static void funmusic()
	{
		if (isvoice)
		{
			if (PlayerPrefs.HasKey("isvoise"))
			{
				PlayerPrefs.SetString("isvoise", "on");
				PlayerPrefs.Save();
			}
		}
		else if (PlayerPrefs.HasKey("isvoise"))
		{
			PlayerPrefs.SetString("isvoise", "off");
			PlayerPrefs.Save();
		}
		if (ismusic)
		{
			if (PlayerPrefs.HasKey("ismusic"))
			{
				PlayerPrefs.SetString("ismusic", "on");
				PlayerPrefs.Save();
			}
		}
		else if (PlayerPrefs.HasKey("ismusic"))
		{
			PlayerPrefs.SetString("ismusic", "off");
			PlayerPrefs.Save();
		}
	}

	public void PressPresent()
	{

		Timer.newtimer = true;
		isopenpresent = false;
		// The int overload of Random.Range excludes the upper bound, so num is 0, 1 or 2, and
		// exactly one bonus scene loads.
		int num = UnityEngine.Random.Range(0, 3);
		if (num == 0)
		{
			SceneManager.LoadScene("BonusLevel5");
		}
		if (num == 1)
		{
			SceneManager.LoadScene("BonusLevel14");
		}
		if (num == 2)
		{
			SceneManager.LoadScene("BonusLevel21");
		}
	}

	/// <summary>
	/// Because this re-reads PlayerPrefs every frame, keys written by other scenes or callbacks
	/// update the buttons without any extra call.
	/// </summary>
	private void Update()
	{
		if (!PlayerPrefs.HasKey("firsttwitter"))
		{
			btnTwitter.SetActive(true);
		}
		else
		{
			btnTwitter.SetActive(false);
		}

		if (!PlayerPrefs.HasKey("firstyoutube"))
		{
			btnYoutube.SetActive(true);
		}
		else
		{
			btnYoutube.SetActive(false);
		}

		if (!PlayerPrefs.HasKey("firstrequestfb"))
		{
			btnfriend.SetActive(true);
		}
		else
		{
			btnfriend.SetActive(false);
		}


		string rate = Shifr.Encrypt("rate");
		if (!PlayerPrefs.HasKey(rate))
		{
			btnRate.SetActive(true);
		}
		else
		{
			btnRate.SetActive(false);
		}


		string oneshare = Shifr.Encrypt("oneshare");
		if (!PlayerPrefs.HasKey(oneshare))
		{
			btnShare.SetActive(true);
		}
		else
		{
			btnShare.SetActive(false);
		}

		if (MyUser == string.Empty)
        {
			btnFB.SetActive(true);
		}
		else
        {
			btnFB.SetActive(false);
		}

		if (isremoveads)
        {
			isremoveads = false;
			banerpanel.SetActive(false);
        }
		txtcoins.text = Splash.coins.ToString();
		if (isopenpresent)
		{
			Present1.SetActive(true);
			Present.SetActive(false);
		}
		else
		{
			Present1.SetActive(false);
			Present.SetActive(true);
		}
		txttimer.text = Timer.timershow;
		if (MyUser != string.Empty)
		{
			btnFb.gameObject.SetActive(false);
		}
		else if (MyUser == string.Empty)
		{
			btnFb.gameObject.SetActive(true);
		}
	}

	public void PressStart()
	{
		if (isvoice)
		{
			Soundobj1.gameObject.SetActive(true);
		}
		SceneManager.LoadScene("levels");
	}

	public void PressFB()
	{
		MyAnalytics.MainAnalytics("facebook_pressed_new", "Menu_new");
	}
	public void PressVoice()
	{
		// The click plays only when voice was on before the toggle, that is, when it is being
		// turned off.
		if (isvoice)
		{
			GetComponent<AudioSource>().PlayOneShot(menuon);
		}
		isvoice = !isvoice;
		Menu.funmusic();
		SetSoundImage();

	}

	public void PressMusic()
	{
		ismusic = !ismusic;
		// This is checked after the toggle: menuoff plays when music turns on and menuon when it
		// turns off, each only if voice is on.
		if (ismusic)
		{
			if (isvoice)
			{
				GetComponent<AudioSource>().PlayOneShot(menuoff);
			}
		}
		else if (isvoice)
		{
			GetComponent<AudioSource>().PlayOneShot(menuon);
		}
		SetSoundImage();
		Menu.funmusic();
	}

	public void PressEllelia()
	{
		if (isvoice)
		{
			GetComponent<AudioSource>().PlayOneShot(pause);
		}
		Aboutnew.scene = "m";
		SceneManager.LoadScene("About");
	}

	public void PressLeaderboard()
	{
		if (isvoice)
		{
			GetComponent<AudioSource>().PlayOneShot(pause);
		}
		SceneManager.LoadScene("Leaderboardmenu");
	}

	public void PressRestore()
    {
		// The buy panel closes before the restore starts, and the marketserver flags are set after
		// the RestorePurchases call returns.
		buyPanel.gameObject.SetActive(false);
		pr.RestorePurchases();
		Debug.Log("PressRestore");
		marketserver.scene = "m";
		marketserver.isrestore = true;

	}
}
