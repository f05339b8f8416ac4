/*
 * Moves a plank with vertical swipes. A press records the start height and starts a clock, and the
 * release turns the swipe's height change and duration into a vertical force on the plank. Start
 * places the plank, loads the stored best score and sets MainScript's timer fields. Update does
 * the rest while MainScript.isstart is true and no pause is set, and it answers the static
 * isfinish flag by putting the plank back at a fixed height.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level11 : MonoBehaviour {

    public GameObject Planka;
    /// <summary>
    /// isfinish is public and static, so other scripts can set it. Update clears it after moving
    /// the plank back.
    /// </summary>
    public static bool isfinish = false;
    bool isstart;

    public AudioClip touch;

    float time;
    bool istime;

    public float y1, y2;
    float ay;

    int vectorx, vectory;

    void Start()
    {
        Planka.transform.position = new Vector3(0, -6.684136f, 5);

        string hash = Shifr.Encrypt("level11", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(hash))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(hash), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(result);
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
        MainScript.timer = 0;
    }
    void Update () {

        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                Planka.SetActive(true);
                isstart = true;
            }

            if (istime)
            {
                // The clock runs only between press and release, and each release resets it to 0.
                time += 1 * Time.deltaTime;
            }
            if (Input.GetMouseButtonDown(0))
            {
                if (Menu.isvoice)
                    GetComponent<AudioSource>().PlayOneShot(touch);

                istime = true;
                y1 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            }

            if (Input.GetMouseButtonUp(0))
            {
                y2 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;

                // For example, a swipe rising 1 unit in 0.5 seconds gives ay = 2 × 1 / 0.5 = 4, so
                // the plank receives an upward force of 2 × 4 = 8.
                ay = Mathf.Abs(2 * (y2 - y1) / time);

                // An upward swipe pushes the plank up, a downward one pushes it down.
                if (y1 < y2)
                    vectory = 1;
                else
                    vectory = -1;

                // y1 and y2 are reset to 0 after each release, so a value of 0 is read as no
                // recorded press. A swipe with no height change adds no force.
                if (y1 != y2 && y1 != 0 && y2 != 0)
                {
                    Planka.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, vectory * 2 * ay), ForceMode2D.Force);
                }
                y1 = 0; y2 = 0;
                time = 0;
                istime = false;
            }

            if (isfinish)
            {
                // Only the height is reset; x and z are kept.
                Planka.transform.position = new Vector3(Planka.transform.position.x, -6.4f, Planka.transform.position.z);
                isfinish = false;
                Planka.GetComponent<Rigidbody2D>().isKinematic = true;
                Planka.GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }
}
