using UnityEngine;

// A reward set by a button or a purchase is added to the coins and saved.
public class addcoins : MonoBehaviour {

	public static int coin = 0;

	void Update () {
		if (coin != 0)
		{
			Splash.coins += coin;
			string adv2 = Shifr.Encrypt("coins");
			string val2 = Shifr.Encrypt(Splash.coins.ToString());
			PlayerPrefs.SetString(adv2, val2);
			PlayerPrefs.Save();
			coin = 0;
		}
	}
}
