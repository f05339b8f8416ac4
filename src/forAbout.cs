/*
 * Downloads promotional images from a remote ads service into static arrays that other scripts
 * read. Start launches Login, which posts account fields and stores the returned token. Update
 * waits for a non-empty token and then starts three listing requests once. Each listing queries
 * the projects endpoint with a game name and platform, records each result's link and starts
 * per-file loaders for the file types it wants, which fill texture arrays by index. Setting
 * isbaner requests a full-screen image, and setting levelnum requests that level's creative image;
 * Update consumes each request and resets its flag.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;

public class forAbout : MonoBehaviour {
	/// <summary>
	/// link, icon_tex and baner_tex share one index: result i of the main listing.
	/// </summary>
	static public string[] link = new string[50];
	static public string[] linkline = new string[50];
	static public string linkfullscreen = string.Empty;
	static public Texture2D[] icon_tex = new Texture2D[50];
	static public Texture2D[] baner_tex = new Texture2D[50];
	static public Texture2D[] baner_texline = new Texture2D[50];
	static public Texture2D[] baner_creative = new Texture2D[30];
	static public Texture2D full_tex;
	static public string[] link_creative=new string[30];
	/// <summary>
	/// The file id for level n's creative sits at index n-1.
	/// </summary>
	public string[] id_creative=new string[30];
	/// <summary>
	/// A non-zero value is a one-shot request: levelnum 3 loads id_creative[2] into
	/// baner_creative[3], then Update resets it to 0.
	/// </summary>
	static public int levelnum=0;
	public Texture2D tex;
	/// <summary>
	/// count and countline are result counts. counticon, countbaner and countbanerline grow with
	/// each finished download, so they can lag behind or stay lower when downloads fail.
	/// </summary>
	static public int count=0;
	static public int countline=0;
	static public int countbaner=0;
	static public int countbanerline=0;
	static public int counticon=0;
	static public bool isbaner=false;
	bool isstart;
	string Access_token = string.Empty;

	// Use this for initialization
	void Start () {
		
		StartCoroutine (Login ());

	}
	
	// Update is called once per frame
	void Update () {
		// The token stays empty until Login succeeds, and every later request sends it, so nothing
		// else starts before then. If Login fails, nothing further starts.
		if(!isstart)
		{
			if(Access_token!=string.Empty)
			{
				isstart = true;
				StartCoroutine (GetData ("70sec", "android"));
				StartCoroutine (GetDataBanerLine ("70sec", "banners_android"));
				StartCoroutine (GetDataCreative ("70sec", "android_creative"));
			}
		}
		// The flag is cleared even when there is no token yet, so a request made before login is
		// dropped.
		if (isbaner) {
			isbaner = false;
			if (Access_token != string.Empty) {
				StartCoroutine (GetDataBaner ("70sec", "ads_android"));
			}
		}
		if (levelnum != 0) {
			if(id_creative[levelnum-1]!=string.Empty)
			{
			StartCoroutine (LoadBanerCreative (id_creative[levelnum-1],levelnum));
			}
			levelnum = 0;
		}
	}
	public IEnumerator Login()
		{
		string url = "https://ads.example/api/v1/auth/";
		WWWForm form = new WWWForm();
		form.AddField("username", "YOUR_USERNAME");
		form.AddField("email", "user@mail.example");
		form.AddField("password", "YOUR_PASSWORD");
		WWW idurlAll = new WWW(url, form.data);
		
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		
		// A failed or errored response leaves Access_token empty.
		if(idurlAll.isDone && String.IsNullOrEmpty(idurlAll.error))
		{
			JSONNode search = JSON.Parse(idurlAll.text);
			Access_token = (string)search["token"];
		}
	}
	public IEnumerator GetData(string game_name, string os)
		{
		
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		// Each request sends the header value "Token " followed by the stored token.
		headers.Add("Authorization","Token "+Access_token);
		WWW idurlAll = new WWW("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty,null, headers);
		Debug.Log ("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty);
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		
		if(idurlAll.isDone && String.IsNullOrEmpty(idurlAll.error))
		{
		
			JSONNode N = JSON.Parse(idurlAll.text);
			// Clamped to array capacity: with 60 results and 50-slot arrays, only the first 50 are
			// kept.
			count = Mathf.Min(N["results"].Count, Mathf.Min(link.Length, Mathf.Min(icon_tex.Length, baner_tex.Length)));
			for(int i=0;i<count;i++)
			{
				
				link[i] = (string)N["results"][i]["link"];
				for(int j=0;j<N["results"][i]["project_files"].Count;j++)
				{
					// ToString on a JSON string node includes its quotes, so the type name is
					// compared in quoted form.
					if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"icon\"")
					{
						// Each loader gets the result index, so the texture lands beside its link
						// even though downloads finish in any order.
						StartCoroutine (LoadIcon((string)N["results"][i]["project_files"][j]["id"],i));
					}
					if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"vertical_banner\"")
					{
						StartCoroutine (LoadBaner((string)N["results"][i]["project_files"][j]["id"],i));
					}

				}
			}
		}
	}
	public IEnumerator GetDataBanerLine(string game_name, string os)
	{
		Debug.Log ("GetDataBanerLine");
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		WWW idurlAll = new WWW("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty,null, headers);
		Debug.Log ("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty);
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		
		if(idurlAll.isDone && String.IsNullOrEmpty(idurlAll.error))
		{
			Debug.Log(idurlAll.text);
			JSONNode N = JSON.Parse(idurlAll.text);
			// Same endpoint, but with a different platform value, and only vertical_strip files
			// are kept.
			countline = Mathf.Min(N["results"].Count, Mathf.Min(linkline.Length, baner_texline.Length));
			for(int i=0;i<countline;i++)
			{
				
				linkline[i] = (string)N["results"][i]["link"];
				for(int j=0;j<N["results"][i]["project_files"].Count;j++)
				{
					if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"vertical_strip\"")
					{
						StartCoroutine (LoadBanerLine((string)N["results"][i]["project_files"][j]["id"],i));
					}
					
				}
			}
		}
	}
	public IEnumerator GetDataCreative(string game_name, string os)
	{
		Debug.Log ("GetDataCreative");
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		WWW idurlAll = new WWW("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty,null, headers);
		Debug.Log ("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty);
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		
		if(idurlAll.isDone && String.IsNullOrEmpty(idurlAll.error))
		{

			Debug.Log(idurlAll.text);
			JSONNode N = JSON.Parse(idurlAll.text);
			// Only the first result is used. Its file ids fill id_creative from index 0, and its
			// link is copied into link_creative from index 1, so slot k of link_creative and
			// baner_creative pairs with id_creative[k-1].
			int creativeCount = Mathf.Min(N["results"][0]["project_files"].Count, id_creative.Length);
			for(int j=0;j<creativeCount;j++)
			{
				id_creative[j] = (string)N["results"][0]["project_files"][j]["id"];
				link_creative[j + 1] = (string)N["results"][0]["link"];
			
				
			}
		}
	}
	/// <summary>
	/// Stores the image in baner_creative[num] without counting it; a slot stays null until its
	/// download succeeds.
	/// </summary>
	IEnumerator LoadBanerCreative(string id,int num)
	{
		Debug.Log ("LoadBanerCreative");
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		string url = "https://ads.example/api/v1/ads/project-file/"+id+"/";
		WWW www = new WWW(url,null, headers);
		yield return www;
		if(www.isDone&&String.IsNullOrEmpty(www.error))
		{
		baner_creative [num] = www.texture;			
		}
	}


	IEnumerator LoadIcon(string id,int num)
	{
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		string url = "https://ads.example/api/v1/ads/project-file/"+id+"/";
		WWW www = new WWW(url,null, headers);
		yield return www;
		if(www.isDone&&String.IsNullOrEmpty(www.error))
		{
			icon_tex [num] = www.texture;

			counticon++;
		}
	}
	IEnumerator LoadBaner(string id,int num)
	{
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		string url = "https://ads.example/api/v1/ads/project-file/"+id+"/";
		WWW www = new WWW(url,null, headers);
		yield return www;
		if(www.isDone&&String.IsNullOrEmpty(www.error))
		{
			baner_tex [num] = www.texture;
			countbaner++;
		}
	}
	IEnumerator LoadBanerLine(string id,int num)
	{
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		string url = "https://ads.example/api/v1/ads/project-file/"+id+"/";
		WWW www = new WWW(url,null, headers);
		yield return www;
		if(www.isDone&&String.IsNullOrEmpty(www.error))
		{
			baner_texline [num] = www.texture;
			// tex mirrors the most recently finished strip, in completion order rather than index
			// order.
			tex = baner_texline [num];
			countbanerline++;
		}
	}
	IEnumerator LoadFullScreen(string id)
	{
		Debug.Log ("LoadFullScreen");
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		string url = "https://ads.example/api/v1/ads/project-file/"+id+"/";
		WWW www = new WWW(url,null, headers);
		yield return www;
		if(www.isDone&&String.IsNullOrEmpty(www.error))
		{
			full_tex = www.texture;
		}
	}
	public IEnumerator GetDataBaner(string game_name, string os)
	{
		Debug.Log("GetDataBaner");
		var headers = new System.Collections.Generic.Dictionary<string, string>();
		headers.Add("Authorization","Token "+Access_token);
		WWW idurlAll = new WWW("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty,null, headers);
		Debug.Log ("https://ads.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os+string.Empty);
		if(!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		
		if(idurlAll.isDone && String.IsNullOrEmpty(idurlAll.error))
		{
			Debug.Log (idurlAll.text);
			JSONNode N = JSON.Parse(idurlAll.text);
			// Every result overwrites linkfullscreen, and each full_screen_vertical download
			// overwrites full_tex. The last ones to arrive win, so the link and the image can come
			// from different results.
			int count = N["results"].Count;
			for(int i=0;i<count;i++)
			{
				
				linkfullscreen = (string)N["results"][i]["link"];
				Debug.Log (N["results"][i]["project_files"].Count);
				for(int j=0;j<N["results"][i]["project_files"].Count;j++)
				{
					if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"full_screen_vertical\"")
					{
						StartCoroutine (LoadFullScreen((string)N["results"][i]["project_files"][j]["id"]));
					}
					
				}
			}
		}
	}
}
