// Stand-in for the bridge to the ad SDK (SDKManager, AD_TYPE). An ad service is not rebuilt: each
// request is logged and counted, no ad is shown and no reward is ever called back; only a test may
// call a reward callback (Adbtn.CallBack, Adbtn.GetFree) as the SDK would.
using System.Collections.Generic;
using UnityEngine;

public enum AD_TYPE { REWARD, INSENTITIAL }

public class SDKManager : MonoBehaviour
{
    public enum ADNetType { Unity, Admob }

    static SDKManager s_Instance;
    /// <summary>Whether the SDK shows its own promotion; the stand-in never does.</summary>
    public static bool cpsShow;
    public SDKType m_SDKType = SDKType.NORMAL;
    /// <summary>Every request made, as "type,index", for the tests to read.</summary>
    public static readonly List<string> Requests = new List<string>();

    public static SDKManager GetInstance()
    {
        if (s_Instance == null) s_Instance = FindObjectOfType<SDKManager>() ?? new GameObject("SDKManager").AddComponent<SDKManager>();
        return s_Instance;
    }

    void Awake()
    {
        if (s_Instance != null && s_Instance != this) { Destroy(gameObject); return; }
        s_Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AdShowRequest_Unity(int type, int index, string param)
    {
        Requests.Add(type + "," + index);
        Debug.Log("SDK: ad request type " + type + " index " + index + " (no ad shown)");
    }

    public void Quit_UnityByType()
    {
        Debug.Log("SDK: quit");
        Application.Quit();
    }
}
