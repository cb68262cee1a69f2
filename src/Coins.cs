/*
 * Shows the user's money, refreshed every half second, and opens the Shop scene on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{


	public Text text;
	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("FreashCoins", 0.01f, 0.5f);	
	}

	void FreashCoins ()
	{
		text.text = "" + Main.Sington ().GetUserData ().money;
	}

	public void OnShop ()
	{
		ChangeScene.StartChange ("Shop", 2);	
	}
}
