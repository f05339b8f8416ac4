/*
 * Counting mini-game: a random target from 5 to 30 is shown, and each PressClick adds one to
 * count. Reaching the target starts a one-second wait, after which the target is added to the
 * shared MainScript.score and a new one is drawn. Start loads the best score saved under an
 * encrypted PlayerPrefs key into Result.savescore, then sets the round timer to 60 seconds, or 10
 * when continuing. Update calls GenerateNumber once, on the first frame in which
 * MainScript.isstart is true and the game is not paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Level16 : MonoBehaviour
{


    public AudioClip touch;

    public int number;
    public int count;
    public Text textBtn;

    /// <summary>
    /// Index into clr. It is advanced before use, so the first target is drawn in clr[1] and the
    /// colours cycle 1, 2, 3, 4, 0.
    /// </summary>
    int colornumber=0;
    public Color[] clr = new Color[5];

    public RectTransform circle;

    bool isstart = false;


    void Start()
    {

        //чтение сохраненного и зашифрованного результата игры

        string key_result_not16 = Shifr.Encrypt("level16", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not16))
        {
            string not16 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not16), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not16);
        }
        else
        {
            Result.savescore = 0;
        }

        //процесс игры перешел в состояние продолжить

        if (MainScript.iscontinue == false)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
        }
        else
        {
            MainScript.timergame = 10;
        }
        MainScript.timer = 0;





    }

    // Update is called once per frame
    void Update()
    {


        //если игра началась
        if (MainScript.isstart == true && MainScript.ispause == false && isstart == false)
        {

            GenerateNumber();

            isstart = true;
        }

        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }


    }


    //генерация цифры
    void GenerateNumber()
    {
        // Integer Range excludes the upper bound, so targets run from 5 to 30.
        number = UnityEngine.Random.Range(5, 31);

        count = 0;

        textBtn.text = number.ToString();


        colornumber++;

        if (colornumber == 5)
        {
            colornumber = 0;
        }

        circle.GetComponent<Image>().color = clr[colornumber];

    }



    IEnumerator Timer()
    {

        yield return new WaitForSeconds(1);

        // Checked again after the wait. A further press during that second pushes count past
        // number, PressClick then draws a new target with count 0, and this check fails, so
        // nothing is scored.
        if (count == number)
        {
            MainScript.score += number;
            GenerateNumber();
        }


    }


    void OnDisable()
    {

        StopCoroutine(Timer());
    }



    public void PressClick()
    {
        count++;

        circlelevel18.isclick = true;

        if (count == number)
        {

            StartCoroutine(Timer());
        }

        // Going past the target scores nothing and starts a fresh target.
        if(count > number)
        {
            GenerateNumber();
        }


    }


    //звук кнопки
    public void PressClickOn()
    {
        if(Menu.isvoice == true)
        {

            GetComponent<AudioSource>().PlayOneShot(touch);
        }
    }



}
