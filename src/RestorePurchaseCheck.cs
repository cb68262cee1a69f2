/*
 * Re-applies store purchases at Start by unlocking each data entry whose purchase key the SDK
 * reports as restorable. Cars are checked by buycarkeykey, and scenes by paykey when useSceneData
 * is set. Cars whose buycarneedrealmoney is gift are also unlocked once any car has been restored.
 */
using UnityEngine;
using System.Collections.Generic;

public class RestorePurchaseCheck : MonoBehaviour {
    public bool useSceneData;
    public bool useModeData;

    public bool useCarData = true;
    bool giveGiftCar;
    public string modeBuyKey = "casual_0.99";

    List<GameDataEditor.GDECarData> carDatas = new List<GameDataEditor.GDECarData>();//购买了汽车的车辆解锁
    List<GameDataEditor.GDESceneDataData> sceneDatas = new List<GameDataEditor.GDESceneDataData>();//购买了场景的场景解锁

    void Start () {
        RestorePurchase();
    }

    [ContextMenu("RestorePurchase")]
    public void RestorePurchase(){

        if (useCarData)
        {
            // Entries go into fields that are never cleared, so a second run from the context menu
            // checks each loaded entry again.
            List<string> keys = Main.Sington().GetKeysBySchema("Car");
            foreach (string key in keys)
            {
                GameDataEditor.GDECarData data;
                Main.Sington().GetGameDate().TryGetCustom(key, out data);
                carDatas.Add(data);
            }

            for (int i = 0; i < carDatas.Count; i++)
            {
                if (SDKManager.Instance().CheckRestoreItem(carDatas[i].buycarkeykey))
                {
                    carDatas[i].isunlcok = true;
                    giveGiftCar = true;
                }

                // giveGiftCar is set as the loop goes, so only gift cars at or after the first
                // restored car in list order unlock in this pass.
                if(giveGiftCar && carDatas[i].buycarneedrealmoney == "gift")
                {
                    carDatas[i].isunlcok = true;
                }
            }
        }

        if (useSceneData)
        {
            List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
            foreach (string key in keys)
            {
                GameDataEditor.GDESceneDataData data;
                Main.Sington().GetGameDate().TryGetCustom(key, out data);
                sceneDatas.Add(data);
            }

            for (int i = 0; i < sceneDatas.Count; i++)
            {
                if (SDKManager.Instance().CheckRestoreItem(sceneDatas[i].paykey))
                {
                    sceneDatas[i].isunlcok = true;
                }
            }
        }
    }
}
