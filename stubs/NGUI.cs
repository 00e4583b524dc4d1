// Stand-in for the NGUI widget library: only the widgets and members that the scene scripts use.
// Nothing is drawn; the example host prints what each widget would show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    private float fFill = 1.0f;
    public string spriteName = "";
    public Color32 color = new Color32(255, 255, 255, 255);
    public int depth;

    /// <summary>塗りの割合。ウィジェットと同じく0から1に収める</summary>
    public float fillAmount
    {
        get { return this.fFill; }
        set { this.fFill = value < 0.0f ? 0.0f : value > 1.0f ? 1.0f : value; }
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// スクロール位置を先頭に戻す。この代役にはスクロールがない
    /// </summary>
    public void ResetPosition()
    {
    }
}

public class TweenAlpha : MonoBehaviour
{
    public float duration = 1.0f;
}
