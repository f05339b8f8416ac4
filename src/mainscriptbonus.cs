/*
 * Runs a 60-second bonus round: the timer1 countdown runs once isstart is set, by PressStart or a
 * continued entry, and when it reaches zero or isgameover is set the bonus panel shows the static
 * score. PressCoin adds that score to Splash.coins, saves the total encrypted in PlayerPrefs and
 * loads the Levels scene. Pause, restart and menu buttons share one question panel whose Yes
 * action is picked by isrestart. The static flags outlive scene loads, so Start resets them each
 * time.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class mainscriptbonus : MonoBehaviour {

	public int level;

	public static float timer;

	public static float timer1;

	public static int score = 0;

	public static bool isstart;

	public static bool ispause;

	public static bool isrestart;

	public static bool iscontinue;

	public Image Music;

	public Image Voice;
	
	public RectTransform tutorial;

	public RectTransform pausepanel;

	public RectTransform question;

	public RectTransform bonusfon;

	public Button btnStart;
	public Text textLetsgo;
	public Text textTitle;
	public Text textTutorial;
	public Text textYes;
	public Text textNo;
	public Text textQuestion;
	public Text textLevel;
	public Text textTimer;
	public Text textScore;

	public AudioClip start;
	public AudioClip pause;
	public AudioClip timers;
	public AudioClip finish;
	public AudioClip best;

	public RectTransform canvasmain;

	public Image zatemnyalka;

	public static int timergame = 0;

	public static bool isgameover;

	public GameObject fon;

	public GameObject fon10;

	private bool istimers;

	public Text txtcoin;

	public static bool ismainscript;

	public static bool isstarttimer;

	private bool isplaysound;

	void OnApplicationFocus(bool focusStatus) {
	}

	void SetSoundImage()
	{
		if(Menu.isvoice)
		{
			// Alpha 1 marks the setting as on, 0.39 dims the icon when off.
			Voice.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
		}
		else
		{
				Voice.GetComponent<Image>().color = new Color(255f,255f,255f,0.39f);
		}

		if(Menu.ismusic)
		{
			Music.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
		}
		else
		{
				Music.GetComponent<Image>().color = new Color(255f,255f,255f,0.39f);
		}
	}

	// Use this for initialization

	void Start () {

		SetSoundImage();
		// A continued entry skips the tutorial and starts at once on fon10; a fresh entry resets
		// Result.countenterinscene so the continue in forVideo can be used again.
		if(iscontinue)
		{
			tutorial.gameObject.SetActive(false);
			btnStart.gameObject.SetActive(false);
			isstart = true;
			fon.SetActive(false);
			fon10.SetActive(true);
			zatemnyalka.gameObject.SetActive(false);
		}
		else
		{
			fon.SetActive(true);
			fon10.SetActive(false);
			isstart = false;
			Result.countenterinscene = 0;
			zatemnyalka.gameObject.SetActive(true);

		}
		
		Application.targetFrameRate = 60;
		ispause = false;
		isrestart = false;
		isgameover = false;
		// PressPause sets timeScale to 0, so it is restored here in case the scene was left while
		// paused.
		Time.timeScale = 1;

		textTutorial.text = Splash.textTutorialBonus;
		textLetsgo.text = Splash.textLetsgo;
		textYes.text = Splash.textYes;
		textNo.text = Splash.textNo;
		textTitle.text = Splash.textTitle;
		Result.isgameover = true;
		score = 0;
		timer1 = 60f;
		MyAnalytics.MainAnalytics("level_bonus_started",string.Empty);
		ismainscript = true;
		
}
	
// Update is called once per frame
	void Update () {

		if(ispause)
		{
				// While paused the audio source is stopped again every frame.
				GetComponent<AudioSource>().Stop();
		}

	if(isstart && !ispause)
		{
			timer+=1*Time.deltaTime;
		}

	// The guard stops the countdown after it crosses zero, possibly one frame's delta below it:
	// 0.01 minus 0.016 leaves -0.006.
	if(isstart && !ispause && timer1>0)
		{
			timer1-=1*Time.deltaTime;
		}


	// This block runs every frame once the round ends; isplaysound keeps the finish sound to a
	// single play.
	if(timer1<=0 || isgameover)
	{	
		isstarttimer = false;
		if(!isplaysound)
		{
			isplaysound = true;
			if(Menu.isvoice)
			{
				GetComponent<AudioSource>().PlayOneShot(finish);
			}
		}
		bonusfon.gameObject.SetActive(true);
		zatemnyalka.gameObject.SetActive(true);
		txtcoin.text = score.ToString();			
	}

		// The "00" format rounds, so 59.6 shows "60" and 9.4 shows "09".
		textTimer.text = timer1.ToString("00");

		textScore.text = score.ToString();
	}


	public void PressCoin()
	{
		Splash.coins+=score;
		string key = Shifr.Encrypt("coins","PASSPHRASE","SALT","SHA1",2,"16CHARSLONG12345",256);
		string value = Shifr.Encrypt(Splash.coins.ToString(),"PASSPHRASE","SALT","SHA1",2,"16CHARSLONG12345",256);	
		PlayerPrefs.SetString(key,value);
		// Saved immediately so the new total is written before the scene change.
		PlayerPrefs.Save();
		SceneManager.LoadScene("Levels");
	}
	public void PressStart()
	{
		tutorial.gameObject.SetActive(false);
		btnStart.gameObject.SetActive(false);
		zatemnyalka.gameObject.SetActive(false);
		pausepanel.gameObject.SetActive(false);
		ispause = false;
		Time.timeScale = 1;
		isstart = true;
		zatemnyalka.gameObject.SetActive(false);
		musicforbtn.isplay = true;
	}

	public void PressPause()
	{
		if(isstart)
		{
			musicforbtn.isplay = true;
			// Pausing sets timeScale to 0, which zeroes Time.deltaTime and so freezes both timers
			// in Update; canvasmain is hidden only when assigned.
			ispause = !ispause;
			if(ispause)
			{
				zatemnyalka.gameObject.SetActive(true);
				Time.timeScale = 0;
				if(canvasmain!=null)
				{
					canvasmain.gameObject.SetActive(false);
				}
			}
			else
			{
				zatemnyalka.gameObject.SetActive(false);
				// Unpausing also closes the question panel, dropping any pending restart or menu
				// question.
				pausepanel.gameObject.SetActive(false);
				question.gameObject.SetActive(false);
				Time.timeScale = 1;
				if(canvasmain!=null)
				{
					canvasmain.gameObject.SetActive(true);
				}
			}

			if(ispause)
			{
				pausepanel.gameObject.SetActive(true);
			}
			else
			{
				pausepanel.gameObject.SetActive(false);
			}
			
		}
	}

	public void PressRestart()
	{
		musicforbtn.isplay = true;
		pausepanel.gameObject.SetActive(false);
		question.gameObject.SetActive(true);
		// PressYes reads isrestart to choose between reloading this level and leaving to Levels.
		isrestart = true;
		textQuestion.text = Splash.textQuestionRestart;
	}

	public void PressMenu()
	{
		musicforbtn.isplay = true;
		pausepanel.gameObject.SetActive(false);
		question.gameObject.SetActive(true);
		isrestart = false;
		textQuestion.text = Splash.textQuestionMenu;
	}

	public void PressYes()
	{
		musicforbtn.isplay = true;
		ispause = false;
		
		if(isrestart)
		{
			MainScript.iscontinue = false;
			SceneManager.LoadScene("level"+level.ToString());
		}
		else
		{
			MyAnalytics.MainAnalytics("Exit from"+level.ToString(),string.Empty);
			MainScript.iscontinue = false;
			SceneManager.LoadScene("Levels");
		}
	}

	public void PressNo()
	{
		musicforbtn.isplay = true;
		// No returns to the pause panel without changing isrestart.
		pausepanel.gameObject.SetActive(true);
		question.gameObject.SetActive(false);
	}

	public void PressVoice()
	{
		musicforbtn.isplay = true;
		Menu.isvoice = !Menu.isvoice;
		// Menu.funmusic runs after the toggle, then SetSoundImage updates the icon alpha.
		Menu.funmusic();
		SetSoundImage();
	}

		public void PressMusic()
	{
		musicforbtn.isplay = true;
		Menu.ismusic = !Menu.ismusic;
		Menu.funmusic();
		SetSoundImage();
	}
}
