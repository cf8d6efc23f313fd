/*
 * Scrolls a paper texture and its content transform together by shifting the texture's UV rect and
 * moving the content. Movement is clamped to a UV y range of 0 to -7.3. ScrollBackToDefault steps
 * back toward the top on each call.
 */
using UnityEngine;

public class DragPaper : MonoBehaviour
{
    public static DragPaper Instance;

    public UITexture PaperSprite;
    public Transform PaperContents;
    float ScrollSpeedMod = 0.005f;


    void Awake()
    {
        // Only this component is destroyed, not the GameObject, and Instance stays unset.
        if (!PaperSprite)
        {
            Debug.LogWarning("You did not define a paper sprite!", gameObject);
            Destroy(this);
            return;
        }

        Instance = this;
    }

    void OnDrag(Vector2 Delta)
    {
        Vector3 ContentPos = PaperContents.transform.localPosition;
        // Content moves 850 times the UV shift, keeping its position in step with the scrolling
        // texture.
        ContentPos.y += Delta.y * 850f * ScrollSpeedMod;

        Rect NewRect = PaperSprite.uvRect;
        NewRect.y -= Delta.y * ScrollSpeedMod;

        // A drag that would push the UV past either limit is dropped entirely, so neither part
        // moves.
        if (NewRect.y <= 0f && NewRect.y >= -7.3f)
        {
            PaperSprite.uvRect = NewRect;
            PaperContents.transform.localPosition = ContentPos;
        }
    }

    /// <summary>
    /// Each call shifts the UV by +0.15 and the content by -127.5, the same 850 ratio. It returns
    /// false while still stepping. Once a step would leave the range, it snaps both to the defaults
    /// and returns true, so callers repeat until true.
    /// </summary>
    public bool ScrollBackToDefault()
    {
        Vector3 ContentPos = PaperContents.transform.localPosition;
        ContentPos.y -= 25500f * ScrollSpeedMod;

        Rect NewRect = PaperSprite.uvRect;
        NewRect.y += 30f * ScrollSpeedMod;

        if (NewRect.y <= 0f && NewRect.y >= -7.3f)
        {
            PaperSprite.uvRect = NewRect;
            PaperContents.transform.localPosition = ContentPos;
            return false;
        }else
        {
            PaperSprite.uvRect = new Rect(0, 0, 1, 1);
            PaperContents.transform.localPosition = Vector3.zero;
            return true;
        }


    }
}
