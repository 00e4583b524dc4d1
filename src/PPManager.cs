/*
 * Reads and writes saved data through PlayerPrefs, writing to disk after every set. Integer reads
 * and writes of the key ClearStgNum also copy the value into iClearStgNum.
 */
using UnityEngine;

/// <summary>
/// セーブデータ(PlayerPrefs)の読み書き
/// </summary>
public class PPManager : MonoBehaviour
{
    public static PPManager instance;

    public int iClearStgNum;                             //最後に読み書きしたClearStgNum

    /// <summary>
    /// 起動時に一度だけ
    /// </summary>
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 購入状態("0"か"1")を返す
    /// </summary>
    public string getPPPurchase(string strKey)
    {
        // A key that was never purchased reads as the empty string, not "0"; only setPPPurchase
        // writes "1".
        return PlayerPrefs.GetString(strKey);
    }

    /// <summary>
    /// 購入済みにして保存する
    /// </summary>
    public void setPPPurchase(string strKey)
    {
        PlayerPrefs.SetString(strKey, "1");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 数値を読む
    /// </summary>
    public int getPP(string strKey)
    {
        // A missing key reads as 0.
        int iValue = PlayerPrefs.GetInt(strKey);
        this.keepClearStgNum(strKey, iValue);
        return iValue;
    }

    /// <summary>
    /// 数値を保存する
    /// </summary>
    public void setPP(string strKey, int iValue)
    {
        PlayerPrefs.SetInt(strKey, iValue);
        PlayerPrefs.Save();
        this.keepClearStgNum(strKey, iValue);
    }

    /// <summary>
    /// ClearStgNumならその値を持っておく
    /// </summary>
    private void keepClearStgNum(string strKey, int iValue)
    {
        if (strKey == "ClearStgNum")
        {
            this.iClearStgNum = iValue;
        }
    }
}
