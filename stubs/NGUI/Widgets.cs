// Stand-in for NGUI's widgets and panels: UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIRoot (headless; see README).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate
    {
        OnEnable,
        OnUpdate,
        OnStart
    }

    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            Set(relative, absolute);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public abstract float alpha { get; set; }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public UIRect parent
    {
        get
        {
            Transform t = transform.parent;
            return t != null ? NGUITools.FindInParents<UIRect>(t.gameObject) : null;
        }
    }

    public UIRoot root
    {
        get { return NGUITools.FindInParents<UIRoot>(gameObject); }
    }

    public float finalAlpha
    {
        get
        {
            UIRect p = parent;
            return p != null ? alpha * p.finalAlpha : alpha;
        }
    }

    public bool isAnchored
    {
        get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
    }

    public abstract Vector3[] GetSides(Transform relativeTo);

    public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset, float right, int rightOffset, float top, int topOffset)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, left, leftOffset);
        rightAnchor.Set(t, right, rightOffset);
        bottomAnchor.Set(t, bottom, bottomOffset);
        topAnchor.Set(t, top, topOffset);
    }

    public void ResetAndUpdateAnchors()
    {
        UpdateAnchors();
    }

    public virtual void UpdateAnchors()
    {
    }

    protected void OnEnable()
    {
        if (updateAnchors == AnchorUpdate.OnEnable)
        {
            UpdateAnchors();
        }
    }

    protected void Start()
    {
        if (updateAnchors == AnchorUpdate.OnStart)
        {
            UpdateAnchors();
        }
    }

    protected void Update()
    {
        if (updateAnchors == AnchorUpdate.OnUpdate)
        {
            UpdateAnchors();
        }
    }

    protected static Vector3[] SidesOf(Transform owner, float left, float bottom, float right, float top, Transform relativeTo)
    {
        float cx = (left + right) * 0.5f;
        float cy = (bottom + top) * 0.5f;
        Vector3[] sides = new Vector3[]
        {
            new Vector3(left, cy, 0f),
            new Vector3(cx, top, 0f),
            new Vector3(right, cy, 0f),
            new Vector3(cx, bottom, 0f)
        };
        for (int i = 0; i < 4; i++)
        {
            Vector3 world = owner.TransformPoint(sides[i]);
            sides[i] = relativeTo != null ? relativeTo.InverseTransformPoint(world) : world;
        }
        return sides;
    }
}

public class UIWidget : UIRect
{
    /// <summary>
    /// Only Center is defined here. NGUI's Pivot has nine values from TopLeft (0) to BottomRight
    /// (8), and pivotOffset's arithmetic on the integer follows that layout.
    /// </summary>
    public enum Pivot
    {
        Center = 4
    }

    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;
    private Pivot mPivot = Pivot.Center;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(0, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(0, value); }
    }

    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    public override Vector3[] GetSides(Transform relativeTo)
    {
        Vector2 po = pivotOffset;
        float left = -po.x * mWidth;
        float bottom = -po.y * mHeight;
        return SidesOf(transform, left, bottom, left + mWidth, bottom + mHeight, relativeTo);
    }

    public override void UpdateAnchors()
    {
        if (!isAnchored)
        {
            return;
        }
        Transform parentTransform = transform.parent;
        Vector3 pos = transform.localPosition;
        Vector2 po = pivotOffset;
        float left = pos.x - po.x * mWidth;
        float bottom = pos.y - po.y * mHeight;
        float right = left + mWidth;
        float top = bottom + mHeight;

        if (leftAnchor.target != null)
        {
            Vector3[] sides = TargetSides(leftAnchor.target, parentTransform);
            left = sides[0].x + (sides[2].x - sides[0].x) * leftAnchor.relative + leftAnchor.absolute;
        }
        if (rightAnchor.target != null)
        {
            Vector3[] sides = TargetSides(rightAnchor.target, parentTransform);
            right = sides[0].x + (sides[2].x - sides[0].x) * rightAnchor.relative + rightAnchor.absolute;
        }
        if (bottomAnchor.target != null)
        {
            Vector3[] sides = TargetSides(bottomAnchor.target, parentTransform);
            bottom = sides[3].y + (sides[1].y - sides[3].y) * bottomAnchor.relative + bottomAnchor.absolute;
        }
        if (topAnchor.target != null)
        {
            Vector3[] sides = TargetSides(topAnchor.target, parentTransform);
            top = sides[3].y + (sides[1].y - sides[3].y) * topAnchor.relative + topAnchor.absolute;
        }

        mWidth = Mathf.Max(0, Mathf.RoundToInt(right - left));
        mHeight = Mathf.Max(0, Mathf.RoundToInt(top - bottom));
        Vector3 newPos = new Vector3(left + po.x * mWidth, bottom + po.y * mHeight, pos.z);
        if (newPos != pos)
        {
            transform.localPosition = newPos;
        }
    }

    private Vector3[] TargetSides(Transform target, Transform relativeTo)
    {
        UIRect rect = target.GetComponent<UIRect>();
        if (rect != null && rect != this)
        {
            return rect.GetSides(relativeTo);
        }
        Vector3 point = relativeTo != null ? relativeTo.InverseTransformPoint(target.position) : target.position;
        return new Vector3[] { point, point, point, point };
    }
}

public class UILabel : UIWidget
{
    private string mText = string.Empty;

    /// <summary>
    /// Setting text only stores it. No font is involved, and width and height never follow the text
    /// as they do in NGUI's resizing overflow modes.
    /// </summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIPanel : UIRect
{
    private float mAlpha = 1f;

    public bool widgetsAreStatic;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// With no clipping mode in this stub, a positive clip width and height alone pick the clip
    /// size. NGUI checks the panel's clipping setting instead.
    /// </summary>
    public Vector2 GetViewSize()
    {
        if (baseClipRegion.z > 0f && baseClipRegion.w > 0f)
        {
            return new Vector2(baseClipRegion.z, baseClipRegion.w);
        }
        UIRoot uiRoot = root;
        float h = uiRoot != null ? uiRoot.activeHeight : Screen.height;
        float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
        return new Vector2(w, h);
    }

    public override Vector3[] GetSides(Transform relativeTo)
    {
        Vector2 size = GetViewSize();
        float cx = clipOffset.x + baseClipRegion.x;
        float cy = clipOffset.y + baseClipRegion.y;
        return SidesOf(transform, cx - size.x * 0.5f, cy - size.y * 0.5f, cx + size.x * 0.5f, cy + size.y * 0.5f, relativeTo);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>
    /// Always gives manualHeight here. NGUI's UIRoot chooses its height by scaling style, and the
    /// flexible style follows the screen height within minimum and maximum bounds.
    /// </summary>
    public int activeHeight
    {
        get { return manualHeight; }
    }

    public float pixelSizeAdjustment
    {
        get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
    }
}
