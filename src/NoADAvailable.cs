using UnityEngine;


public class NoADAvailable : MonoBehaviour
   {

   public GameObject NOAD_DIALOG;

       // Start is called before the first frame update
       void Start()
       {

       }

       /// <summary>
       /// Button handler that adds a no-ad entry to the info windows.
       /// </summary>
       public void OnClick()
   {
     InfoWindowsCtrl.AddNoAd();
      }
   }
