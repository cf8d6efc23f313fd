// Stand-in for the in-app cross-promotion (IAS) plug-in: installed apps from FLIGHTGAME_INSTALLED_APPS, no banners fetched (see README).
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAS_Manager : MonoBehaviour
{
    public static IAS_Manager Instance;

    public bool Ready { get; private set; }
    public List<string> InstalledApps = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        InstalledApps.Clear();
        string Setting = Environment.GetEnvironmentVariable("FLIGHTGAME_INSTALLED_APPS");
        if (!string.IsNullOrEmpty(Setting))
        {
            foreach (string App in Setting.Split(','))
            {
                if (App.Trim().Length > 0)
                    InstalledApps.Add(App.Trim());
            }
        }
        Ready = true;
        Debug.Log("IAS: ready, installed apps: " + (InstalledApps.Count > 0 ? string.Join(", ", InstalledApps) : "none"));
    }

    public void ResetMainBanners()
    {
        Debug.Log("IAS: main banners reset");
    }

    public void ResetBackscreenBanners()
    {
        Debug.Log("IAS: backscreen banners reset");
    }
}
