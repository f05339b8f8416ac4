/*
 * Runs a sorting round in which twenty shapes fall in a column at x = 0 and the player flicks each
 * one left or right. A shape whose tag matches tagleft or tagright scores when it passes x = -10
 * or x = 10 on that side. Crossing on the wrong side rebuilds the whole column under a new rule.
 * GenerateRule picks two different tags and shows their sprites, Generate shuffles and stacks the
 * shapes, and Update moves them, recycles leavers to the top of the column and turns
 * press-and-release into flicks. Static gen and pos let other code request a rebuild or a maxpos
 * refresh on the next frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Level25 : MonoBehaviour
{
    public GameObject[] fig = new GameObject[20];
    /// <summary>
    /// gofig is a permutation of 0..19 that sets the stacking order. Start fills it with the
    /// identity, and each Generate shuffles it further.
    /// </summary>
    public int[] gofig = new int[20];
    public string tagleft = string.Empty;
    public string tagright = string.Empty;
    public Sprite[] spfig = new Sprite[4];
    public Image imgleft;
    public Image imgright;
    string[] tagname = new string[4] { "cube", "hex", "circle", "tringle" };
    public AudioClip touch;
    public static bool gen;
    public Color[] cl = new Color[6];
    public static bool pos = false;
    public static float maxpos;
    int countfig;
    bool istuch;
    RaycastHit2D hit;
    private bool isstart;
    // Use this for initialization
    void GenerateRule()
    {
        // The same random index selects both the tag and the sprite, so the image shown always
        // matches the rule tag. If the two sides draw the same tag, the method calls itself again
        // until they differ; each retry succeeds with chance 3/4.
        int rand = UnityEngine.Random.Range(0, 4);
        int rand1 = UnityEngine.Random.Range(0, 4);
        tagleft = tagname[rand];
        tagright = tagname[rand1];
        imgleft.sprite = spfig[rand];
        // Alpha 0.2 shows the rule sprite only faintly.
        imgleft.color = new Color(255f, 255f, 255f, 0.2f);
        imgright.sprite = spfig[rand1];
        imgright.color = new Color(255f, 255f, 255f, 0.2f);
        if (tagleft == tagright)
        {
            GenerateRule();
        }
    }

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
        for (int i = 0; i < 20; i++)
        {
            gofig[i] = i;
        }
    }

    public void Generate()
    {
        GenerateRule();
        // Each slot swaps with any of the 20 positions. Values are only exchanged, so gofig stays
        // a permutation.
        for (int i = 0; i < 20; i++)
        {
            int rand = UnityEngine.Random.Range(0, 20);
            int temp = gofig[i];
            gofig[i] = gofig[rand];
            gofig[rand] = temp;
        }
        // The shape at shuffled position i is placed at y = 9 + 2i. This stacks the column from y
        // = 9 to y = 47, two units apart, above the visible area.
        for (int i = 0; i < 20; i++)
        {
            fig[gofig[i]].SetActive(true);
            fig[gofig[i]].transform.position = new Vector3(0f, 9 + (i * 2), 5f);
        }
    }
    /// <summary>
    /// Starts from -100 so any real position replaces it, then returns the highest y among all
    /// twenty shapes. Recycled shapes are placed 2 above this value to keep the column spacing.
    /// </summary>
    public float MaxPosy()
    {
        float maxpos = -100;
        for (int i = 0; i < 20; i++)
        {
            if (fig[i].transform.position.y > maxpos)
            {
                maxpos = fig[i].transform.position.y;
            }
        }
        return maxpos;
    }
    void Update()
    {
        // pos and gen are one-shot requests: each is cleared before it is acted on, so each set
        // triggers exactly one refresh or rebuild.
        if (pos)
        {
            pos = false;
            maxpos = MaxPosy();
        }
        if (gen)
        {
            gen = false;
            Generate();
        }
        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                Generate();
                isstart = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
        // The column falls and takes flicks only while the round runs.
        if (!MainScript.isstart || MainScript.ispause)
        {
            return;
        }
        // Shapes fall 7 units per second through Translate, independent of the physics forces used
        // for flicks.
        for (int i = 0; i < 20; i++)
        {
            fig[i].transform.Translate(Vector3.down * Time.deltaTime * 7f);
            // A shape that falls past y = -10 without being sorted goes back to the top and scores
            // nothing. The body is made kinematic while its position is set, then dynamic again.
            if (fig[i].transform.position.y < -10f)
            {
                fig[i].GetComponent<Rigidbody2D>().isKinematic = true;
                fig[i].transform.position = new Vector3(0f, MaxPosy() + 2f, 5f);
                fig[i].GetComponent<Rigidbody2D>().isKinematic = false;
                SetFig(fig[i]);
            }
            if (fig[i].transform.position.x < -10f)
            {
                if (fig[i].tag == tagleft)
                {
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = true;
                    fig[i].transform.position = new Vector3(0f, MaxPosy() + 2f, 5f);
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = false;
                    SetFig(fig[i]);
                    MainScript.score++;
                }
                else
                {
                    // On a wrong side, no score is taken away. Generate repositions all twenty
                    // shapes and draws a new rule.
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = true;
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = false;
                    Generate();
                }
            }
            if (fig[i].transform.position.x > 10f)
            {
                if (fig[i].tag == tagright)
                {
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = true;
                    fig[i].transform.position = new Vector3(0f, MaxPosy() + 2f, 5f);
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = false;
                    SetFig(fig[i]);
                    MainScript.score++;
                }
                else
                {
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = true;
                    fig[i].GetComponent<Rigidbody2D>().isKinematic = false;
                    Generate();
                }
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(touch);
            }
            // A raycast with a zero direction returns the collider under the pointer. Only the
            // four shape tags are accepted, and the object's name is parsed as its index into fig,
            // so each shape must be named 0 to 19.
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit)
            {
                if (hit.transform.tag == "circle" || hit.transform.tag == "cube" || hit.transform.tag == "tringle" || hit.transform.tag == "hex")
                {
                    istuch = true;
                    countfig = Convert.ToInt32(hit.transform.name);
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && istuch)
        {
            istuch = false;

            // The impulse is the release point's world x times 50, with no vertical part.
            // Releasing left of centre flicks left and right of centre flicks right; for example,
            // x = -2 gives -100. The drag distance plays no part.
            fig[countfig].GetComponent<Rigidbody2D>().AddForce(new Vector2( Camera.main.ScreenToWorldPoint(Input.mousePosition).x * 50f, 0f), ForceMode2D.Impulse);
            countfig = -1;
        }
    }
    void SetFig(GameObject go)
    {
        
        int rand = UnityEngine.Random.Range(0, 4);
        int rand1 = UnityEngine.Random.Range(0, 4);
        // Only rand1, from 0 to 3, picks the colour, so recycled shapes use the first four entries
        // of cl.
        go.GetComponent<SpriteRenderer>().color = cl[rand1];
    }
}
