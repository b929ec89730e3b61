/*
 * Shows a full-screen fade overlay through a prefab camera. The static ShowScreenFade creates the
 * prefab and stores the color, texture, timings and callbacks before the component's Start runs.
 * Start then sizes the child "_ScreenFade" quad and calls DoFade. With a positive time, DoFade
 * tweens the alpha from 0 to 1 over half the time, runs OnFadeComplete at full opacity, tweens
 * back to 0 and destroys the object. Otherwise it sets the color at once and only invokes the
 * callback after the wait time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 淡入/淡出类
/// 
/// 主要用于各场景切换时遮盖场景载入界面，或者用于过场效果的实现
/// （注：目前只有淡入/淡出效果）
/// </summary>

public class ScreenFade : MonoBehaviour
{
    public delegate void OnCompleteDelegate(ScreenFade fade);

    public delegate void OnPlayDelegate(ScreenFade fade);

    private Color m_fadeColor;
    private Texture2D m_texture;
    private float m_rotationZ;

    /// <summary>
    /// Total fade duration, split evenly between fading in and fading out.
    /// </summary>
    private float m_fadeTime;
    /// <summary>
    /// Delay in seconds before the completion callback.
    /// </summary>
    private float m_waitTime;

    private OnPlayDelegate m_onPlay;
    private OnCompleteDelegate m_onComplete;


    private void Awake()
    {
    }
    void Start()
    {
        DoFadeInit();
    }

    private void DoFadeInit()
    {
        var fadeObject = this.transform.Find("_ScreenFade").gameObject;
        var fadeObjectTransform = fadeObject.transform;
        if (m_texture != null)
        {
            fadeObject.GetComponent<Renderer>().material.mainTexture = m_texture;

            //调整下比例
            bool needChangeScreen = m_rotationZ == 90 || m_rotationZ == -90 || m_rotationZ == 270 || m_rotationZ == -270;
            float ratio = (float)m_texture.width / (float)m_texture.height;
            //计算1：1比例下大小
            float scaleX = (float)Screen.width / (float)m_texture.width;
            float scaleY = (float)Screen.height / (float)m_texture.height;

            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            //如果有旋转
            if (needChangeScreen)
            {
                scaleX = (float)Screen.width / (float)m_texture.height;
                scaleY = (float)Screen.height / (float)m_texture.width;
                screenWidth = Screen.height;
                screenHeight = Screen.width;
            }

            //计制作大后的物体长宽
            float width;
            float height;
            // The texture is scaled to cover the screen. For a 1024x768 texture (ratio 1.333) on
            // 1920x1080, scaleX is 1.875 and scaleY is 1.406. Width becomes 1920 and height 1440,
            // so overflowY is 180 pixels on each side.
            if (scaleX > scaleY)     //说明实际图片宽度应为Screen.width
            {
                width = screenWidth;
                height = width / ratio;
            }
            else
            {
                height = screenHeight;
                width = height * ratio;
            }

            //算出超出屏幕部分的一半
            float overflowX = (width - Screen.width) / 2;
            float overflowY = (height - Screen.height) / 2;

            // Converts the enlarged screen rectangle corners to world points, then into this
            // transform's local space. Their span becomes the quad's scale.
            Vector3 topLeft = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(-overflowX, -overflowY, 0)));
            Vector3 bottomRight = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width + overflowX, Screen.height + overflowY, 0)));

            float xPlus = bottomRight.x - topLeft.x;
            float yPlus = bottomRight.y - topLeft.y;

            fadeObjectTransform.localScale = new Vector3(xPlus, yPlus, 1);
            fadeObjectTransform.localRotation = Quaternion.Euler(0, 0, m_rotationZ);
        }
        else
        {
            fadeObject.GetComponent<Renderer>().material.mainTexture = null;
            // Without a texture, a fixed large scale is used to cover the view.
            fadeObjectTransform.localScale = new Vector3(20, 20, 1);
        }
        DoFade();
    }

    private void DoFade()
    {
        var fadeObject = this.transform.Find("_ScreenFade").gameObject;
        Color fadeColor = m_fadeColor;
        if (m_fadeTime > 0.0f)
        {
            //这样就完成了半透到全透明的循环
            fadeColor.a = 0.0f;
            fadeObject.GetComponent<Renderer>().material.color = fadeColor;

            // SetUpdate(true) makes the tween ignore Time.timeScale. OnPlay fires the play
            // callback when the fade-in starts.
            DOTween.ToAlpha(() => fadeObject.GetComponent<Renderer>().material.color, x => fadeObject.GetComponent<Renderer>().material.color = x, 1.0f, m_fadeTime / 2.0f)
            .OnPlay(() =>
            {
                OnFadePlay();
            })
            .SetUpdate(true)
            .OnComplete(() =>
            {
                OnFadeComplete();
                // The fade-out starts after the completion logic and destroys the object when it
                // ends.
                DOTween.ToAlpha(() => fadeObject.GetComponent<Renderer>().material.color, x => fadeObject.GetComponent<Renderer>().material.color = x, 0.0f, m_fadeTime / 2.0f)
                .SetUpdate(true)
                .OnComplete(Release);
            });
        }
        else //时间小于0时，直接淡出
        {
            // The color is applied with its own alpha. The object is not released on this path.
            fadeObject.GetComponent<Renderer>().material.color = fadeColor;
            StartCoroutine("DelayInvokeCallback");
        }
    }

    private void OnFadePlay()
    {
        if (m_onPlay != null)
        {
            m_onPlay(this);
        }
    }

    private void OnFadeComplete()
    {
        // Looks up the current page on the "PBase" object and stops all sound effects unless the
        // page is one of the three listed.
        string sceneName = GameObject.Find("PBase").GetComponent<PBaseScene>().QueryCurrentPage();
        if (sceneName != "P009" && sceneName != "P018" && sceneName != "P020")
        {
            WJSound2D.StopAllEffect();
        }

        if (m_onComplete != null)
        {
            // A delayed callback runs in parallel with the fade-out tween.
            if (m_waitTime > 0.0f)
            {
                StartCoroutine("DelayInvokeCallback");
            }
            else
            {
                m_onComplete(this);
            }
        }
    }

    private IEnumerator DelayInvokeCallback()
    {
        // WaitForSeconds uses scaled time, unlike the tweens.
        yield return new WaitForSeconds(m_waitTime);

        if (m_onComplete != null)
        {
            m_onComplete(this);
        }
    }

    private static ScreenFade CreateScreenFadeObject(float cameraDepth)
    {
        GameObject screenFade = Instantiate(Resources.Load("Prefab/_CameraScreenFade")) as GameObject;
        // The camera depth decides which cameras the overlay draws over; the default is 100.
        screenFade.GetComponent<Camera>().depth = cameraDepth;

        return screenFade.GetComponent<ScreenFade>();
    }

    public void Release()
    {
        Destroy(gameObject);
    }

    public static ScreenFade ShowScreenFade(Color color, float time, OnCompleteDelegate onComplete, OnPlayDelegate onPlay = null, float cameraDepth = 100f)
    {
        return ShowScreenFade(color, null, 0, time, 0.0f, onComplete, onPlay, cameraDepth);
    }

    public static ScreenFade ShowScreenFade(Color color, Texture2D texture, float rotationZ, float time, float waitTime, OnCompleteDelegate onComplete, OnPlayDelegate onPlay, float cameraDepth = 100f)
    {
        ScreenFade screenFade = CreateScreenFadeObject(cameraDepth);
        screenFade.m_fadeColor = color;
        screenFade.m_texture = texture;
        screenFade.m_rotationZ = rotationZ;
        screenFade.m_fadeTime = time;
        screenFade.m_waitTime = waitTime;
        screenFade.m_onPlay = onPlay;
        screenFade.m_onComplete = onComplete;

        return screenFade;
    }

    /// <summary>
    /// Replays the fade on an existing object. A time of -1 keeps the previous fade time, and
    /// onComplete is always replaced, even by null.
    /// </summary>
    public void ShowScreenFade(OnCompleteDelegate onComplete = null, float time = -1f)
    {
        m_onComplete = onComplete;
        if (time != -1f)
        {
            m_fadeTime = time;
        }

        DoFade();
    }
}
