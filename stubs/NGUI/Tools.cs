// Stand-in for NGUI's helpers: NGUITools, NGUIMath, UICamera, BetterList (headless; see README).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static Vector2 screenSize
    {
        get { return new Vector2(Screen.width, Screen.height); }
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null)
        {
            return;
        }
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static GameObject GetRoot(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        Transform t = go.transform;
        while (t.parent != null)
        {
            t = t.parent;
        }
        return t.gameObject;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
        {
            if (cam.enabled && (cam.cullingMask & mask) != 0)
            {
                return cam;
            }
        }
        return null;
    }
}

public static class NGUIMath
{
    public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
    {
        Vector3 viewport = worldCam.WorldToViewportPoint(worldPos);
        Vector3 uiWorld = uiCam.ViewportToWorldPoint(viewport);
        return relativeTo != null ? relativeTo.InverseTransformPoint(uiWorld) : uiWorld;
    }

    public static void OverlayPosition(Transform trans, Vector3 worldPos, Camera worldCam, Camera uiCam)
    {
        Vector3 viewport = worldCam.WorldToViewportPoint(worldPos);
        Vector3 uiWorld = uiCam.ViewportToWorldPoint(viewport);
        Transform parent = trans.parent;
        trans.localPosition = parent != null ? parent.InverseTransformPoint(uiWorld) : uiWorld;
    }

    public static void OverlayPosition(Transform trans, Transform target)
    {
        Camera uiCam = NGUITools.FindCameraForLayer(trans.gameObject.layer);
        Camera worldCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
        if (worldCam == uiCam)
        {
            worldCam = null;
            foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            {
                if (cam != uiCam && cam.enabled && (cam.cullingMask & (1 << target.gameObject.layer)) != 0)
                {
                    worldCam = cam;
                    break;
                }
            }
        }
        if (uiCam == null || worldCam == null)
        {
            return;
        }
        OverlayPosition(trans, target.position, worldCam, uiCam);
    }
}

public class UICamera : MonoBehaviour
{
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>
/// Only the buffer, size and enumerator exist here, with no Add, Remove or indexer as in NGUI's
/// BetterList. Callers must fill buffer and set size themselves, and enumeration yields just the
/// first size items.
/// </summary>
public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; i++)
        {
            yield return buffer[i];
        }
    }
}
