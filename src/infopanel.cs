/*
 * Fills 26 labels with level multipliers from koef: even-indexed labels get levels 1–13,
 * odd-indexed labels levels 14–26.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class infopanel : MonoBehaviour {

	public Text[] txt = new Text[26];
	private int[] koef = new int[] {1,6,3,6,2,15,6,10,6,8,
										10,3,2,6,3,3,20,10,10,2,
										3,6,10,10,6,6,1,1,1,1};
	// Use this for initialization
	void Start () {
		int j = 0;
		for(int i = 0;i<26;i++)
		{
			if(i%2==0)
			{
				txt[i].text = Splash.textLevel+" "+(j+1).ToString() + ": x"+koef[j];
				j++;
			} 
		}

		for(int i = 0;i<26;i++)
		{
			if(i%2!=0)
			{
				// j continues from 13, so txt[1] shows level 14 with koef[13], "x6".
				txt[i].text = Splash.textLevel+" "+(j+1).ToString() + ": x"+koef[j];
				j++;
			} 
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
