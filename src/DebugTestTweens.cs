/*
 * Click plays the selected notification tween group; a looping group is marked active so the next
 * click stops it, while a non-looping one replays on each click.
 */
using UnityEngine;

public class DebugTestTweens : MonoBehaviour
{
    public IngameNotificationsManager.TweenGroupNames SelectedTween;

    public bool Loop;
    bool IsActive;
    
    void OnClick()
    {
        if(IsActive == false)
        {
            IngameNotificationsManager.Instance.PlayTweenGroup(SelectedTween, Loop);

            if(Loop == true)
            {
                IsActive = true;
            }
        }
        else
        {
            IngameNotificationsManager.Instance.StopTweenGroup(SelectedTween);
            IsActive = false;
        }
    }
}
