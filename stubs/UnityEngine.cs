// Stand-in for the game engine's scripting API (namespace UnityEngine): not the engine, only the
// members that the game's scripts and the example host call. It keeps the scene's objects, runs
// Awake, Start and coroutines on a clock that the host advances, loads prefabs from the game's
// Resources folder and keeps PlayerPrefs in a text file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// プレハブの木とコンポーネントを丸ごと複製し、シーンに置く
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be copied here, and any other Object fails this cast; Unity
            // also clones components and assets.
            GameObject goCopy = ((GameObject)(Object)original).copyTree();
            goCopy.name = original.name + "(Clone)";
            EngineHost.lstRoots.Add(goCopy);
            return (T)(Object)goCopy;
        }

        /// <summary>
        /// オブジェクトと子をシーンから外し、そのコルーチンを止める。nullは無視する
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity also destroys components and delays removal to the end of the frame; this stub
            // ignores anything but a GameObject and drops it from the scene at once.
            GameObject go = obj as GameObject;
            if (go == null)
            {
                return;
            }
            go.transform.SetParent(null, false);
            go.markDestroyed();
        }

        /// <summary>
        /// シーンを読み込んでも消さないオブジェクトにする
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            EngineHost.lstKept.Add((GameObject)obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> lstComponents = new List<Component>();
        internal bool bDestroyed;
        private bool bActive = true;
        private readonly Transform trTransform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string strName, bool bInScene)
        {
            this.name = strName;
            this.trTransform = new Transform();
            this.trTransform.gameObject = this;
            if (bInScene)
            {
                EngineHost.lstRoots.Add(this);
            }
        }

        public Transform transform { get { return this.trTransform; } }

        public bool activeSelf { get { return this.bActive; } }

        /// <summary>
        /// 表示を切り替える
        /// </summary>
        public void SetActive(bool value)
        {
            // Unity also runs OnEnable or OnDisable and, on first activation, Awake; here only the
            // flag changes.
            this.bActive = value;
        }

        /// <summary>
        /// 最初に見つかった型Tのコンポーネントを返す
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return this.lstComponents.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// コンポーネントを付け、Awakeを呼び、次のフレームの前にStartを呼ぶ
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = this.attach(new T());
            // Awake runs here even when the object is inactive; Unity waits until the object
            // becomes active.
            EngineHost.awake(c as MonoBehaviour);
            return c;
        }

        /// <summary>
        /// シーン内の表示中のオブジェクトを名前で探す
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.activeObjects().FirstOrDefault(go => go.name == name);
        }

        /// <summary>
        /// このオブジェクトのスクリプトの名前の合うメソッドを呼ぶ。受け手がなければエラー
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool bReceived = false;
            foreach (MonoBehaviour mb in this.lstComponents.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo mi = EngineHost.findMethod(mb.GetType(), methodName);
                if (mi != null)
                {
                    bReceived = true;
                    IEnumerator en = EngineHost.invoke(mb, mi, value) as IEnumerator;
                    if (en != null)
                    {
                        mb.StartCoroutine(en);
                    }
                }
            }
            if (!bReceived)
            {
                // Unity only logs an error when a message has no receiver; this stub throws, so
                // the host prints the error and skips the frames for that command.
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + this.name);
            }
        }

        /// <summary>
        /// コンポーネントをこのオブジェクトに付ける
        /// </summary>
        internal T attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            this.lstComponents.Add(c);
            return c;
        }

        /// <summary>
        /// 子とコンポーネントごと複製する。シーンにはまだ置かない
        /// </summary>
        internal GameObject copyTree()
        {
            GameObject goCopy = new GameObject(this.name, false);
            goCopy.bActive = this.bActive;
            foreach (Component c in this.lstComponents)
            {
                EngineHost.awake(goCopy.attach(c.copy()) as MonoBehaviour);
            }
            foreach (Transform tr in this.trTransform.lstChildren)
            {
                tr.gameObject.copyTree().transform.SetParent(goCopy.transform, false);
            }
            return goCopy;
        }

        /// <summary>
        /// 子も含めて破棄済みにする
        /// </summary>
        internal void markDestroyed()
        {
            this.bDestroyed = true;
            foreach (Transform tr in this.trTransform.lstChildren)
            {
                tr.gameObject.markDestroyed();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return this.gameObject.transform; } }

        /// <summary>
        /// 同じオブジェクトのコンポーネントを返す
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return this.gameObject.GetComponent<T>();
        }

        /// <summary>
        /// 値をそのまま写したコンポーネントを作る
        /// </summary>
        internal Component copy()
        {
            // This copy is shallow, so array fields are shared between original and clone; Unity's
            // Instantiate gives each clone its own copy of serialized arrays.
            return (Component)this.MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> lstChildren = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>
        /// 直下の子を名前で探す。非表示の子も含む
        /// </summary>
        public Transform FindChild(string name)
        {
            // Unity's Transform.Find also takes a slash-separated path; this one matches a single
            // direct child name only.
            return this.lstChildren.FirstOrDefault(tr => tr.gameObject.name == name);
        }

        /// <summary>
        /// 親を付け替える。nullなら親からもシーン直下からも外す
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (this.parent != null)
            {
                this.parent.lstChildren.Remove(this);
            }
            // With a null parent, Unity makes the object a scene root; here it leaves the scene
            // entirely. worldPositionStays is ignored because there are no positions.
            EngineHost.lstRoots.Remove(this.gameObject);
            this.parent = parent;
            if (parent != null)
            {
                parent.lstChildren.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Behaviour
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// 名前でコルーチンを始める
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            this.StartCoroutine(methodName, null);
        }

        /// <summary>
        /// 名前と引数でコルーチンを始める。メソッドがなければエラーを出して何もしない
        /// </summary>
        public void StartCoroutine(string methodName, object value)
        {
            MethodInfo mi = EngineHost.findMethod(this.GetType(), methodName);
            if (mi == null)
            {
                Console.WriteLine("error: Coroutine '" + methodName + "' couldn't be started!");
                return;
            }
            this.StartCoroutine((IEnumerator)EngineHost.invoke(this, mi, value));
        }

        /// <summary>
        /// 最初のyieldまで今すぐ進め、残りは時計に合わせて進める
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.step(new EngineHost.Routine { mbOwner = this, enRoutine = routine });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float fSeconds;

        public WaitForSeconds(float seconds)
        {
            this.fSeconds = seconds;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        private static readonly System.Random rnd = new System.Random();

        /// <summary>
        /// min以上max未満の整数
        /// </summary>
        public static int Range(int min, int max)
        {
            return rnd.Next(min, max);
        }
    }

    public static class Application
    {
        /// <summary>
        /// 全スクリプトにOnApplicationQuitを送り、PlayerPrefsを書き、終了をホストに伝える
        /// </summary>
        public static void Quit()
        {
            EngineHost.sendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            EngineHost.bQuit = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        public bool loop;
        public bool playOnAwake;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// クリップがあるときだけ再生する
        /// </summary>
        public void Play()
        {
            if (this.clip != null)
            {
                // isPlaying stays true until Stop; Unity clears it when a non-looping clip ends.
                this.isPlaying = true;
                Console.WriteLine("sound: " + this.clip.name);
            }
        }

        /// <summary>
        /// 再生を止める
        /// </summary>
        public void Stop()
        {
            this.isPlaying = false;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Resources/path.prefab を読み、シーンの外にオブジェクトの木を作る。
        /// 一行に一つ: 根からのパス(根は「.」)、その後に「:」、コンポーネント名と inactive。
        /// 「名前=値」は直前のコンポーネントの文字列フィールドに値を入れる
        /// </summary>
        public static Object Load(string path)
        {
            string strFile = Path.Combine(EngineHost.strResources, path + ".prefab");
            GameObject goRoot = new GameObject(Path.GetFileName(path), false);
            // A missing prefab file throws FileNotFoundException here, where Unity's
            // Resources.Load returns null.
            foreach (string strLine in File.ReadAllLines(strFile).Where(s => s.Trim().Length > 0))
            {
                string[] strArrParts = strLine.Split(':');
                GameObject go = goRoot;
                foreach (string strName in strArrParts[0].Trim().Split('/').Where(s => s != "."))
                {
                    Transform tr = go.transform.FindChild(strName);
                    if (tr == null)
                    {
                        tr = new GameObject(strName, false).transform;
                        tr.SetParent(go.transform, false);
                    }
                    go = tr.gameObject;
                }
                foreach (string strWord in strArrParts.Skip(1).SelectMany(s => s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                {
                    if (strWord == "inactive")
                    {
                        go.SetActive(false);
                    }
                    else if (strWord.Contains("="))
                    {
                        string[] strArrField = strWord.Split('=');
                        Component cLast = go.lstComponents.Last();
                        cLast.GetType().GetField(strArrField[0]).SetValue(cLast, strArrField[1]);
                    }
                    else
                    {
                        go.attach((Component)Activator.CreateInstance(EngineHost.findType(strWord)));
                    }
                }
            }
            return goRoot;
        }

        /// <summary>
        /// AudioClipはその名の音ファイルがあるときだけ返し、ほかはプレハブを読む
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(AudioClip))
            {
                return (T)Load(path);
            }
            string strDir = Path.Combine(EngineHost.strResources, Path.GetDirectoryName(path));
            string strName = Path.GetFileName(path);
            if (!Directory.Exists(strDir) || !Directory.GetFiles(strDir, strName + ".*").Any())
            {
                return null;
            }
            return (T)(Object)new AudioClip { name = strName };
        }

        /// <summary>
        /// 使われていない資源を解放する。この代役には解放するものがない
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class PlayerPrefs
    {
        private const string strFile = "PlayerPrefs.txt";
        private static Dictionary<string, object> dicPrefs;

        private static Dictionary<string, object> prefs
        {
            get
            {
                if (dicPrefs == null)
                {
                    dicPrefs = new Dictionary<string, object>();
                    foreach (string strLine in File.Exists(strFile) ? File.ReadAllLines(strFile) : new string[0])
                    {
                        string[] strArrParts = strLine.Split('\t');
                        dicPrefs[strArrParts[0]] = strArrParts[1] == "int" ? int.Parse(strArrParts[2], CultureInfo.InvariantCulture)
                            : strArrParts[1] == "float" ? (object)float.Parse(strArrParts[2], CultureInfo.InvariantCulture) : strArrParts[2];
                    }
                }
                return dicPrefs;
            }
        }

        /// <summary>
        /// 整数を読む。なければ0
        /// </summary>
        public static int GetInt(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        /// <summary>
        /// 小数を読む。なければ0
        /// </summary>
        public static float GetFloat(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is float ? (float)value : 0.0f;
        }

        /// <summary>
        /// 文字列を読む。なければ空
        /// </summary>
        public static string GetString(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        /// <summary>
        /// 整数を書く
        /// </summary>
        public static void SetInt(string key, int value) { prefs[key] = value; }

        /// <summary>
        /// 小数を書く
        /// </summary>
        public static void SetFloat(string key, float value) { prefs[key] = value; }

        /// <summary>
        /// 文字列を書く
        /// </summary>
        public static void SetString(string key, string value) { prefs[key] = value; }

        /// <summary>
        /// キーを消す
        /// </summary>
        public static void DeleteKey(string key) { prefs.Remove(key); }

        /// <summary>
        /// 全てのキーを消す
        /// </summary>
        public static void DeleteAll() { prefs.Clear(); }

        /// <summary>
        /// 一行に一つ、キー・型・値をタブ区切りでファイルに書く
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(strFile, prefs.Select(kv => kv.Key + "\t"
                + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                + (kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
    }

    /// <summary>
    /// エンジンの代わりにシーンを動かすホスト向けの入口
    /// </summary>
    public static class EngineHost
    {
        internal class Routine
        {
            public MonoBehaviour mbOwner;
            public IEnumerator enRoutine;
            public double dResume;
        }

        internal static readonly List<GameObject> lstRoots = new List<GameObject>();
        internal static readonly List<GameObject> lstKept = new List<GameObject>();
        private static readonly List<Routine> lstRoutines = new List<Routine>();
        private static readonly List<MonoBehaviour> lstStarts = new List<MonoBehaviour>();
        internal static readonly string strResources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        /// <summary>エンジンの時計(秒)</summary>
        private static double dTime;

        /// <summary>ゲームが最後に読み込みを頼んだシーン。ホストが読んだらnullに戻す</summary>
        public static string strLoadedScene;

        /// <summary>Application.Quitが呼ばれたか</summary>
        public static bool bQuit;

        /// <summary>
        /// シーン直下のオブジェクト
        /// </summary>
        public static IEnumerable<GameObject> roots { get { return lstRoots.ToList(); } }

        /// <summary>
        /// 表示中のオブジェクトを親から順に返す
        /// </summary>
        public static IEnumerable<GameObject> activeObjects()
        {
            Stack<Transform> stkTodo = new Stack<Transform>(lstRoots.Select(go => go.transform).Reverse());
            while (stkTodo.Count > 0)
            {
                Transform tr = stkTodo.Pop();
                if (tr.gameObject.activeSelf)
                {
                    yield return tr.gameObject;
                    foreach (Transform trChild in Enumerable.Reverse(tr.lstChildren))
                    {
                        stkTodo.Push(trChild);
                    }
                }
            }
        }

        /// <summary>
        /// 待っているStartとコルーチンがなくなるまで、時計を進めてフレームを回す
        /// </summary>
        public static void runFrames()
        {
            while (true)
            {
                foreach (MonoBehaviour mb in lstStarts.ToList())
                {
                    lstStarts.Remove(mb);
                    if (!mb.gameObject.bDestroyed)
                    {
                        callIfPresent(mb, "Start", null);
                    }
                }
                lstRoutines.RemoveAll(r => r.mbOwner.gameObject.bDestroyed);
                if (lstRoutines.Count == 0 && lstStarts.Count == 0)
                {
                    return;
                }
                if (lstRoutines.Count > 0)
                {
                    dTime = Math.Max(dTime + 0.02, lstRoutines.Min(r => r.dResume));
                }
                foreach (Routine r in lstRoutines.Where(r => r.dResume <= dTime).ToList())
                {
                    lstRoutines.Remove(r);
                    if (!r.mbOwner.gameObject.bDestroyed)
                    {
                        step(r);
                    }
                }
            }
        }

        /// <summary>
        /// シーンと残すオブジェクトの全スクリプトにメッセージを送る。受け手のないものは飛ばす
        /// </summary>
        public static void sendToAll(string strMethod, object value)
        {
            foreach (MonoBehaviour mb in lstRoots.ToList().SelectMany(go => all(go)).SelectMany(go => go.lstComponents.OfType<MonoBehaviour>()).ToList())
            {
                callIfPresent(mb, strMethod, value);
            }
        }

        /// <summary>
        /// 残すオブジェクト以外をシーンから外す
        /// </summary>
        internal static void unloadScene()
        {
            foreach (GameObject go in lstRoots.Where(go => !lstKept.Contains(go)).ToList())
            {
                Object.Destroy(go);
            }
        }

        /// <summary>
        /// Awakeを呼び、次のフレームの前のStartを予約する
        /// </summary>
        internal static void awake(MonoBehaviour mb)
        {
            if (mb != null)
            {
                callIfPresent(mb, "Awake", null);
                lstStarts.Add(mb);
            }
        }

        /// <summary>
        /// コルーチンを次のyieldまで進め、待つ時刻を決める
        /// </summary>
        internal static void step(Routine r)
        {
            if (r.enRoutine.MoveNext())
            {
                WaitForSeconds wfs = r.enRoutine.Current as WaitForSeconds;
                r.dResume = dTime + (wfs == null ? 0 : wfs.fSeconds);
                lstRoutines.Add(r);
            }
        }

        /// <summary>
        /// 基底クラスまで含めて名前でメソッドを探す
        /// </summary>
        internal static MethodInfo findMethod(Type t, string strName)
        {
            for (; t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == strName);
                if (mi != null)
                {
                    return mi;
                }
            }
            return null;
        }

        /// <summary>
        /// 引数がひとつならvalueを渡して呼ぶ。中の例外はそのまま投げる
        /// </summary>
        internal static object invoke(MonoBehaviour mb, MethodInfo mi, object value)
        {
            try
            {
                return mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// 名前でコンポーネントの型を探す
        /// </summary>
        internal static Type findType(string strName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == strName && typeof(Component).IsAssignableFrom(t));
        }

        /// <summary>
        /// メソッドがあれば呼ぶ
        /// </summary>
        private static void callIfPresent(MonoBehaviour mb, string strMethod, object value)
        {
            MethodInfo mi = findMethod(mb.GetType(), strMethod);
            if (mi != null)
            {
                invoke(mb, mi, value);
            }
        }

        /// <summary>
        /// オブジェクトと全ての子孫
        /// </summary>
        private static IEnumerable<GameObject> all(GameObject go)
        {
            return new[] { go }.Concat(go.transform.lstChildren.SelectMany(tr => all(tr.gameObject)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// 今のシーンのオブジェクトを外し、読み込むシーンの名前をホストに残す
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Unity finishes the load on the next frame and builds the new scene; this stub
            // removes the old objects at once and builds nothing, leaving that to the host.
            EngineHost.unloadScene();
            EngineHost.strLoadedScene = sceneName;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// イベントを表示する
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}
