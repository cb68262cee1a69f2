using UnityEngine;

/// <summary>
/// The garage: fills the car list from the data file and starts the game with the chosen car.
/// </summary>
public class Garage : MonoBehaviour
{
	public CarListView listView;
	public int nowCar;

	// Runs before the list view's Awake, which builds a button for each car.
	void Awake ()
	{
		foreach (string key in Main.Sington ().GetKeysBySchema ("Car"))
		{
			GameDataEditor.GDECarData car;
			Main.Sington ().GetGameDate ().TryGetCustom (key, out car);
			listView.cars.Add (car);
		}
	}

	public void FreashPage ()
	{
		listView.carButtonDrag.nowPage = nowCar;
	}

	public void OnPlay ()
	{
		if (listView.cars [nowCar].isunlcok)
		{
			Main.Sington ().GetUserData ().nowcar = listView.cars [nowCar].Key;
			Loading.LoadScene ("ingame", "Loading");
		} else
		{
			FindObjectOfType<UnlockAnimate> ().shake ();
		}
	}
}
