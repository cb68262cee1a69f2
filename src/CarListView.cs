/*
 * Builds one CarPreviewButton per entry in cars and sizes the page dragger to the same count. When
 * a page settles, that car becomes the garage's current car. Awake finds the Garage before
 * creating the buttons because each button is handed that reference. FreshButtonState reloads
 * every button's lock state from its car data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarListView : eeGames.Widget.Widget {
	public LevelListMaker carButtonsMaker;
	public CarButtonDrag carButtonDrag;
	public List<GameObject> ButtonList;
	public List<GameDataEditor.GDECarData> cars=new List<GameDataEditor.GDECarData>();

	Garage garage;

    protected override void Awake()
    {
        garage = FindObjectOfType<Garage>();
        CreatCarView();
        carButtonDrag.maxPage = cars.Count;
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshButtonState");

    }

    private void OnDestroy()
    {
        DestroyWidget();
    }
    
    public void CreatCarView(){
		ButtonList = carButtonsMaker.MakeList (cars.Count);
		for (int i = 0; i < ButtonList.Count; i++) {
            ButtonList[i].GetComponent<CarPreviewButton>().number = i;
            ButtonList[i].GetComponent<CarPreviewButton>().garage = garage;
            ButtonList[i].GetComponent<CarPreviewButton>().LoadData(cars[i]);
		}
	}

	public void FreshButtonState(){
		for (int i = 0; i < ButtonList.Count; i++) {
			ButtonList [i].GetComponent<CarPreviewButton> ().LoadData (cars [i]);
		}
	}

	/// <summary>
	/// Takes a page index, as sent by CarButtonDrag's default DragEnd message; a locked car is
	/// still selected, and the unlock prompt is shaken as well.
	/// </summary>
	public void DragEnd(int number){
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Menu_Click01");
		if (cars [number].isunlcok) {
			garage.nowCar = number;
		} else {
			garage.nowCar = number;
			FindObjectOfType<UnlockAnimate> ().shake ();
		}
	}

}
