/*
 * Keeps one of three control choices, saved under CtrlType, and shows only the matching entry of
 * yess.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
	public GameObject[] yess;
	public int nowChoose = 0;
	// Use this for initialization
	void Start () {
		nowChoose = PlayerPrefs.GetInt ("CtrlType",0);
		Freash ();
	}

	void Freash(){
		for (int i = 0; i < yess.Length; i++) {
			yess[i].SetActive(false);
		}
		// The saved value indexes yess directly, so yess needs at least three entries.
		yess[nowChoose].SetActive(true);
	}

	public void Choose1(){
		nowChoose = 0;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void Choose2(){
		nowChoose = 1;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}

	public void Choose3(){
		nowChoose = 2;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
}
