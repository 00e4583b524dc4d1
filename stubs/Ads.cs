// Stand-ins for the ad networks and push notifications: no network is reached. A request is only
// printed; the reward network's "watched to the end" report is the message ctrlPopUpAfterMovieCM,
// which the host sends to the scene's SceneManager object.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    /// <summary>
    /// 最初の処理
    /// </summary>
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// インタースティシャル広告を頼む
    /// </summary>
    public void ctrlShowInters(bool bShow, float fWait)
    {
        Console.WriteLine("ad: interstitial asked for");
    }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    /// <summary>
    /// 動画リワード広告を頼む
    /// </summary>
    public void playMovieReward()
    {
        Console.WriteLine("ad: reward video asked for");
    }
}

public class PushManager : MonoBehaviour
{
}
