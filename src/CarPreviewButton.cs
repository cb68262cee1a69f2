/*
 * Shows one car in the selection list. LoadData stores the car and shows the lock overlay when it
 * is not unlocked. OnClick makes this car the garage's current car, refreshes the garage page and
 * moves the selection highlight here.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPreviewButton : MonoBehaviour {

    public Image carView;
    public GameObject lockObj;
	public GameDataEditor.GDECarData data;
	public Button clickButton;
	public Garage garage;
	public int number;
	public Image choosedImage;

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, "SetUnChoosed");
		LoadIcon ();
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshButtonState");
	}

	public void LoadData(GameDataEditor.GDECarData _data){
		data = _data;
		SetLock (!data.isunlcok);
	}

	public void OnClick(){
		SetChoosed ();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Menu_Click01");

		if (data.isunlcok) {
			garage.nowCar = number;
			garage.FreashPage ();
		} else {
			garage.nowCar = number;
			garage.FreashPage ();
			FindObjectOfType<UnlockAnimate> ().shake ();
		}

		// SetUnChoosed reaches every subscribed button, this one included, so SetChoosed runs
		// again afterwards to leave only this button highlighted.
		NotificationCenter.DefaultCenter.PostNotification(this, "SetUnChoosed");
		SetChoosed ();
	}

	[ContextMenu("SetChoosed")]
	public void SetChoosed(){
		choosedImage.gameObject.SetActive (true);		
	}

	public void SetUnChoosed(){
		choosedImage.gameObject.SetActive (false);
	}

    private void SetLock(bool setLock){
        lockObj.SetActive (setLock);
    }

    public void LoadIcon()
    {

    }
}
