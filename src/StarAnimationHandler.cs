/*
 * Replays the star reveal for the active level: icons below the saved unlocked count get the star
 * sprite in white, the rest the other sprite in red, and every icon's fade and scale tweens
 * restart from the beginning.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarAnimationHandler : MonoBehaviour {

    public static StarAnimationHandler Instance;

    public List<StarDataContainer> StarIcons = new List<StarDataContainer>();

    public string StarSpriteName = "Christmas Star-62";
    public string NoStarSpriteName = "Delete-104";

	void Awake()
    {
        Instance = this;
    }

    public void UpdateStarAnimation()
    {
        int StarsUnlocked = SaveDataManager.Instance.LevelInfo[LevelManager.Instance.ActiveLevelID].StarsUnlocked;


        for(int i = 0; i < StarIcons.Count; i++)
        {
            // With 2 stars unlocked, icons 0 and 1 show stars.
            StarIcons[i].Sprite.spriteName = i < StarsUnlocked ? StarSpriteName : NoStarSpriteName;
            StarIcons[i].Sprite.color = (i < StarsUnlocked ? Color.white : new Color(1f, 0.152f, 0.152f));

            StarIcons[i].AlphaTween.ResetToBeginning();
            StarIcons[i].ScaleTween.ResetToBeginning();

            StarIcons[i].AlphaTween.PlayForward();
            StarIcons[i].ScaleTween.PlayForward();
        }
    }
}
