/*
 * Talks to a game backend over HTTP using Unity WWW requests inside coroutines. Start reads the
 * Android advertising id, registers it through Login to get a token, and reloads product code
 * names cached encrypted in PlayerPrefs into produccode slots 6–26. After login, a first run also
 * posts a coin grant and fetches the item list, each recorded afterwards by its own PlayerPrefs
 * flag. Other scripts ask for a purchase or restore by setting the static isaddpurchase or
 * isrestore flags, which Update turns into one coroutine each; a restore marks bought levels
 * active, stores them, and loads the scene selected by the scene code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;

public class marketserver : MonoBehaviour {

	private string uiid = string.Empty;
	private string Access_token = string.Empty;
	/// <summary>
	/// Static so the token set by Login is still there for AddPurchase and GetPurchase, which other
	/// scripts start later through the flags.
	/// </summary>
	private static string Access_token1 = string.Empty;
	/// <summary>
	/// Thirty slots; the code reads and writes produccode from index 6 upward.
	/// </summary>
	public static string[] idpurchase = new string[30];
	public static string[] produccode = new string[30];
	public static bool isaddpurchase = false;
	public static bool isrestore = false;
	public static int iid = 0;

	public static string scene = string.Empty;

	// Use this for initialization
	void Start () {
		string result1_str = string.Empty;

		// Reads the advertising id from Google Play services through Android Java interop.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
		AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
		result1_str = adInfo.Call<string>("getId").ToString();
		uiid = result1_str;

		StartCoroutine(Login());

		// Slots 6–26 match the keys GetListPrice writes, starting at l = 6.
		for(int i = 6;i<27;i++)
		{
		string shifrtext1 = Shifr.Encrypt("level_idname"+i.ToString(),"PASSPHRASE_PLACEHOLDER","SALT_PLACEHOLDER","SHA1",2,"16CHARSLONG12345",256);
		if (PlayerPrefs.HasKey (shifrtext1)) {
				marketserver.produccode [i] = Shifr.Decrypt (PlayerPrefs.GetString (shifrtext1), "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
			}
		}
	}


	void Update()
	{	
		// Each flag is cleared before its coroutine starts, so one request is sent per setting of
		// the flag.
		if(isaddpurchase)
		{
			isaddpurchase = false;
			StartCoroutine(AddPurchase(iid+1));
		}

		if(isrestore)
		{
			isrestore = false;
			StartCoroutine(GetPurchase());
		}
	}

	public IEnumerator Login() {

		Debug.Log ("Login_market");
		// Dictionary to hold our POST header data since WWW doesn't include a default POST header object
		Dictionary<string, string> headers = new Dictionary<string, string>();

		// Tell the server we'll be sending JSON via the POST call
		headers.Add("Content-Type", "application/json; charset=utf-8");

		Debug.Log(uiid);
		// Builds the body by concatenation: {"uuid":"<advertising id>"}.
		string data = "{\"uuid\":\""+uiid+"\"}";
		Debug.Log(data);
		byte[] databytes = Encoding.UTF8.GetBytes(data);

		string url = "https://api3.game-backend.example/api/v1/register/uuid/";

		// Attach data to our url, and pass that, our form headers, and our post data along to our URL
		WWW idurlAll = new WWW(url, databytes, headers);

		// Wait 'til the coroutine processes
		if(!idurlAll.isDone)
		{
			// Yielding a WWW resumes the coroutine once the download completes.
			yield return idurlAll;
		}

		if(idurlAll.isDone || string.IsNullOrEmpty(idurlAll.error))
		{
			JSONNode search = JSON.Parse(idurlAll.text);
			Access_token = search ["token"].ToString ();

			Access_token1 = Access_token;
			// The "market" and "Price" flags are written only after their responses are handled,
			// so these calls repeat on later logins until then.
			if(!PlayerPrefs.HasKey("market"))
			{
				
				StartCoroutine(AddCoins());
			}

			if(!PlayerPrefs.HasKey("Price"))
			{
				StartCoroutine(GetListPrice());
			}
		}
	}

	public IEnumerator AddCoins()
	{
		Debug.Log ("AddCoins");
		// Dictionary to hold our POST header data since WWW doesn't include a default POST header object
		Dictionary<string, string> headers = new Dictionary<string, string>();
		// Tell the server we'll be sending JSON via the POST call
		headers.Add("Authorization","Token "+Access_token);
		headers.Add("Content-Type", "application/json; charset=utf-8");

		string url = "https://api3.game-backend.example/api/v1/coins/add/";
		// The coin amount is sent as a JSON string value, "1000000".
		string data = "{\"coins\":\""+1000000+"\"}";

		byte[] databytes = Encoding.UTF8.GetBytes(data);

		// Attach data to our url, and pass that, our form headers, and our post data along to our URL
		WWW idurlAll = new WWW(url, databytes, headers);

		// Wait 'til the coroutine processes
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}

		if(idurlAll.isDone || string.IsNullOrEmpty(idurlAll.error))
		{
			Debug.Log(idurlAll.text) ;

			PlayerPrefs.SetInt("market",1);
		}
	}

	public IEnumerator GetListPrice()
	{
		Debug.Log ("GetListPrice");

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token.ToString());
		headers.Add("Content-Type", "application/json; charset=utf-8");
		string url = "https://api3.game-backend.example/api/v1/item/list?game_name=70sec";

		WWW idurlAll = new WWW(url,null, headers);

		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}

		if(idurlAll.isDone || string.IsNullOrEmpty(idurlAll.error))
		{
			Debug.Log(idurlAll.text) ;
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse (idurlAll.text);

			// N[0] is the first top-level child, read as the item array; with 3 items, slots 6, 7
			// and 8 are filled.
			int countnode = N[0].Count;
			Debug.Log(countnode);
			int l = 6;
			for(int i = 0;i<countnode;i++)
			{
				// Item i goes to slot 6 + i and is cached under the encrypted key "level_idname" +
				// slot, the same key Start reads back.
				produccode[l] =  (string)N[0][i]["code_name"];
				string shifrtext1 = Shifr.Encrypt("level_idname"+l,"PASSPHRASE_PLACEHOLDER","SALT_PLACEHOLDER","SHA1",2,"16CHARSLONG12345",256);
					string shifrtextval1 = Shifr.Encrypt(produccode[l],"PASSPHRASE_PLACEHOLDER","SALT_PLACEHOLDER","SHA1",2,"16CHARSLONG12345",256);
					PlayerPrefs.SetString(shifrtext1, shifrtextval1);
				l++;
			}
			
				PlayerPrefs.SetInt("Price",1);
					PlayerPrefs.Save();
			
		}

	}

	public IEnumerator AddPurchase(int itemid)
	{
		Debug.Log ("AddPurchase");

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token1);
		headers.Add("Content-Type", "application/json; charset=utf-8");

		string url = "https://api3.game-backend.example/api/v1/item/buy/";
		string data = "{\"items\": [";

		// For each active level index i from 7 to 25 the code in produccode[i+1] is sent;
		// isactive[7] true adds produccode[8].
		for(int i = 7;i<26;i++)
		{
			if(Levels.isactive[i])
			{
			data+="{\"code_name\":\""+produccode[i+1]+"\"},";
			}
		}
		
		// Removes the trailing comma; with no active levels the body becomes {"items": [ ]}.
		if(data.EndsWith(","))
		{
			data = data.Substring(0,data.Length-1);
		}
		data+=" ]}";
		Debug.Log(data);
		byte[] databytes = Encoding.UTF8.GetBytes(data);

		// Attach data to our url, and pass that, our form headers, and our post data along to our URL
		WWW idurlAll = new WWW(url, databytes, headers);

		// Wait 'til the coroutine processes
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}

		if(idurlAll.isDone || string.IsNullOrEmpty(idurlAll.error))
		{
			Debug.Log(idurlAll.text) ;

			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse (idurlAll.text);

		}
	}

	public IEnumerator GetPurchase()
	{
		Debug.Log ("GetPurchase");

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token1);
		headers.Add("Content-Type", "application/json; charset=utf-8");
		string url = "https://api3.game-backend.example/api/v1/purchase/list?game_name=70sec";

		WWW idurlAll = new WWW(url,null, headers);

		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}

		if(idurlAll.isDone || string.IsNullOrEmpty(idurlAll.error))
		{
			Debug.Log(idurlAll.text) ;
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse (idurlAll.text);

			// Each top-level element is read as one purchase with a code_name.
			int countMarket = N.Count;
			for(int k = 0;k<countMarket;k++)
			{
				string idname = (string)N[k]["code_name"];
				Debug.Log(idname);
				// Stripping "level" leaves the number: "level12" becomes 12 and sets
				// Levels.isactive[11]; a non-numeric remainder makes Convert.ToInt32 throw.
				idname = idname.Replace("level","");
				int id_level = Convert.ToInt32(idname);
				Levels.isactive[id_level-1] = true;
				// Stores an encrypted key and value pair recording that this level is active.
				string shifrtext2 = Shifr.Encrypt("level_active"+id_level.ToString(),"PASSPHRASE","SALT","SHA1",2,"16CHARSLONG12345",256);
				string shifrtext3 = Shifr.Encrypt("level_active1"+id_level.ToString(),"PASSPHRASE","SALT","SHA1",2,"16CHARSLONG12345",256);
				PlayerPrefs.SetString(shifrtext2, shifrtext3);

			}
			// "l", "m" and "r" select Levels, Menu or Result; any other value stays in the current
			// scene.
			if(scene == "l")
			{
				SceneManager.LoadScene("Levels");
			}

			if(scene == "m")
			{
				SceneManager.LoadScene("Menu");
			}
			if(scene == "r")
			{
				SceneManager.LoadScene("Result");
			}

		}
	}


}
