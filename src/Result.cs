/*
 * Runs the results screen shown after a level ends. Start reads the saved best for Result.level,
 * stores a new best along with a weighted total over all 30 levels, and advances a persisted visit
 * counter that schedules the rate panel, banners and interstitials. It also grants coins from the
 * score, then starts Timer1, which after a delay unlocks the buttons and chains into the coin
 * count-up animation. Update polls static flags set elsewhere (Menu, Timer, forAbout) every frame
 * to show or hide panels. Scores and coins sit in PlayerPrefs as strings, with both key and value
 * passed through Shifr.Encrypt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

using UnityEngine.Advertisements;

using ChartboostSDK;

public class Result : MonoBehaviour
{

	/// <summary>
	/// Static, so it keeps its value across scene loads; Start compares it against savescore, and
	/// the coin reward is derived from it.
	/// </summary>
	public static int score;
	/// <summary>
	/// Set by Start: true when score beat the stored best for this level. Timer1 and the score text
	/// read it.
	/// </summary>
	public static bool isbest;
	public AudioClip pause;
	public AudioClip soundcoins;
	/// <summary>
	/// One-based level number: koef is indexed with level - 1, and scene names are built as "Level"
	/// + level.
	/// </summary>
	public static int level = 1;
	/// <summary>
	/// Best score for this level as read by Start before any new best is written, so the text can
	/// still show the old best.
	/// </summary>
	public static int savescore;
	public static int userscorenumber;
	public bool isexit;
	public bool enterisexit;

  

    private bool isresult;

    public Text textScore;
	public Text textLeaderboard;
	public Text textMenu;
	public Text textShare;
	public Text textAgain;
    public Text textNext;

    private int countenter;

    public RectTransform Ads;
	public Image Voice;
	public Image Music;

    private int gems;

    /// <summary>
    /// False until Timer1 has waited 1.5 s. PressLeaderboard, PressMenu, PressShare, PressAgain and
    /// PressNext ignore taps until then.
    /// </summary>
    bool isclick;
    public RectTransform panelatop;
	/// <summary>
	/// Static, so it survives reloading the level. PressContinue raises it, after which Start dims
	/// videobtn and PressContinue does nothing.
	/// </summary>
	public static int countenterinscene;
	public static bool isgameover;
	public Button btnNext;
	public Text txtcoins;
    public GameObject btnfbpanel;

    private bool isshopopen;
    public GameObject btnRate;
    public GameObject btnFB;
    public GameObject btnTwitter;
    public GameObject btnYoutube;
    public GameObject btnfriend;
    public GameObject btnShare;

    public static bool isfreeput;
    public Text txtFree;
    public Text txtOpen;

    private float val;
    /// <summary>
    /// Coins granted this visit. Timer2 counts it down to -1 while animating.
    /// </summary>
    private int coin;
    /// <summary>
    /// Running coin total shown by Timer2. It starts at the pre-reward Splash.coins and rises once
    /// per animation step.
    /// </summary>
    private int coinval;
    public GameObject coinanim;
    public GameObject coinicon;

    private string zoneID;

    public GameObject banerpanel;
    public RectTransform videobtn;
    public RectTransform videobtn1;

    private bool isadsput;
    public static bool freecontinue;

    /// <summary>
    /// Weight per level, indexed by level - 1. It scales the coin reward and each level's best in
    /// the weighted total that Start stores.
    /// </summary>
    private int[] koef = new int[30] {1,6,3,6,2,15,6,10,6,8,10,3,2,6,3,3,20,10,10,2,3,6,10,10,6,6,1,1,1,1};
    public Text txttimer;
	public GameObject Present1;
	public GameObject Present;

    /// <summary>
    /// Requests for the full-screen banner and the creative banner. Update shows each one once its
    /// texture is present, then clears the flag.
    /// </summary>
    private bool isbaner;
    private bool isbanercreative;
    public RawImage baner;
    public Button close;
    public RawImage banercreative;
    public Button closecreative;
	  
    /// <summary>
    /// Delayed second stage of Start: unlocks input, updates the game-over and free-video counters,
    /// and starts the coin animation when coins were granted.
    /// </summary>
    System.Collections.IEnumerator Timer1()
    {
        yield return new WaitForSeconds(1.5f);

		panelatop.gameObject.SetActive(false);
		isclick = true;

        if (isbest)
        {
			cup.SetActive(true);
        }
		else
		{
			cup.SetActive(true);
			cup11.SetActive(false);
			cup12.SetActive(false);
		}

        int countenter = 0;
        if (PlayerPrefs.HasKey("gameoverenter"))
        {
            countenter = PlayerPrefs.GetInt("gameoverenter");
        }
        else
        {
            countenter = 0;
        }
        // With no stored key the counter starts at 0, so the first game over stores 1.
        countenter++;
        // Example: a stored count of 9 becomes 10. If a video is ready the panel shows and 0 is
        // stored; otherwise 10 is stored and the next visit checks again at 11.
        if (PlayerPrefs.HasKey("freevideo"))
        {
            int countfreevideo = PlayerPrefs.GetInt("freevideo");
            countfreevideo++;
            // The panel is offered once the count reaches 10 and a rewarded video is ready from
            // one of the networks. The count returns to 0 only when the panel is shown.
            if (countfreevideo >= 10)
            {
                if (Chartboost.hasRewardedVideo(CBLocation.Default) || Advertisement.IsReady() || AdColony.IsVideoAvailable(zoneID))
                {
                    freepanel.SetActive(true);
                    countfreevideo = 0;
                }
                else
                {
                    freepanel.SetActive(false);
               
                }
             }
            PlayerPrefs.SetInt("freevideo", countfreevideo);
        }
        
        	else
		{
			// On the very first visit only the counter is created, and no panel check is made.
			PlayerPrefs.SetInt("freevideo", 1);
		}

        PlayerPrefs.SetInt("gameoverenter", countenter);

        // Start launches this coroutine before it computes coin. The first yield returns at once,
        // though, so coin is already set when this runs 1.5 s later.
        if (coin > 0)
        {
            StartCoroutine(Timer3());
        }
    }

    System.Collections.IEnumerator Timer3()
    {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(Timer2());
    }


    /// <summary>
    /// Recursive step, 0.5 s apart and with a coin sound each time when voice is on. Example: coin
    /// 3 and coinval 100 show 3/100, 2/101, 1/102 and 0/103, then coin reaches -1 and the icons
    /// hide. That makes coin + 1 steps, ending on the new Splash.coins total.
    /// </summary>
    System.Collections.IEnumerator Timer2()
    {
        if (Menu.isvoice)
        {
            GetComponent<AudioSource>().PlayOneShot(soundcoins);
        }
        yield return new WaitForSeconds(0.5f);

        coinanim.SetActive(true);
        newcoin.text = coin.ToString();
        txtcoins.text = coinval.ToString();
        coinval++;
        coin--;

        if (coin >= 0)
        {

            StartCoroutine(Timer2());
        }
        else
        {
            coinicon.SetActive(false);
            coinanim.SetActive(false);
        }
    }
    public GameObject shoppanel;
    public Text newcoin;
    public Text newcoin1;
    public GameObject cup;
    public GameObject  cup1;
    public GameObject freepanel;
    public GameObject cup11;
    public GameObject cup12;
    public void PressFreepanel()
    {
        freepanel.SetActive(false);
        isfreeput = false;
    }
    public void PressPresent(){
    
        Timer.newtimer = true;
        Menu.isopenpresent = false; 
        // Range with ints excludes the upper bound, so num is 0, 1 or 2 and one of the three bonus
        // levels always loads.
        int num = UnityEngine.Random.Range(0,3);
        if(num==0){
            SceneManager.LoadScene("BonusLevel5");
        }
       if(num==1){
            SceneManager.LoadScene("BonusLevel14");
        }
		if(num==2){
            SceneManager.LoadScene("BonusLevel21");
        }
	}
    private void Start()
    {
        txtFree.text = Splash.free;
        txtOpen.text = Splash.open;
        
		
		// This level's best is stored under an encrypted key and decrypted before Convert.ToInt32;
		// a missing key counts as 0.
		string leveladv = Shifr.Encrypt("level" + level.ToString ());
		if(PlayerPrefs.HasKey(leveladv)){
		savescore = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(leveladv))) ;
		}else{
		savescore = 0;
		}
	
		// Levels 26 and 30 leave btnNext as it is, because PressNext sends both to Level1.
		if(level!=26 && level!=30){
		if (Levels.isactive[level])
        {
            btnNext.gameObject.SetActive(true);
        }
        else
        {
            btnNext.gameObject.SetActive(false);
        }
		}
        Resources.UnloadUnusedAssets();
        if (countenterinscene != 0)
        {
            videobtn.GetComponent<Image>().color = new Color(255, 255, 255, 0.39f);
        }
        else
        {
            videobtn.GetComponent<Image>().color = new Color(255, 255, 255, 1);
		}
       
            SetSoundImage();
		
        Ratetitletext.text = Splash.rate;
        Ratetext.text = Splash.rate;
        if (Splash.Language == "English")
        {
            Ratetitletext.gameObject.SetActive(false);
            Ratetext1.gameObject.SetActive(true);
            Ratetext2.gameObject.SetActive(true); 

        }
		Sharetext.text = Splash.share;
		Latertext.text = Splash.later;
		isgameover = false;
		panelatop.gameObject.SetActive(true);
        

		// The new best is written first. The loop that follows adds every other level's stored
		// best times its weight. Example: on level 2 with score 50 (weight 6) and a level 1 best
		// of 40 (weight 1), s = 300 + 40 = 340. Levels with no stored key add nothing.
		if (score > savescore)
        {
            isbest = true;

            string leveladv1 = Shifr.Encrypt("level" + level.ToString ());
		string scoreadv = Shifr.Encrypt(score.ToString());
		PlayerPrefs.SetString(leveladv1,scoreadv);
		PlayerPrefs.Save();
		Debug.Log("save" + score);
            
                int s = score * koef[level - 1];
                for (int i = 0; i < 30; i++)
                {
                    if (i+1 != level)
                    {
						string leveladv3 = Shifr.Encrypt("level" + (i+1).ToString ());
					   if (PlayerPrefs.HasKey(leveladv3))
                        {
                            s += System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(leveladv3))) * koef[i];
                         
                        }
                    }
                }
			string leveladv4 = Shifr.Encrypt("level0");
		string score1 = Shifr.Encrypt(s.ToString());
		PlayerPrefs.SetString(leveladv4,score1);
		PlayerPrefs.Save();
        }
        else
        {
            isbest = false;
        }

		coinval = Splash.coins;
		StartCoroutine( Timer1());
        // The flag is cleared here, so coins and the visit counter advance once for each time it
        // is set, not on every Start.
        if (MainScript.ismainscript)
        {
            MainScript.ismainscript = false;
            countenter = 0;
			if (PlayerPrefs.HasKey("countenter"))
			{
				countenter = PlayerPrefs.GetInt("countenter");
			}
        
			// The counter jumps ahead when it hits a trigger value, so events come 5 visits apart.
			// At 5 it jumps to 10 (rate panel if not yet rated), at 15 to 20 (banner), at 25 to 30
			// (Chartboost interstitial if cached), at 35 it stays (creative banner), and at 40 it
			// resets to 0 (AppLovin interstitial).
			countenter++;
            Debug.Log("countenter!!!!" + countenter);
			if (countenter == 15)
			{
				countenter = 20;
                isbaner = true;
            }
			
			if (countenter == 25) 
			{
				countenter = 30;
				if (Chartboost.hasInterstitial (CBLocation.Default)) {
					Chartboost.showInterstitial (CBLocation.Default);
				}
				
             
            }
			
			
        if (countenter == 35)
        {
          
				isbanercreative = true;
            }
			

			if (countenter == 40)
			{
				countenter = 0;
				AppLovin.ShowInterstitial();

            }
			string advrate = Shifr.Encrypt("rate");
			if (!PlayerPrefs.HasKey(advrate ))
			{
				if (countenter == 5)
				{
					RatePanel.gameObject.SetActive(true);
					countenter = 10;
					forAbout.isbaner = true;
				}
			}else{
			if (countenter == 5)
			{
				countenter = 10;
				forAbout.isbaner = true;
			}
			}


			PlayerPrefs.SetInt("countenter", countenter);


           

            // All operands are ints, so the division truncates before the result reaches the
            // float. Example: score 150 on level 2 gives 150 * 6 / 100 = 9 coins, while score 10
            // on level 1 gives 0 and so no animation.
            val = score * koef[level - 1] / 100;
            coin = System.Convert.ToInt32(val);

            newcoin.text = coin.ToString();
			// The pre-reward total is shown first, and Timer2 counts it up to the new total. The
			// new total is saved right away, so the animation is display only.
			txtcoins.text = Splash.coins.ToString();
			Splash.coins += coin;

            Debug.Log("score " + score + " koef " + koef[level - 1] + " coin " + coin + " val " + val);
            string adv2 = Shifr.Encrypt("coins");
			string val2 = Shifr.Encrypt(Splash.coins.ToString());
			PlayerPrefs.SetString(adv2,val2);
			PlayerPrefs.Save();
           
       
        }
        else
        {
			txtcoins.text = Splash.coins.ToString();
        }


        if (isbest)
        {
            textScore.text = Splash.textNewBest + " " + score.ToString();
        }
        else
        {
            textScore.text = Splash.textScore + " " + score.ToString() + "  " + Splash.textBest + " " + savescore.ToString();
        }

        // Score buckets are checked in rising order, so a score of 75 reports "less_100" and 500
        // or more reports "more_500".
        if (score < 10)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_10", string.Empty);
        }
        else if (score < 20)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_20", string.Empty);
        }
        else if (score < 50)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_50", string.Empty);
        }
        else if (score < 100)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_100", string.Empty);
        }
        else if (score < 150)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_150", string.Empty);
        }
        else if (score < 200)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_200", string.Empty);
        }
        else if (score < 300)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_300", string.Empty);
        }
        else if (score < 500)
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:less_500", string.Empty);
        }
        else
        {
            MyAnalytics.MainAnalytics("level" + level.ToString() + "_score:more_500", string.Empty);
        }
		
		// The banner panel shows only while the encrypted "ads" key is absent; once that key
		// exists, the Ads element is hidden instead.
		string adv = Shifr.Encrypt("ads");
		if (!PlayerPrefs.HasKey(adv))
			{
				banerpanel.SetActive(true);
		}else{
					Ads.gameObject.SetActive(false);
				}
       
    }

    public void PressLeaderboard()
    {
        if (isclick)
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(pause);
            }
			// Statics pass the level and game type to the Leaderboard scene, since they persist
			// through LoadScene.
			Leaderboard.level = level.ToString();
			Leaderboard.gameType  = 1;
            SceneManager.LoadScene("Leaderboard");
        }
    }

    public void PressMenu()
    {
        if (isclick)
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(pause);
            }
            SceneManager.LoadScene("Levels");
        }
    }

    public void PressShare()
    {
        if (isclick)
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(pause);
            }
            Share.score = score;
            Share.level = level;
            SceneManager.LoadScene("Share");
        }
    }

    public void PressAgain()
    {
        if (isclick)
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(pause);
            }
            // Reloads the same level by its scene name.
            SceneManager.LoadScene("Level" + level.ToString());
        }
           
        
    }

    public void PressNext()
    {
        if (isclick)
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(pause);
            }
			// From level 26 and from level 30, the last, play wraps to Level1. Otherwise the next level loads only when
			// Levels.isactive[level] is set, and the tap does nothing if it is not.
			if(level!=26 && level!=30){
            if (Levels.isactive[level])
            {
                SceneManager.LoadScene("Level" + (level + 1).ToString());
            }
			}else{
				SceneManager.LoadScene("Level1");
			}
        }
    }

    /// <summary>
    /// Full alpha marks an option as on and 0.39 alpha marks it as off, the same scheme Start uses
    /// for videobtn.
    /// </summary>
    private void SetSoundImage()
    {
        
        if (Menu.isvoice)
        {
            Voice.GetComponent<Image>().color = new Color(255, 255, 255, 1);
        }
        else
        {
            Voice.GetComponent<Image>().color = new Color(255, 255, 255, 0.39f);
        }

        if (Menu.ismusic)
        {
            Music.GetComponent<Image>().color = new Color(255, 255, 255, 1);
        }
        else
        {
            Music.GetComponent<Image>().color = new Color(255, 255, 255, 0.39f);
        }
    }
    

    private void Update()
    {
        // The removal flag is consumed here, so the banner panel hides once for each purchase
        // signal.
        if (Menu.isremoveads)
        {
            Menu.isremoveads = false;
            banerpanel.SetActive(false);
        }
         
        if(Menu.MyUser !=string.Empty){
            btnfbpanel.SetActive(false);

        }
        // While the shop is open, each reward button is re-evaluated every frame and hides as soon
        // as its PlayerPrefs key exists or, for Facebook, once a user is set.
        if (isshopopen)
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
            string advrate = Shifr.Encrypt("rate");
			if (!PlayerPrefs.HasKey(advrate ))
            
			{
                btnRate.SetActive(true);
              
            }
            else
            {
                btnRate.SetActive(false);
            }

            string advshare = Shifr.Encrypt("oneshare");
			if (!PlayerPrefs.HasKey(advshare))
            {
                btnShare.SetActive(true);
            }
            else
            {
                btnShare.SetActive(false);
            }

            if (Menu.MyUser == string.Empty)
            {
                btnFB.SetActive(true); 
            }
            else
            {
                btnFB.SetActive(false);
            }
        
        }
		if(Menu.isopenpresent){
		Present1.SetActive(true);
		Present.SetActive(false);
		}else{
		Present1.SetActive(false);
		Present.SetActive(true);
		}
        txttimer.text = Timer.timershow;
		// If the texture for this level is still null, the flag stays set and the check repeats on
		// the next frame until it arrives.
		if (isbanercreative)
		{
			if (forAbout.baner_creative[level] != null)
			{
				banercreative.texture = forAbout.baner_creative[level];

				banercreative.gameObject.SetActive(true);
				closecreative.gameObject.SetActive(true);
				isbanercreative = false;
			}
		}

		if (isbaner)
        {
            if (forAbout.full_tex != null)
            {
                baner.texture = forAbout.full_tex;
             
                baner.gameObject.SetActive(true);
                close.gameObject.SetActive(true);
                isbaner = false;
            }
            
        }


        // Escape, which is also the Android back button, always returns to the level list, whether
        // or not isclick is set.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Levels");
        }
    }
	  
    public string MyUser = string.Empty;
    public string UserName = string.Empty;
    public string userscore = string.Empty;

    void LoadResultServer()
    {
    }
	public string link = string.Empty;
	public string pict = string.Empty;
	public string Text = string.Empty;
	/// <summary>
	/// '}' separates records in the server reply, and '$' separates the fields within a record
	/// after SplitText rewrites it.
	/// </summary>
	char[] forsplit = { '}'};
	char[] forsplit1 = { '$' };
	public string textpath = string.Empty;
	public Texture2D tex;
	
	/// <summary>
	/// Downloads an image into tex and then requests the full-screen banner, which Update fills
	/// from forAbout.full_tex.
	/// </summary>
	System.Collections.IEnumerator Pict(string links)
	{		

			WWW www = new WWW(links);
		yield return www;
			tex = www.texture;
		if (www.isDone)
		{
            isbaner = true;
		}

		

	}
	
	/// <summary>
	/// Pieces are counted from 1: the second becomes link and the third becomes pict, which also
	/// starts its download. Further pieces are ignored.
	/// </summary>
	void MySplit(string result)
	{
		int i = 1;
		string[] strArr = result.Split(forsplit1);
		foreach (string str in strArr)
		{
            if (i == 2)
            {
                link = str;
            }
            if (i == 3)
            {
                pict = str;
				StartCoroutine(Pict(pict));
            }

            i++;
        }
	}
	
	/// <summary>
	/// Posts the platform name and fixed fields, and parses the reply only when it is non-empty.
	/// </summary>
	System.Collections.IEnumerator LoadData()
	{
	
		WWWForm form = new WWWForm();
		
		string ossys = string.Empty;
		if(Application.platform == RuntimePlatform.Android){
		ossys = "android";
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			ossys = "ios";
		}

		form.AddField( "UD_ID", "full"  );
		form.AddField( "app_slug", "70sec"  );
		form.AddField( "os_slug", ossys  );
	

		WWW postRequest = new WWW("http://adv.example/advertisement", form);

		if( postRequest.isDone == false )
			yield return postRequest;
		Text = postRequest.text;
		if(Text!=string.Empty){
		SplitText();
		}
		
	}
	/// <summary>
	/// Example record: {"store_link":"a","banner_vertical_link":"b". The quote-colon-quote and
	/// quote-comma-quote pairs become $, the punctuation and key names are stripped to give $a$$b,
	/// and $$ collapses to $a$b. MySplit then sees "", "a" and "b".
	/// </summary>
	void SplitText()
	{
		

		string[] strArr = Text.Split(forsplit);
		foreach (string str in strArr)
		{
		    textpath = str;
            textpath = textpath.Replace("\":\"","$");
            textpath = textpath.Replace("\",\"", "$");
            textpath = textpath.Replace("\"",string.Empty);
            textpath = textpath.Replace(",", string.Empty);
            textpath = textpath.Replace("[", string.Empty);
            textpath = textpath.Replace("{", string.Empty);
			
            textpath = textpath.Replace("]", string.Empty);
            textpath = textpath.Replace("}", string.Empty);

            textpath = textpath.Replace("store_link", string.Empty);
            textpath = textpath.Replace("banner_vertical_link", string.Empty);
            textpath = textpath.Replace("banner_horizontal_link", string.Empty);

            textpath = textpath.Replace("$$", "$");
            MySplit(textpath);
        }

	}
	public void PressClose()
    {
        baner.gameObject.SetActive(false);
        close.gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens the full-screen banner's link, then hides the banner and its close button.
    /// </summary>
    public void PressBaner()
    {
		Application.OpenURL(forAbout.linkfullscreen);
		baner.gameObject.SetActive(false);
        close.gameObject.SetActive(false);
    }

    public void PressCloseCreative()
    {
        banercreative.gameObject.SetActive(false);
        closecreative.gameObject.SetActive(false);
    }
    /// <summary>
    /// The link is opened only when this level has one; the creative banner stays visible.
    /// </summary>
    public void PressBanerCreative()
    {
	
		if(forAbout.link_creative[level]!=string.Empty){
		Application.OpenURL(forAbout.link_creative[level]);
		}
    }
	  /// <summary>
	  /// The click sound plays before the toggle, so it is heard when voice is switched off but not
	  /// when it is switched on.
	  /// </summary>
	  public void PressVoice()
    {
        if (Menu.isvoice)
        {
            GetComponent<AudioSource>().PlayOneShot(pause);
        }
        Menu.isvoice  = !Menu.isvoice;
        Menu.funmusic();
        SetSoundImage();
      
    }

    public void PressMusic()
    {
        if (Menu.isvoice)
        {
            GetComponent<AudioSource>().PlayOneShot(pause);
        }
        Menu.ismusic = !Menu.ismusic;
        Menu.funmusic();
        SetSoundImage();
    }

    public void PressSab()
    {
        if (Menu.isvoice)
        {
            GetComponent<AudioSource>().PlayOneShot(pause);
        }
        Aboutnew.scene = "o";
        SceneManager.LoadScene("About");
    }

    /// <summary>
    /// A continue costs 10 coins and is allowed only while countenterinscene is 0. The coins are
    /// saved before the level reloads with MainScript.iscontinue set. With fewer than 10 coins the
    /// shop opens instead.
    /// </summary>
    public void PressContinue()
    {
        if (countenterinscene == 0)
        {
            if(Splash.coins >= 10)
            {
                Splash.coins -= 10;
                string adv2 = Shifr.Encrypt("coins");
                string val2 = Shifr.Encrypt(Splash.coins.ToString());
                PlayerPrefs.SetString(adv2, val2);
                PlayerPrefs.Save();

                countenterinscene ++;
                MainScript.iscontinue = true;
				SceneManager.LoadScene("Level" + level.ToString());
            }
            else
            {
                shoppanel.SetActive(true);
            }
        }
    }


    /// <summary>
    /// isshopopen makes Update refresh the shop's reward buttons every frame until PressCloseShop
    /// clears it.
    /// </summary>
    public void PressShop()
    {
        isshopopen = true;
        shoppanel.SetActive(true);
    }
    public void PressCloseShop()
    {
        isshopopen = false;
        shoppanel.SetActive(false);
    }

    public void PressADS()
    {
        isadsput = true;
    }

	/// <summary>
	/// Storing the encrypted rate key stops Start from opening RatePanel on the fifth visit and
	/// makes Update hide btnRate.
	/// </summary>
	public void PressRate()
    {
		Application.OpenURL("http://link.example/70seconds");

		string str = Shifr.Encrypt("rate");
		PlayerPrefs.SetString(str, "1");
		PlayerPrefs.Save();

        addcoins.coin = 40;

	}
    public void PressRateClose()
    {
        RatePanel.gameObject.SetActive(false);
    }
    public void PressLater()
    {
        RatePanel.gameObject.SetActive(false);
    }

	/// <summary>
	/// The 50-coin reward is given only on the first share, guarded by the encrypted "oneshare"
	/// key, which also hides btnShare in the shop.
	/// </summary>
	public void PressShareRate()
    {

		
		string str = Shifr.Encrypt("oneshare");
	

		if (!PlayerPrefs.HasKey(str))
		{
			addcoins.coin = 50;
		
			PlayerPrefs.SetString(str,"1");
			PlayerPrefs.Save();

		
		}

 
		string myPath = System.IO.Path.Combine(Application.streamingAssetsPath, "share.jpg");

        WWW www = new WWW(myPath);

        while (!www.isDone) { }

        string shareImagePath = Application.persistentDataPath + "/share.jpg";

        System.IO.File.WriteAllBytes(shareImagePath, www.bytes);

        // Builds an Android ACTION_SEND intent with subject, title and text, attaches the copied
        // image as EXTRA_STREAM only if the file exists, and starts it from Unity's current
        // activity.
        AndroidJavaClass intentTemp = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");

        intent.Call<AndroidJavaObject>("setAction", intentTemp.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "image/*");

        intent.Call<AndroidJavaObject>("putExtra", intentTemp.GetStatic<string>("EXTRA_SUBJECT"), "70 seconds!");
        intent.Call<AndroidJavaObject>("putExtra", intentTemp.GetStatic<string>("EXTRA_TITLE"), "70 seconds");
    
        intent.Call<AndroidJavaObject>("putExtra", intentTemp.GetStatic<string>("EXTRA_TEXT"), "Play 70 seconds!\n http://link.example/70seconds\n http://games.example");

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/share.jpg");

        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);
        if (fileExist)
            intent.Call<AndroidJavaObject>("putExtra", intentTemp.GetStatic<string>("EXTRA_STREAM"), uriObject);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intent);

    }
    private void initializeEventHandlers()
    {
    }
      /// <summary>
      /// Hides the shop, asks pr to restore purchases, and sets marketserver's scene and restore
      /// flags.
      /// </summary>
      public void PressRestore()
    {
        shoppanel.gameObject.SetActive(false);
        pr.RestorePurchases();
		Debug.Log("PressRestore");
        marketserver.scene = "r";
        marketserver.isrestore = true;
       
    }
   

    public RectTransform RatePanel;
    public Text Ratetitletext;
    public Text Ratetext;
    public Text Ratetext1;
    public Text Ratetext2;
    public Text Sharetext;
    public Text Latertext;

    /// <summary>
    /// Two Purchaser instances are created; only pr is used, in PressRestore.
    /// </summary>
    private Purchaser pur = new Purchaser();


    private Purchaser pr = new Purchaser();
}
