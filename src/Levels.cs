using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour
{
    public AudioClip pause;//Звук при нажатии на кнопку
    public AudioClip fon;//Фоновый звук
    private int gems;//хэшируемие монеты.
    public Image Voice;// Картинка кнопки Voice.
    public Image Music;// Картинка кнопки Music.
    public RectTransform PanelBuy;// панель Buy 
    public RectTransform ContentPanel;//панель за котороё будем перетаскивать плитки.

    public Image[] imgLevel=new Image[30];//массив картинок которые будем отключать и включать
    public Text[] textLevel = new Text[30];//массив текстов которые хранят значения (1..30).
    public Text[] textScore = new Text[30];//массив текстов которые хранят очков с левелов.
    public Text[] textPrice = new Text[30];//массив текстов хранящий цены на левелы.
    public Text txtBuyAll;//Текст кнопки Buy All.
    public Text txttimer1;//текст для таймера отсчета времени до конца промоакции.
    public Text txttimer2;//текст для таймера отсчета времени до конца промоакции.
    public int[] pricearray = new int[30];//массив хранищий цены на левелы.

    private bool isshopopen;//открыт ShopPanel или нет.
    public static bool[] isactive = new bool[30];//хранит информацию о том какие левелы куплены а какие нет (true- куплены false- еще нет).
    public static int level=0;//хранит левел который мы сейчас выбрали.
    public static string chooselevel = string.Empty;//хранит значение на какую кнопку мы нажали с плитками.
    public GameObject btnRate;//Кнопка rate.
    public GameObject btnFB;//Кнопка FB.
    public GameObject btnTwitter;//Кнопка Twitter.
    public GameObject btnYoutube;//Кнопка Youtube.
    public GameObject btnfriend;// Кнопка отправить request друзьям.
    public GameObject btnShare;//Кнопка Share.
    public Text txtcoins;// текст хранит кол-во монет.
    public Text txttut;
    public Text txttutprice;
    public Text txtyes;
    public Text txtno;
    private Purchaser pr = new Purchaser();
    private int val;
    public GameObject checkbuypanel;
    public Text txtprice; //текст хранит цену левела. 
    public static bool isbuypanel=false;
    public static bool isactivescene = false;
    public bool ispress = true;

    public GameObject[] Lock=new GameObject[5];

    void OnEnable()
    {
        // Other scripts can read this flag to tell whether the level screen is enabled.
        isactivescene = true;
    }

    void OnDisable()
    {
        isactivescene = false;
    }

    public void PressPresent() {
		
	}

    public void PressShareRate()
    {
        // The 50 coin reward is given only the first time. The same key also hides btnShare in
        // Update.
        var key= Shifr.Encrypt("oneshare", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        if (!PlayerPrefs.HasKey(key))
        {
            addcoins.coin = 50;
            PlayerPrefs.SetString(key, "1");
            PlayerPrefs.Save();
        }

        // берем картинку из StreamingAsset
        string sourcePath = System.IO.Path.Combine(Application.streamingAssetsPath, "share.jpg");

        // копируем в Persistent data path
        WWW reader = new WWW(sourcePath);

        // This loop blocks the main thread until the read finishes.
        while (!reader.isDone)
        {
        }
        // The image is written to the persistent path so it can be handed to the intent as a file
        // Uri.
        string targetPath =Application.persistentDataPath +"/share.jpg";

        // сохраняем там с новым именем
        System.IO.File.WriteAllBytes(targetPath, reader.bytes);

        // потом отправляем директорию кому надо
        // использовать такие констанкты как ACTION_SEND лучше через static чтобы избежать ошибок в javascript

        AndroidJavaClass ajc = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", ajc.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "image/*");
        intent.Call<AndroidJavaObject>("putExtra", ajc.GetStatic<string>("EXTRA_SUBJECT"), "70 seconds!");
        intent.Call<AndroidJavaObject>("putExtra", ajc.GetStatic<string>("EXTRA_TITLE"), "70 seconds");
        intent.Call<AndroidJavaObject>("putExtra", ajc.GetStatic<string>("EXTRA_TEXT"), "Play 70 seconds!\n http://game.example/share\n http://studio.example");

        // отдельно аттачим файл
        AndroidJavaClass up = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass jc = new AndroidJavaClass("java.io.File");

            AndroidJavaObject jo = new AndroidJavaObject("java.io.File", targetPath);

        AndroidJavaObject uri = up.CallStatic<AndroidJavaObject>("fromFile", jo);
        bool boolean = jo.Call<bool>("exists");

        Debug.Log("File exist : " + boolean);

        // The image is attached only when the file exists; otherwise the intent is sent with text
        // only.
        if (boolean)
        {

            intent.Call<AndroidJavaObject>("putExtra", ajc.GetStatic<string>("EXTRA_STREAM"), uri);

        }

        // These are Android-only calls through the Unity player activity.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }
    //при нажатии на кнопки rate подгружаем плей маркет и записываем значения .
    public void PressRate()
    {
        Application.OpenURL("http://game.example/share");
        // Saving this key hides btnRate in Update. The coin amount is set on every press.
        var key = Shifr.Encrypt("rate", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        PlayerPrefs.SetString(key, "1");
        PlayerPrefs.Save();
        addcoins.coin = 40;
    }

    // Use this for initialization
    void Start()
    {
        txtno.text = Splash.textNo;
        txtyes.text = Splash.textYes;
        txttut.text = Splash.unlock;
        int k = 0;
        // Prices fill indexes 7 to 25 as 50, 100 and so on. i=7 gives 50 and i=25 gives 950.
        for (int i = 7; i < 26; i++)
        {
            pricearray[i] = 50 + k * 50;
            textPrice[i].text = pricearray[i].ToString();
            k++;
        }
        Time.timeScale = 1; txttimer1.gameObject.SetActive(true); txttimer2.gameObject.SetActive(true);
        txtBuyAll.text = Splash.buyall;
        chooselevel = string.Empty;
        isbuypanel = false;
        SetSoundImage();
        ContentPanel.gameObject.SetActive(true);

        // The first seven levels are always open, whatever is saved.
        for (int i = 0; i < 7; i++)
            isactive[i]=true;


        // Only indexes 0 to 25 are filled, so those Text entries must be assigned in the
        // inspector.
        for (int i = 0; i < 26; i++)
        {
            textLevel[i].gameObject.SetActive(true); 
            textScore[i].gameObject.SetActive(true);
            textLevel[i].text = (i+1).ToString();
            // The key uses the 1-based level number, the same as the level scenes use when saving.
            var savescore = Shifr.Encrypt("level"+(i+1).ToString(), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
            if (PlayerPrefs.HasKey(savescore))
            {
                textScore[i].text = Splash.textBest + ": " + Shifr.Decrypt(PlayerPrefs.GetString(savescore), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
            }
            else
            {
                textScore[i].text = Splash.textBest + ": " + "0";
            }
        }
        
        for (int i = 7; i < 26; i++)
        {
            // The unlock key uses the 1-based number, matching what PressYes writes.
            var start = Shifr.Encrypt("level_active" + (i + 1).ToString(), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
            if (PlayerPrefs.HasKey(start))
            {
                imgLevel[i].gameObject.SetActive(false);
                isactive[i] = true;
            }
            else
            {
                imgLevel[i].gameObject.SetActive(true);
            }
        }
        
        var ads = Shifr.Encrypt("ads", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        // The ad is shown only while the "ads" key is absent.
        if (!PlayerPrefs.HasKey(ads))
        {
            // показываем рекламу
            AppLovin.ShowAd();
            AppLovin.SetAdPosition(-10000, -50000);
            AppLovin.SetAdWidth(Screen.width);
        }
    }

    //при нажатии на кнопки меняем состояние SoundImage;
    void SetSoundImage()
    {
        if (Menu.isvoice == true)
            Voice.GetComponent<Image>().color = new Color(255, 255, 255, 1);
        else
            Voice.GetComponent<Image>().color = new Color(255, 255, 255, 0.39f);


        if (Menu.ismusic == true)
            Music.GetComponent<Image>().color = new Color(255, 255, 255, 1);
        else
            Music.GetComponent<Image>().color = new Color(255, 255, 255, 0.39f);
    }

    //при нажатии на кнопку выходим из BuyPanel.
    public void PressBuyPanel()
    {
        isshopopen = false;
        isbuypanel = false;
        PanelBuy.gameObject.SetActive(false);
        ContentPanel.gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // обновляем текст с количеством монет
        txtcoins.text = Splash.coins.ToString();

        // если нажали на магазин
        if (isshopopen)
        {
            // The buttons are re-evaluated every frame while the shop is open, so a reward taken
            // elsewhere hides its button at once.
            if (!PlayerPrefs.HasKey("firsttwitter"))
            { btnTwitter.SetActive(true);}
            else
            {btnTwitter.SetActive(false);}

            if (!PlayerPrefs.HasKey("firstyoutube"))
            {btnYoutube.SetActive(true); }
            else
            {btnYoutube.SetActive(false);}


            if (!PlayerPrefs.HasKey("firstrequestfb"))
            { btnfriend.SetActive(true);}
            else
            {btnfriend.SetActive(false);}

            var k = Shifr.Encrypt("rate", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
            if (!PlayerPrefs.HasKey(k))
            {btnRate.SetActive(true); }
            else
            {btnRate.SetActive(false); }

            
           var k1 = Shifr.Encrypt("oneshare", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
           if (!PlayerPrefs.HasKey(k1))
           { btnShare.SetActive(true); }
           else
           { btnShare.SetActive(false); }
 


            if (Menu.MyUser == string.Empty)
            { btnFB.SetActive(true);}
            else {btnFB.SetActive(false);}
            }

        //если панель tutorial для time ticket включена об обновляем таймер
        if (txttimer1.gameObject.activeInHierarchy)
        {
            txttimer1.text = Timer.timershow; //Обновляем таймер для tutotial time ticket
        }

        //если панель tutorial для time ticket в начале уровня включена обновляем таймер.
        if (txttimer2.gameObject.activeInHierarchy)
        {
            txttimer2.text = Timer.timershow1; //Обновляем таймер для tutotial time ticket в начале уровня.
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }
    
    //при нажатии на кнопку загружаем панель Shop.
    public void PressShop()
    {
        isshopopen = true;
        PanelBuy.gameObject.SetActive(true);
    }

    //при начале таскания перетаскивания экрана с плитками в false.
    public void BeginDrag()
    {
        ispress = false;
    }

    //при конце перетаскивания экрана с плитками в true.
    public void EndDrag()
    {
        ispress = true;
    }

    //при нажатии на кнопку выходим назад в меню.
    public void PressBack()
    {
        if(Menu.isvoice)
    GetComponent<AudioSource>().PlayOneShot(pause);
        SceneManager.LoadScene("Menu");
    }

    //при нажатии на кнопку выключаем voice.
    public void PressVoice()
    {
        if(Menu.isvoice)
        GetComponent<AudioSource>().PlayOneShot(pause);
        Menu.isvoice = !Menu.isvoice;
        Menu.funmusic();
        SetSoundImage();
    }

    //при нажатии на кнопку выключаем music.
    public void PressMusic()
    {
        if(Menu.isvoice)
        GetComponent<AudioSource>().PlayOneShot(pause);
        Menu.ismusic = !Menu.ismusic;
        Menu.funmusic();
        SetSoundImage();
    }


    // при нажатии на кнопку перекидывает на сайт.
    public void PressSab()
    {
        if(Menu.isvoice)
        GetComponent<AudioSource>().PlayOneShot(pause);
        Aboutnew.scene = "m";
        SceneManager.LoadScene("About");
    }

    //при нажатии на кнопку перекидывает на лидерборду.
    public void PressLeaderboard()
    {
        if(Menu.isvoice)
        GetComponent<AudioSource>().PlayOneShot(pause);
        SceneManager.LoadScene("Leaderboardmenu");
    }




    #region при нажатии на номер левела
    //нажимаем на конкретную кнопку с плиткой откроется соответствующее окошка для покупки левела.
    public void PressLevel(string num)
    {
        //отнимаем единицу так как показываем уровни 1,2 но это уровни 0,1.
        var num1 = System.Convert.ToInt32(num);
     

        // val is the 0-based index, so "3" gives 2. Convert throws on text that is not a number.
        val = num1-1;

       
        // проигрываем музыку
        musicbtnmenu.isplay=true;

       



            // если уже купили левел
            if (isactive[val])
            {
             

                // The scene name uses the string exactly as passed, so button arguments must match
                // scene names.
                SceneManager.LoadScene("level" + num);// открываем левел 
                
               
            }
           
        
            else
            {
                // если хватает монет на покупку уровня
                if (Splash.coins >= pricearray[val])
                {
                    // The confirm panel opens only when coins cover the price. PressYes relies on
                    // val having been set here.
                    checkbuypanel.SetActive(true);
                    txttutprice.text = pricearray[val].ToString();
                }

                else
                {
                    isshopopen = true;
                    PanelBuy.gameObject.SetActive(true);
                }
                
            } 
    }
    #endregion

    //если согласились покупать используем монеты и на следующий раз данный левел будет открыт.
    public void PressYes()
    {

        // The coins are deducted and stored encrypted before the unlock is written, and one Save
        // call covers both writes.
        Splash.coins = Splash.coins - pricearray[val];
        var coin = Shifr.Encrypt("coins", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        var coin1 = Shifr.Encrypt(Splash.coins.ToString(), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        PlayerPrefs.SetString(coin, coin1);

        var start = Shifr.Encrypt("level_active" + (val + 1).ToString(), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        var start1 = Shifr.Encrypt("level_active1"+ (val + 1).ToString(), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        PlayerPrefs.SetString(start, start1);
        isactive[val] = true;
        marketserver.iid = val;
        marketserver.isaddpurchase = true;
        PlayerPrefs.Save();
        checkbuypanel.SetActive(false);

        // val+1 is the same number the player pressed.
        SceneManager.LoadScene("level" + (val+1).ToString());
    }

    // скрываем панель
    public void PressNo()
    {
        checkbuypanel.SetActive(false);
    }


    public void PressRestore()
    {
        PanelBuy.gameObject.SetActive(false);
        ContentPanel.gameObject.SetActive(true);
        pr.RestorePurchases();
        Debug.Log("PressRestore");
        marketserver.scene = "l";
        marketserver.isrestore = true;
    }
}
