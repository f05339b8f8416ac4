/*
 * Runs a round that spawns clones of go one at a time. Each clone gets one of eight colours and
 * the tag at the same index in tagname, so colour and tag always correspond. On the first running
 * frame the five static maxpos slots are set to -100 and the first clone is spawned. After that, a
 * new clone appears whenever other code sets the static isstartmove.
 */
using System;
using UnityEngine;

public class Level28 : MonoBehaviour
{
    public GameObject go;
    public static bool isstartmove = false;
    public static float[] maxpos = new float[5];
    string[] tagname = new string[8] { "281", "282", "283", "284", "285", "286", "287", "288" };
    private bool isstart, ispause;
    public Color[] cl = new Color[8];
    // Use this for initialization
    void Start()
    {
        string key = Shifr.Encrypt("level13", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(key))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(key), "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = Convert.ToInt32(result);

        }
        else
        {
            Result.savescore = 0;
        }
        if (!MainScript.iscontinue)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
        }
        else
        {
            MainScript.timergame = 10;
        }
		MainScript.timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                // maxpos is static and so keeps its values across scene loads. It must be reset
                // here before the first clone is placed.
                for (int i = 0; i < 5; i++)
                {
                    maxpos[i] = -100f;
                }
                Generate();
                isstart = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
        // isstartmove is a one-shot request: it is cleared before Generate runs, so each set
        // yields exactly one clone.
        if (isstartmove)
        {
            isstartmove = false;
            Generate();
        }
    }
    void Generate()
    {
        var clone =  Instantiate(go);
        clone.gameObject.SetActive(true);
        int rand = UnityEngine.Random.Range(0, 8);
        clone.GetComponent<SpriteRenderer>().color = cl[rand];
        // Assigning a tag requires that name to exist in the project's tag list; otherwise Unity
        // throws.
        clone.tag = tagname[rand];
    }
}
