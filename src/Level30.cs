/*
 * Runs a timing round: go is switched on when the round first runs, and each mouse release during
 * the round scores by where go's y lies. Seven bands, each one unit wide and not overlapping,
 * carry the points. The bands (2.9, 3.9) and (-5.8, -4.8) give 1, (1.47, 2.47) and (-4.37, -3.37)
 * give 2, (0, 1) and (-2.9, -1.9) give 3, and (-1.47, -0.47) gives 10. All bounds are strict, so a
 * release exactly on an edge or in a gap scores nothing. For example, y = -1.0 earns 10, while y =
 * 2.6 lies between bands and earns 0.
 */
using System;
using UnityEngine;

public class Level30 : MonoBehaviour
{
    public GameObject go;
    private bool isstart, ispause;
   
    void Start()
    {
        string key = Shifr.Encrypt("level25", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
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
                // go is activated only once, on the first frame of a running round.
                isstart = true;
                go.SetActive(true);
            }
        }
        // Releases score only while the round runs.
        if (Input.GetMouseButtonUp(0) && MainScript.isstart && !MainScript.ispause)
        {
            if (go.transform.position.y > 2.9f)
            {
                if (go.transform.position.y < 3.9f)
                {
                    // Each log line names the band that matched, numbered 1 to 7 in the order they
                    // are tested.
                    Debug.Log("1");
                    MainScript.score += 1;
                }
            }
            if (go.transform.position.y > -5.8f)
            {
                if (go.transform.position.y < -4.8f)
                {
                    Debug.Log("2");
                    MainScript.score += 1;
                }
            }
            if (go.transform.position.y > 1.47f)
            {
                if (go.transform.position.y < 2.47f)
                {
                    Debug.Log("3");
                    MainScript.score += 2;
                }
            }
            if (go.transform.position.y < -3.37f)
            {
                if (go.transform.position.y > -4.37f)
                {
                    Debug.Log("4");
                    MainScript.score += 2;
                }
            }
            if (go.transform.position.y > 0f)
            {
                if (go.transform.position.y < 1f)
                {
                    Debug.Log("5");
                    MainScript.score += 3;
                }
            }
            if (go.transform.position.y < -1.9f)
            {
                if (go.transform.position.y > -2.9f)
                {
                    Debug.Log("6");
                    MainScript.score += 3;
                }
            }
            if (go.transform.position.y < -0.47f)
            {
                if (go.transform.position.y > -1.47f)
                {
                    Debug.Log("7");
                    // The 10-point band lies between the two 3-point bands and is the highest
                    // reward of the seven.
                    MainScript.score += 10;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
    }
}
