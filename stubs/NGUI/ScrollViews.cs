// Stand-in for NGUI's bars, scroll views and layout: UIProgressBar, UIScrollBar, UIScrollView, SpringPanel, UICenterOnChild, UITable (headless; see README).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float mValue = 1f;

    /// <summary>
    /// Here value is stored unrounded and only fires onChange. NGUI's UIProgressBar also snaps it
    /// to numberOfSteps and redraws its foreground and thumb, and this stub has neither.
    /// </summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped == mValue)
            {
                return;
            }
            mValue = clamped;
            Notify();
        }
    }

    public void Notify()
    {
        UIProgressBar before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = before;
        }
    }
}

public class UIScrollBar : UIProgressBar
{
    // A drag along the bar moves its value by the drag's share of the bar's width.
    void OnDrag(Vector2 delta)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null && widget.width > 0)
        {
            value += delta.x / widget.width;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Only two directions exist here, so OnDrag always zeroes one axis. NGUI's Movement also has
    /// Unrestricted and Custom.
    /// </summary>
    public enum Movement
    {
        Horizontal,
        Vertical
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    private bool mDragging;
    private bool mNotifyBars;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    protected void OnEnable()
    {
        UpdateScrollbars();
        mNotifyBars = true;
    }

    // Once a frame has run after the view is enabled, the bars of a view with content to scroll report their position.
    protected void LateUpdate()
    {
        if (!mNotifyBars)
        {
            return;
        }
        mNotifyBars = false;
        if (!UpdateScrollbars())
        {
            return;
        }
        if (horizontalScrollBar != null)
        {
            horizontalScrollBar.Notify();
        }
        if (verticalScrollBar != null)
        {
            verticalScrollBar.Notify();
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            p.clipOffset -= new Vector2(relative.x, relative.y);
        }
        UpdateScrollbars();
    }

    public bool UpdateScrollbars()
    {
        UIPanel p = panel;
        if (p == null)
        {
            return false;
        }
        Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 max = new Vector2(float.MinValue, float.MinValue);
        AddBounds(transform, ref min, ref max);
        Vector2 view = p.GetViewSize();
        Vector2 center = p.clipOffset + new Vector2(p.baseClipRegion.x, p.baseClipRegion.y);
        bool moved = false;
        float extraX = (max.x - min.x) - view.x;
        if (horizontalScrollBar != null && extraX > 0.5f)
        {
            horizontalScrollBar.value = (center.x - view.x * 0.5f - min.x) / extraX;
            moved = true;
        }
        float extraY = (max.y - min.y) - view.y;
        if (verticalScrollBar != null && extraY > 0.5f)
        {
            verticalScrollBar.value = (max.y - (center.y + view.y * 0.5f)) / extraY;
            moved = true;
        }
        return moved;
    }

    private void AddBounds(Transform parent, ref Vector2 min, ref Vector2 max)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            UIWidget widget = child.GetComponent<UIWidget>();
            if (widget != null && widget.enabled)
            {
                foreach (Vector3 side in widget.GetSides(transform))
                {
                    min = Vector2.Min(min, new Vector2(side.x, side.y));
                    max = Vector2.Max(max, new Vector2(side.x, side.y));
                }
            }
            AddBounds(child, ref min, ref max);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (!mDragging)
        {
            mDragging = true;
            if (onDragStarted != null)
            {
                onDragStarted();
            }
        }
        MoveRelative(new Vector3(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y, 0f));
    }

    /// <summary>
    /// Ending a drag only raises onDragFinished. NGUI's UIScrollView also keeps the content moving
    /// with momentum and, with restrictWithinPanel on by default, springs it back inside the panel
    /// bounds.
    /// </summary>
    private void OnDragEnd()
    {
        if (!mDragging)
        {
            return;
        }
        mDragging = false;
        if (onDragFinished != null)
        {
            onDragFinished();
        }
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    private UIScrollView mScrollView;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    protected void Update()
    {
        if (mScrollView == null)
        {
            mScrollView = GetComponent<UIScrollView>();
        }
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
        if (float.IsNaN(t) || strength >= 1000f)
        {
            t = 1f;
        }
        Vector3 after = Vector3.Lerp(before, target, t);
        if ((target - after).sqrMagnitude < 0.01f)
        {
            after = target;
        }
        Vector3 move = after - before;
        if (mScrollView != null)
        {
            mScrollView.MoveRelative(move);
        }
        else
        {
            transform.localPosition = after;
        }
        if (after == target)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    private GameObject mCenteredObject;
    private UIScrollView mScrollView;

    protected void OnEnable()
    {
        FindScrollView();
        if (mScrollView != null)
        {
            mScrollView.onDragFinished = Recenter;
        }
    }

    private void FindScrollView()
    {
        if (mScrollView == null && transform.parent != null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(transform.parent.gameObject);
        }
    }

    public void Recenter()
    {
        FindScrollView();
        Transform panelTransform = mScrollView != null ? mScrollView.transform : transform.parent;
        if (panelTransform == null)
        {
            return;
        }
        Vector3 center = ViewCenter(panelTransform);
        Transform best = null;
        float bestDistance = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            float distance = (panelTransform.InverseTransformPoint(child.position) - center).sqrMagnitude;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = child;
            }
        }
        if (best != null)
        {
            CenterOn(best);
        }
    }

    public void CenterOn(Transform target)
    {
        if (target == null)
        {
            return;
        }
        FindScrollView();
        mCenteredObject = target.gameObject;
        Transform panelTransform = mScrollView != null ? mScrollView.transform : transform.parent;
        if (panelTransform == null)
        {
            Finished();
            return;
        }
        Vector3 offset = ViewCenter(panelTransform) - panelTransform.InverseTransformPoint(target.position);
        offset.z = 0f;
        if (mScrollView != null && mScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            offset.y = 0f;
        }
        else if (mScrollView != null && mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            offset.x = 0f;
        }
        SpringPanel spring = SpringPanel.Begin(panelTransform.gameObject, panelTransform.localPosition + offset, springStrength);
        spring.onFinished = Finished;
    }

    private static Vector3 ViewCenter(Transform panelTransform)
    {
        UIPanel p = panelTransform.GetComponent<UIPanel>();
        return p != null ? new Vector3(p.clipOffset.x + p.baseClipRegion.x, p.clipOffset.y + p.baseClipRegion.y, 0f) : Vector3.zero;
    }

    private void Finished()
    {
        if (mScrollView != null && mCenteredObject != null && !mScrollView.UpdateScrollbars())
        {
            int index = 0;
            int count = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (child == mCenteredObject.transform)
                {
                    index = count;
                }
                count++;
            }
            float amount = count > 1 ? (float)index / (count - 1) : 0f;
            if (mScrollView.horizontalScrollBar != null)
            {
                mScrollView.horizontalScrollBar.value = amount;
            }
            if (mScrollView.verticalScrollBar != null)
            {
                mScrollView.verticalScrollBar.value = amount;
            }
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    /// <summary>
    /// Each cell starts where the previous cell in its row ended, using its own width, and children
    /// are placed in hierarchy order. NGUI's UITable instead sizes every column to its widest cell,
    /// can sort children, and has direction and alignment settings.
    /// </summary>
    public void Reposition()
    {
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        int column = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (hideInactive && !child.gameObject.activeSelf)
            {
                continue;
            }
            UIWidget widget = child.GetComponent<UIWidget>();
            float w = widget != null ? widget.width : 0f;
            float h = widget != null ? widget.height : 0f;
            Vector2 po = widget != null ? widget.pivotOffset : new Vector2(0.5f, 0.5f);
            child.localPosition = new Vector3(x + padding.x + po.x * w, y - padding.y - (1f - po.y) * h, child.localPosition.z);
            x += w + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, h + padding.y * 2f);
            column++;
            if (columns > 0 && column >= columns)
            {
                column = 0;
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}
