/*
 * Drives the game from text: the first command loads the scene named by the first argument, or
 * Mypage. Each later input line is echoed, run, and followed by a listing of the visible objects.
 * run turns a line into a scene load, a pause, a tap or a message to the object named
 * SceneManager. It then has EngineHost run frames until no Start or coroutine is waiting.
 * buildScene stands in for a scene file by filling the manager script's GameObject fields, and
 * screen prints the object tree plus any scene the game asked for.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// エンジンの役をする例: シーンを組み、標準入力のタップやボタンを送り、画面を表示する
/// </summary>
public static class Program
{
    /// <summary>
    /// Objects with these names are built inactive, so screen and GameObject.Find skip them and
    /// their children until a script activates them.
    /// </summary>
    private static readonly string[] strArrHidden = { "StgSelectMenu", "ArchiveMenu", "KakinMenu", "PopUpBack", "ArchiveNew", "GalleryNew", "GrayScreen",
        "Particle", "Fade", "NendNetiveAd", "Onegai", "KojinDoui", "OverRay", "BlackScreen", "Mask" };
    /// <summary>ステージ選択メニューに並ぶボタンの名前</summary>
    private const string strStgSelectBtn = "^(Stg\\d+Btn|ED\\d+|Dammy2?)$";

    /// <summary>
    /// 最初のシーン(引数、なければMypage)を開き、入力が尽きるまでコマンドを実行する
    /// </summary>
    public static int Main(string[] strArrArgs)
    {
        // Output is UTF-8 without a byte-order mark and is flushed on every write, so text like
        // the yen prices prints as is and each line appears at once.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true });
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        StreamReader srInput = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
        // The first command is made rather than read: with no arguments it is "scene Mypage".
        string strLine = "scene " + (strArrArgs.Length > 0 ? strArrArgs[0] : "Mypage");
        while (strLine != null)
        {
            Console.WriteLine("> " + strLine);
            try
            {
                run(strLine);
            }
            catch (Exception e)
            {
                // A failing command only prints its message; the loop goes on and the screen is
                // still printed.
                Console.WriteLine("error: " + e.Message);
            }
            Console.Write(screen());
            if (EngineHost.bQuit)
            {
                return 0;
            }
            strLine = srInput.ReadLine();
        }
        // At end of input the host quits itself, so OnApplicationQuit reaches every script and
        // PlayerPrefs are saved.
        Application.Quit();
        return 0;
    }

    /// <summary>
    /// 一行のコマンドを実行し、コルーチンが待たなくなるまでフレームを回す
    /// </summary>
    public static void run(string strLine)
    {
        string[] strArrWords = strLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (strArrWords.Length == 0)
        {
            return;
        }
        if (strArrWords[0] == "scene")
        {
            SceneManager.LoadScene(strArrWords[1]);
            // LoadScene has just recorded this name; clearing it keeps screen from reporting the
            // host's own load as the game's request.
            EngineHost.strLoadedScene = null;
            buildScene(strArrWords[1]);
        }
        else if (strArrWords[0] == "pause")
        {
            EngineHost.sendToAll("OnApplicationPause", true);
        }
        else
        {
            bool bTap = strArrWords[0] == "tap";
            string strTarget = bTap ? strArrWords[1] : "SceneManager";
            // Find sees only objects that are active along with all their parents, so a button in
            // a hidden menu gives "no active object".
            GameObject goTarget = GameObject.Find(strTarget);
            BoxCollider bcTarget = goTarget == null ? null : goTarget.GetComponent<BoxCollider>();
            if (goTarget == null)
            {
                Console.WriteLine("no active object " + strTarget);
            }
            else if (!bTap)
            {
                // Any other command is sent to SceneManager with the remaining words as one array,
                // e.g. "foo 1 2" calls foo with {"1", "2"}.
                goTarget.SendMessage(strArrWords[0], strArrWords.Skip(1).ToArray());
            }
            else if (bcTarget == null || bcTarget.enabled)
            {
                // A disabled collider swallows the tap silently; an object without a collider
                // still takes it.
                goTarget.SendMessage("OnClick", null);
            }
        }
        // If the command threw, this is skipped, and queued Starts and coroutines wait for the
        // next command.
        EngineHost.runFrames();
    }

    /// <summary>
    /// シーンファイルの代わりにシーンを組む。最初のシーンでは起動シーンの残すオブジェクトも作る
    /// </summary>
    public static void buildScene(string strScene)
    {
        // Only the first build finds no AppManager; these managers keep themselves with
        // DontDestroyOnLoad, so later builds don't duplicate them.
        if (GameObject.Find("AppManager") == null)
        {
            new GameObject("AppManager").AddComponent<AppManager>();
            new GameObject("PPManager").AddComponent<PPManager>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("AdsManager").AddComponent<AdsManager>();
        }
        new GameObject("PushManager").AddComponent<PushManager>();
        new GameObject("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
        GameObject goManager = new GameObject("SceneManager");
        // "Result" gets ResultManager and any other name gets MypageManager. Its Awake runs now,
        // before the fields below are set; its Start waits for runFrames and so sees them.
        MonoBehaviour mbManager = strScene == "Result" ? (MonoBehaviour)goManager.AddComponent<ResultManager>() : goManager.AddComponent<MypageManager>();

        Dictionary<string, GameObject> dicObj = new Dictionary<string, GameObject>();
        // Each public GameObject field gets a new object named after it, e.g. goPowerText gives
        // PowerText with a UILabel.
        foreach (FieldInfo fi in mbManager.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            string strName = fi.Name.StartsWith("go") ? fi.Name.Substring(2) : fi.Name;
            GameObject go = new GameObject(strName);
            dicObj[strName] = go;
            fi.SetValue(mbManager, go);
            if (Regex.IsMatch(strName, "^(PowerText|DangoNum|SenbeiNum|PlaceLabel\\d|ArchiveCompRitu)$"))
            {
                go.AddComponent<UILabel>();
            }
            else if (strName == "PowerGauge" || strName == "ResultTitle")
            {
                go.AddComponent<UISprite>();
            }
            else if (strName.StartsWith("KakinBtn"))
            {
                go.AddComponent<BoxCollider>();
            }
            else if (strName == "Fade")
            {
                go.AddComponent<TweenAlpha>();
            }
            if (Regex.IsMatch(strName, "^(Stg\\d+Btn|ED\\d+|SSSet)$"))
            {
                child(go, "Lock", true);
            }
            if (Regex.IsMatch(strName, strStgSelectBtn))
            {
                child(go, "StgTitle", false);
            }
            go.SetActive(!strArrHidden.Contains(strName));
        }

        // Parenting is a second pass because a parent's field may come after its child's. A name
        // ending in Num goes under the name without Num, e.g. DangoNum under Dango.
        foreach (KeyValuePair<string, GameObject> kv in dicObj)
        {
            string strParent = Regex.IsMatch(kv.Key, strStgSelectBtn) ? "StgSelectMenu"
                : Regex.IsMatch(kv.Key, "^(PlaceLabel|KakinBtn)") ? "KakinMenu"
                : kv.Key == "ArchiveCompRitu" ? "ArchiveMenu"
                : kv.Key.EndsWith("Num") ? kv.Key.Replace("Num", "") : null;
            if (strParent == null)
            {
                continue;
            }
            // The parent must also be a manager field, or this throws KeyNotFoundException.
            Transform trParent = dicObj[strParent].transform;
            if (strParent == "StgSelectMenu")
            {
                trParent = scrollBase(dicObj[strParent]).transform;
            }
            // SetParent also drops the object from the scene roots, so screen prints it as
            // Parent/Child.
            kv.Value.transform.SetParent(trParent, false);
        }

        if (dicObj.ContainsKey("ArchiveMenu"))
        {
            GameObject goBase = scrollBase(dicObj["ArchiveMenu"]);
            for (int i = 0; i < 14; i++)
            {
                GameObject goBtn = child(goBase, "Btn" + i, true);
                child(goBtn, "Lock", true);
                child(goBtn, "itemTitle", false);
            }
        }
    }

    /// <summary>
    /// 表示中のオブジェクトを一行ずつ、文字・スプライト・塗り・切れたコリダーとともに返す。
    /// ゲームがシーンを頼んでいればその名前とstrLoadSceneも
    /// </summary>
    public static string screen()
    {
        StringBuilder sb = new StringBuilder();
        // Objects come depth first, parents before children; an inactive object hides its whole
        // subtree.
        foreach (GameObject go in EngineHost.activeObjects())
        {
            string strPath = go.name;
            for (Transform tr = go.transform.parent; tr != null; tr = tr.parent)
            {
                strPath = tr.gameObject.name + "/" + strPath;
            }
            sb.Append(strPath);
            UILabel lbl = go.GetComponent<UILabel>();
            UISprite spr = go.GetComponent<UISprite>();
            BoxCollider col = go.GetComponent<BoxCollider>();
            if (lbl != null && lbl.text != "")
            {
                sb.Append(" text=\"" + lbl.text.Replace("\r\n", "\\n") + "\"");
            }
            if (spr != null && spr.spriteName != "")
            {
                sb.Append(" sprite=" + spr.spriteName);
            }
            // Only values that differ from the defaults are printed: fill other than 1, e.g.
            // fill=0.25, and alpha below 255.
            if (spr != null && spr.fillAmount != 1.0f)
            {
                sb.Append(" fill=" + spr.fillAmount);
            }
            if (spr != null && spr.color.a != 255)
            {
                sb.Append(" alpha=" + spr.color.a);
            }
            if (col != null && !col.enabled)
            {
                sb.Append(" (collider off)");
            }
            sb.AppendLine();
        }
        // A scene request is reported once, together with AppManager's strLoadScene, and then
        // cleared.
        if (EngineHost.strLoadedScene != null)
        {
            sb.AppendLine("scene asked for: " + EngineHost.strLoadedScene + ", strLoadScene: " + AppManager.instance.strLoadScene);
            EngineHost.strLoadedScene = null;
        }
        return sb.ToString();
    }

    /// <summary>
    /// 子オブジェクトを作る
    /// </summary>
    private static GameObject child(GameObject goParent, string strName, bool bActive)
    {
        GameObject go = new GameObject(strName);
        go.transform.SetParent(goParent.transform, false);
        go.SetActive(bActive);
        return go;
    }

    /// <summary>
    /// メニューの「Scroll View/BtnBase」を返す。なければ作る
    /// </summary>
    private static GameObject scrollBase(GameObject goMenu)
    {
        // The view is found or created by name, so every button of one menu shares one Scroll
        // View/BtnBase.
        Transform trView = goMenu.transform.FindChild("Scroll View");
        if (trView == null)
        {
            trView = child(goMenu, "Scroll View", true).transform;
            trView.gameObject.AddComponent<UIScrollView>();
            child(trView.gameObject, "BtnBase", true);
        }
        return trView.FindChild("BtnBase").gameObject;
    }
}
