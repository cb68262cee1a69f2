/*
 * Manages the bodies available at one point: loader holds the bodies still on offer, and
 * hasUseLoader holds the ones already taken. A chosen body is moved from loader to hasUseLoader,
 * and once loader is empty the whole used set is moved back into it. RandomReward rolls reward
 * numbers and shows them as text, and SetClearReward hides them again. Each reset method puts the
 * point's camera back to the pose captured in Awake.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using eeGames.Widget;
using UnityEngine;
using Random = UnityEngine.Random;


public class FactoryPoint : MonoBehaviour
{
    public List<BodyManager> loader;
    public List<BodyManager> hasUseLoader;
    [SerializeField] private MiniMapPoint miniPoint;
    /// <summary>
    /// Fetched from initialPoint on first access, so it still works when the serialized field was
    /// left empty.
    /// </summary>
    public MiniMapPoint MiniPoint
    {
        get
        {
            if (miniPoint == null)
            {
                miniPoint = initialPoint.GetComponent<MiniMapPoint>();
            }
            return miniPoint;
        }
    }
    /// <summary>
    /// Cached camera transform and its starting pose; SetStart, SetAllStart and SetReChooseState
    /// write this pose back to the camera.
    /// </summary>
    [HideInInspector] public Transform cameraIniTrans;
    [HideInInspector] public Vector3 cameraIniTransPosition;
    [HideInInspector] public Quaternion cameraIniTransRotation;


    public GameObject initialPoint;

    public GameObject camera;

    public SpriteRenderer spriteArrow;

    public BodyManager chooseBody;

    public bool hasChange;
    
    public int reward;


    /// <summary>
    /// These vectors are used as reward ranges in RandomReward, which mixes their components (for
    /// example minVector.x with middleVector.y).
    /// </summary>
    Vector2 minVector = new Vector2(5, 11);
    Vector2 middleVector = new Vector2(50, 200);
    Vector2 maxVector = new Vector2(500, 700);

    private void Awake()
    {
        camera.SetActive(false);
        // The minimap marker stays hidden until SetStart or SetAllStart enables it.
        MiniPoint.enabled = false;

        cameraIniTrans = camera.GetComponent<Transform>();

        // The pose is captured here, before anything can move the camera, so later resets have a
        // fixed target.
        cameraIniTransPosition = cameraIniTrans.position;
        cameraIniTransRotation = cameraIniTrans.rotation;
    }

    private void Start()
    {
        spriteArrow.enabled = false;
        for (int i = 0; i < loader.Count; i++)
        {
            // Gives each body a back-reference to this point.
            loader[i].GetComponent<BodyManager>().parentFactPoint = this;
        }
    }


    public void SetStart(bool clearReward, bool restBody = true, bool containThisPoint = false)
    {
        MiniPoint.enabled = true;


        // Retires the chosen body: it is parked at its start position, hidden, and added to
        // hasUseLoader. Unlike SetAllStart, this path does not reactivate the bodies when it
        // refills loader.
        if (containThisPoint)
        {
            if (chooseBody != null)
            {
                chooseBody.trailer.SetBodyStartPosition();
                chooseBody.gameObject.SetActive(false);
               hasUseLoader.Add(chooseBody);

               if (loader.Count==0)
               {
                   for (int i = 0; i < hasUseLoader.Count; i++)
                   {
                       loader.Add(hasUseLoader[i]);
                   }

                   hasUseLoader.Clear();
               }
            }

            hasChange = false;
        }

        if (chooseBody != null)
        {
            chooseBody = null;
        }

        if (clearReward)
            SetClearReward();

        if (restBody)
        {
            // Only bodies still in loader are reset.
            for (int i = 0; i < loader.Count; i++)
            {
                loader[i].ResetState();
            }
        }

        camera.transform.position = cameraIniTransPosition;
        camera.transform.rotation = cameraIniTransRotation;
    }
    
    public void SetAllStart()
    {
        miniPoint.enabled = true;


        // Same retirement as in SetStart, but this path also hides the trailer and removes the
        // body from loader itself.
        if (chooseBody != null)
        {
            chooseBody.trailer.SetBodyStartPosition();
            chooseBody.trailer.gameObject.SetActive(false);

            chooseBody.gameObject.SetActive(false);
            hasUseLoader.Add(chooseBody);
            loader.Remove(chooseBody);
            chooseBody = null;

            
            //这句话是为了确保 在所有的气球组被消失完了之后，在让所有的气球组完好无损。
            if (loader.Count==0)
            {
                for (int i = 0; i < hasUseLoader.Count; i++)
                {
                    loader.Add(hasUseLoader[i]);
                    // The refilled bodies and their trailers are switched back on, so the next
                    // round shows the full set again.
                    loader[i].trailer.gameObject.SetActive(true);
                    loader[i].gameObject.SetActive(true);
                    
                }

                hasUseLoader.Clear();
            }
            
            hasChange = false;
        }
        
       SetClearReward();
    

        for (int i = 0; i < loader.Count; i++)
        {
            loader[i].ResetState();
        }

        camera.transform.position = cameraIniTransPosition;
        camera.transform.rotation = cameraIniTransRotation;
    }
    
    public void SetReChooseState()
    {
        // Puts the chosen body back into the pool so that it can be picked again.
        loader.Add(chooseBody);
        chooseBody = null;


        for (int i = 0; i < loader.Count; i++)
        {
            loader[i].ResetState();
        }

        camera.transform.position = cameraIniTransPosition;
        camera.transform.rotation = cameraIniTransRotation;
    }


    public void RandomReward()
    {
        for (int i = 0; i < loader.Count; i++)
        {
          loader[i].spriteRender.SetActive(false);
        }

        UITween.ShowTween("RewardImage", true);
        // The chosen body is taken out of loader so that the rolls below treat it apart from the
        // others.
        loader.Remove(chooseBody);
        // With ignoreTimeScale set to true, the callback waits half a second of unscaled time.
        DOVirtual.DelayedCall(0.5f, () =>
        {

            for (int i = 0; i < loader.Count; i++)
            {
                loader[i].text.gameObject.SetActive(true);
            }
            
            chooseBody.text.gameObject.SetActive(true);
            
            // The float Random.Range includes both ends, so a roll in 5 to 200 such as 137.8 is
            // truncated to 137. The reward is then parsed back from the text, so it always matches
            // what is displayed.
            chooseBody.text.text = ((int)Random.Range(minVector.x, middleVector.y)).ToString();
            chooseBody.reward = Convert.ToInt32(chooseBody.text.text);

            if (loader.Count < 1)
                return;
                
            // A single remaining body gets the large reward of 500 to 700. For example, with three
            // bodies left, index 1 might get 612 while indices 0 and 2 get values from 50 to 200.
            int randomMaxId = Random.Range(0, loader.Count);
            loader[randomMaxId].text.text = ((int)Random.Range(maxVector.x, maxVector.y)).ToString();
            loader[randomMaxId].reward = Convert.ToInt32(loader[randomMaxId].text.text);
                
            // With only one body left, it has already received the large reward, so there is
            // nothing else to roll.
            if (loader.Count < 2)
                return;
            for (int i = 0; i < loader.Count; i++)
            {
                if (i != randomMaxId)
                {
                    loader[i].text.text = ((int)Random.Range(middleVector.x, middleVector.y)).ToString();
                    loader[i].reward = Convert.ToInt32(loader[i].text.text);
                }
           }
            
        }, true);
    }
    
    
     /// <summary>
     /// Hides the texts, shows the sprites and zeroes the rewards, but only for bodies in loader.
     /// </summary>
     public void SetClearReward()
    {
        for (int i = 0; i < loader.Count; i++)
        {
            loader[i].text.gameObject.SetActive(false);
          
            loader[i].spriteRender.SetActive(true);
            loader[i].reward = 0;
        }
    }
    
     public void SetTextHide(bool isContainChooseBody)
    {
        for (int i = 0; i < loader.Count; i++)
        {
            loader[i].text.gameObject.SetActive(false);
        }
        
        // chooseBody must be set when the flag is true.
        if(isContainChooseBody)
        chooseBody.text.gameObject.SetActive(false);
    }

    
    [ContextMenu("GetBody")]
    public void GetBody()
    {
        loader.Clear();
        // Rebuilds loader from this object and its active children.
        transform.GetComponentsInChildren<BodyManager>(loader);
    }
    
    [ContextMenu("GetMini")]
    public void GetMini()
    {
        // Context-menu helper that fills the serialized field that the MiniPoint property
        // otherwise fills lazily.
        miniPoint=initialPoint.GetComponent<MiniMapPoint>();
    }
}
