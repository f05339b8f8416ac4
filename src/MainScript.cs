using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainScript : MonoBehaviour
{

	public int level=0;//номер уровня 
	public static int score=0;
	public static float timer=0;//время таймера.
	public static float timer1=0;//время таймера.

	public static bool isstart=false; //начали игру или нет.
	public static bool ispause=false;//поставили игру на паузу или нет.
	public static bool isrestart=false;//перезапустили уровень или нет.
	public static bool iscontinue=false;//если взяли непрерывное время.
	public Image Music;//картинка музыки.
	public Image Voice;//картинка звуков.

	public RectTransform tutorial;//фоновый экран.
	public RectTransform pausepanel;//фоновый экран с текстом (pause).
	public RectTransform question;//панель в которой спрашивается вы уверены что хотите выйти и т.д.
	public Button btnStart;//кнопка Start.
	public Text textLetsgo;
	public Text textTutorial;//текст с подсказками.
	public Text textTitle;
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
	public RectTransform canvasmain; //canvas с сердечками и с таймером.
	public Image zatemnyalka;//Черный экран показываемый при паузе.
	public static int timergame = 0;//время таймера игры.
	public static bool isgameover=false;//завершился наш уровень полностью или нет.
	public GameObject fon;
	public GameObject fon10;
	private bool istimers=false;

    public static bool ismainscript;
    public static bool isstarttimer;
    // метод захватывает неактивность игры если приложение свернуто
    void OnApplicationFocus(bool focusStatus)
    {
        // Focus given back pauses the game; focus lost keeps a pause already set. While paused,
        // timeScale 0 also stops physics, and resuming goes through PressPause.
        ispause = focusStatus || ispause;

			if (ispause == true)
			{
				zatemnyalka.gameObject.SetActive(true);
				pausepanel.gameObject.SetActive(true);
				Time.timeScale = 0;

				if (canvasmain != null)
				{
					canvasmain.gameObject.SetActive(false);
				}
			}
	}

	//как только мы заходим в наш специфический уровень меняется картинка наших кнопок voice и music.
	void SetSoundImage()
	{
		if(Menu.isvoice==true)
			Voice.GetComponent<Image>().color=new Color(255,255,255,1);
		else
			Voice.GetComponent<Image>().color=new Color(255,255,255,0.39f);


		if(Menu.ismusic==true)
			Music.GetComponent<Image>().color=new Color(255,255,255,1);
		else
			Music.GetComponent<Image>().color=new Color(255,255,255,0.39f);
	}
    //вначале обнуляем наши все булевые значения.
	void Start () {
        Result.isfreeput = true;//бесплатная попытка.
		SetSoundImage();
        // если continue time ticket нажали
         if (iscontinue == true)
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
             score = 0;
             Result.countenterinscene = 0;
             zatemnyalka.gameObject.SetActive(true);
         }

		Application.targetFrameRate = 60;
        ispause = false;
		isrestart = false;
		isgameover=false;
		Time.timeScale = 1;
		// level is set in the inspector and is 1-based. A value of 0 would index -1 and throw.
		textTutorial.text = Splash.textTutorialLevel[level-1];
		textLetsgo.text = Splash.textLetsgo;
		textYes.text = Splash.textYes;
		textNo.text = Splash.textNo;
		textTitle.text = Splash.textTitle;
		textLevel.text = Splash.textLevel + " " + level;
		
		// если не нажали time ticket
		if (iscontinue == false)
		{
			// timer1 is the countdown that is shown on screen, while timer counts elapsed time
			// upward.
			timer1 = 60;
        }
		// если нажали time ticket
		else
		{
			timer1 = 10;
		}
	
	
		MyAnalytics.MainAnalytics ("bonus_level_started", string.Empty);

		var count = 0;
		if (PlayerPrefs.HasKey("countenter"))
		{
			count = PlayerPrefs.GetInt("countenter");
		}

		if (count == 34)
		{
			forAbout.levelnum = level;
		}
        ismainscript = true;
	}

	// Update is called once per frame
	void Update()
	{
		
		
		// гасим звук если нажали на паузу и приложение свернуто
		if (ispause)
		{
			GetComponent<AudioSource>().Stop();
		}

		//если начали и не рассматриваем случай приложения свернуто, то таймер обновляется
		if (isstart && !ispause)
		{
			// Both timers move only while the game is started and not paused.
			timer += 1 * Time.deltaTime;
        }

		//обновляем таймер
		if (isstart && !ispause)
		{
			timer1 -= 1 * Time.deltaTime;
        }

		//если конец уровня
		if (timer1 <= 0 || isgameover)
		{
            isstarttimer = false;
			Result.score = score;
			Result.level = level;

			if (Menu.isvoice == true)
			GetComponent<AudioSource>().PlayOneShot(finish);
			
			// The comparison is strict, so a tie with the saved score is not a new best.
			if (score > Result.savescore)
			{
				if (Menu.isvoice == true)
				GetComponent<AudioSource>().PlayOneShot(best);
				Result.isbest = true;
			}
			else
				Result.isbest = false;

            iscontinue = false;
            SceneManager.LoadScene("Result");
		}

		// The "00" format rounds, so 9.6 is shown as "10".
		textTimer.text = timer1.ToString("00");
		textScore.text= score.ToString();
	}
	
	// при нажатии на кнопку Start начинаем игру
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

	    // Звук при нажатии на Start
		musicforbtn.isplay = true;

		// This uses the same key scheme as Levels and Level9, and savescore is reloaded at start
		// so the result comparison uses the stored best.
		var leveltext = Shifr.Encrypt("level" + level.ToString(), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
		if (PlayerPrefs.HasKey(leveltext))
		{
			Result.savescore = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(leveltext), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256));
		}
		else
		{
			Result.savescore = 0;
		}
	}

	// При нажатии на кнопку паузы
	public void PressPause()
	{
		if (isstart)
		{
			// Звук при нажатии на паузу
			musicforbtn.isplay = true;

            // This toggles the pause; pausepanel is then shown or hidden to match the new state.
            ispause = !ispause;

            if (ispause == true)
            {
                zatemnyalka.gameObject.SetActive(true);
                Time.timeScale = 0;
                if (canvasmain != null)
                {
                    canvasmain.gameObject.SetActive(false);
                }
            }
            else
            {
                zatemnyalka.gameObject.SetActive(false);
                pausepanel.gameObject.SetActive(false);
                question.gameObject.SetActive(false);
                Time.timeScale = 1;
                if (canvasmain != null)
                {
                    canvasmain.gameObject.SetActive(true);
                }
            }
            if (ispause)
			{
				pausepanel.gameObject.SetActive(true);
			}
			else
			{
				pausepanel.gameObject.SetActive(false);	
			}
		}
	}

	// При нажатии на рестарт уровня
	public void PressRestart()
	{
		// Звук при нажатии на рестарт
		musicforbtn.isplay = true;
		pausepanel.gameObject.SetActive(false);
		question.gameObject.SetActive(true);
		// isrestart tells PressYes whether to reload the level or to exit to Levels.
		isrestart = true;
		textQuestion.text = Splash.textQuestionRestart;
	}

	// При нажатии на кнопку выхода из игры
	public void PressMenu()
	{
		// Звук при нажатии на выход из меню
		musicforbtn.isplay = true;
		pausepanel.gameObject.SetActive(false);
		question.gameObject.SetActive(true);
		isrestart = false;
		textQuestion.text = Splash.textQuestionMenu;
	}
	
	// Если подтвердили действия во время игры
	public void PressYes()
	{
		// Звук при нажатии на выход из меню
		musicforbtn.isplay = true;

        ispause = false;
		// если нажали рестарт
        if (isrestart == true)
        {
            // Clearing iscontinue makes the reloaded level reset the score and give the full 60
            // seconds.
            iscontinue = false;
            SceneManager.LoadScene("level" + level);
        }
        else
        {
            MyAnalytics.MainAnalytics("Exit from" + level, string.Empty);
            iscontinue = false;
            SceneManager.LoadScene("Levels");
        }
    }

	// Если не подтвердили действия во время игры
	public void PressNo()
	{
		// Звук при нажатии на НАИТИ
		musicforbtn.isplay = true;
        pausepanel.gameObject.SetActive(true);
		question.gameObject.SetActive(false);
	}
	public void PressVoice()
	{
		// Звук при нажатии на кнопку выключения и вклчюения Voice 
		musicforbtn.isplay = true;
		Menu.isvoice = !Menu.isvoice;

		Menu.funmusic();
		SetSoundImage();
	}
	
	public void PressMusic()
	{
		// Звук при нажатии на кнопку выключения и вклчюения Music 
		musicforbtn.isplay = true;
		Menu.ismusic = !Menu.ismusic;

		Menu.funmusic();
		SetSoundImage();
	}

}
