/*
 * Fills in one map entry through Show: the name text and the preview sprite, and for a locked map
 * the lock image plus a half-brightness grey tint, reset to white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapViewInfo : MonoBehaviour {
    public Text name;
    public Image view;
    public Image lockImage;

    public void Show(Sprite image,string map,bool lockmap){
        Debug.Log("ggg");

        name.text = map;
        view.sprite = image;

        if (lockmap)
        {
            lockImage.enabled = true;
            view.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else
        {
            lockImage.enabled = false;
            view.color = Color.white;
        } 
    }
    void Start () {
    }
	
	
}
