/*
 * Helpers shared by the scene scripts for cloning prefabs from Resources, parenting objects and
 * wiring buttons. setBm stores a method name, a target and arguments on a BtnMessage component. On
 * OnClick, that component finds the target object by the enum value's name and sends it the method
 * with the arguments.
 */
using UnityEngine;
using MyLib.MyDT;

namespace MyLib
{
    /// <summary>
    /// シーンのスクリプトが共通で使う処理
    /// </summary>
    public static class MyMethod
    {
        /// <summary>
        /// Resourcesのプレハブを複製してシーンに置く
        /// </summary>
        public static GameObject setInstantiate(string strPath)
        {
            return Object.Instantiate((GameObject)Resources.Load(strPath));
        }

        /// <summary>
        /// 子を親の下に置く。子の位置は親の中の位置のまま
        /// </summary>
        public static void setParrent(ref GameObject goChild, ref GameObject goParent)
        {
            goChild.transform.SetParent(goParent.transform, false);
        }

        /// <summary>
        /// ボタンを押した(OnClick)ときに、対象へメソッドと引数を送るようにする
        /// </summary>
        /// <param name="bReserve">使っていない</param>
        public static void setBm(ref GameObject goBtn, string strMethod, EnumBtnTarget eTarget, string[] strArrArgs, bool bReserve)
        {
            // An existing BtnMessage is reused, so calling setBm again on the same button replaces
            // its action instead of adding a second one.
            BtnMessage bmMessage = goBtn.GetComponent<BtnMessage>() ?? goBtn.AddComponent<BtnMessage>();
            bmMessage.strMethod = strMethod;
            bmMessage.eTarget = eTarget;
            bmMessage.strArrArgs = strArrArgs;
        }
    }

    /// <summary>
    /// setBmで付けるボタンの動き
    /// </summary>
    public class BtnMessage : MonoBehaviour
    {
        public string strMethod;
        public EnumBtnTarget eTarget;
        public string[] strArrArgs;

        /// <summary>
        /// 押されたら、対象の名前のオブジェクトへメソッドと引数を送る
        /// </summary>
        private void OnClick()
        {
            // The enum value's name is the object name, e.g. SceneManager; the whole argument
            // array is sent as a single value.
            GameObject.Find(this.eTarget.ToString()).SendMessage(this.strMethod, this.strArrArgs);
        }
    }
}

namespace MyLib.MyDT
{
    public enum EnumBtnTarget
    {
        SceneManager
    }

    public enum enumSoundType
    {
        BGM,
        SE
    }
}
