/*
 * Holds the fires of a level in order and steers the plane to each one in turn. FirePutOut
 * advances the count and retargets FlightManager. When the count reaches the list size, the level
 * is completed and control is disabled. Reset re-enables every fire and restarts the count at
 * zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireManager : MonoBehaviour
{
    public static FireManager Instance;

    public List<GameObject> FireList = new List<GameObject>();

    public int TotalFiresPutOut { get; set; }

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = this;
    }

    public void Reset()
    {
        TotalFiresPutOut = 0;

        foreach (GameObject CurFire in FireList)
        {
            CurFire.SetActive(true);
        }

    }

    public bool HasAllFiresBeenPutOut()
    {
        // An empty list counts as all fires already put out.
        return (TotalFiresPutOut >= FireList.Count);
    }

    public void SetNextDestination()
    {
        if (TotalFiresPutOut >= FireList.Count)
        {
            LevelManager.Instance.LevelComplete();
            FlightManager.Instance.IsControllable = false;

        }else
        {
            FlightManager.Instance.CurrentTargetDestination = FireList[TotalFiresPutOut].transform.position;

            // The update message is skipped for the first fire, since nothing has been
            // extinguished yet.
            if (TotalFiresPutOut > 0)
                IngameNotificationsManager.Instance.DisplayMessage("Fire has been extinguished! There's another fire nearby, your GPS has been updated!", IngameNotificationsManager.MessagePosition.Right, 5f, 10, false);
        }
    }

    public void FirePutOut(int ID)
    {
        // Fires must be put out in list order. An ID other than the next expected one is ignored.
        if (TotalFiresPutOut != ID)
            return;

        FireList[ID].SetActive(false);

        TotalFiresPutOut++;

        SetNextDestination();


    }

}
