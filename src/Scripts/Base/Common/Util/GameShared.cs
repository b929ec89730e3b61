using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 各页面共用的小功能: 文字适配, 黑屏切换, 宽屏的控件偏移, 涂抹完成的判定
/// </summary>
public static class GameShared
{
    // 设计分辨率(NGUI 单位): 4:3, 高 768
    private const float STANDARD_WIDTH = 1024f;
    private const float STANDARD_HEIGHT = 768f;

    /// <summary> 给 go 上的文字加上配置表(StringsTemplate)的 key </summary>
    public static UILabelAdapter AddLabelAdapter(GameObject go, string templateKey)
    {
        UILabelAdapter adapter = GameUtils.AddBehaviour<UILabelAdapter>(go);
        adapter.SetNewTemplateKey(templateKey);
        return adapter;
    }

    /// <summary> 黑屏淡出后回调(切场景用) </summary>
    public static void ChangeScreen(ED_Void onComplete, float time = 0.5f)
    {
        ScreenFade.ShowScreenFade(Color.black, time, delegate (ScreenFade fade) {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary> 宽屏比设计宽度多出的一半(NGUI 单位), 靠边的控件往外移这么多 </summary>
    public static float GetStandardWidgetOffset()
    {
        float width = STANDARD_HEIGHT * Screen.width / Screen.height;
        return Mathf.Max(0f, (width - STANDARD_WIDTH) * 0.5f);
    }

    /// <summary>
    /// 涂抹中(isMoving)或结束时, 按 settle 判定 renderers 中每个是否画完; 画完的标记 DrawFinish 并回调 onFinish
    /// </summary>
    public static void UtilPaintFinish(ref List<RendererUtil> renderers, PaintFinishSettle settle, GameObject brush, bool isMoving, System.Action<RendererUtil, int> onFinish)
    {
        foreach (RendererUtil renderer in renderers)
        {
            int finish = settle.GetFinishUtil(renderer, isMoving);
            if (finish == PaintFinishSettle.s_finish)
            {
                Debug.Log(brush.name + " 涂完了 " + renderer.name);
                renderer.DrawFinish = true;
                if (onFinish != null)
                {
                    onFinish(renderer, finish);
                }
            }
        }
    }
}
