/*
 * Lets the player paint on this object's mesh. A ray hit on the mesh collider gives a UV, the
 * brush texture is stamped at that point into a RenderTexture bound to the canvas material as
 * _DrawTex, and a coarse tile grid records which areas were touched. Awake creates the blank
 * texture, the RenderTexture, the tile grid and the brush material in that order, and Start clears
 * the board. Coverage queries compare filled tiles with the grid size. The save methods render the
 * canvas material's textures through a save shader into a Texture2D that the caller supplies.
 */
using UnityEngine;
using System;
using DG.Tweening;

[RequireComponent(typeof(MeshCollider))]
public class CanvasUtil : MonoBehaviour
{
    /// <summary>
    /// Raised before each stroke; a handler returning true cancels the stroke, and with several
    /// handlers only the last one's return value counts.
    /// </summary>
    public delegate bool EventOnDrawRendererBefore(CanvasUtil sender);
    public event EventOnDrawRendererBefore OnDrawRendererBefore;

    /// <summary>
    /// Selects which of the canvas material's textures Save2Texture binds to the save material:
    /// Traget binds _TargetTex, Draw binds _DrawTex, TragetAndDraw binds both, and ALL adds
    /// _MainTex as well.
    /// </summary>
    public enum SaveMaterialUseTexture
    {
        Traget,
        Draw,
        TragetAndDraw,
        ALL
    }
    public const string mCanvasCleanEffectSaveShader = "Custom/CanvasCleanEffectSave";
    public const string mCanvasDrawColorShader = "Custom/CanvasDrawColorEffect";

    protected Vector2 mTileLocationSize=new Vector2(0,0);

    protected string mSaveTextureShader = CanvasUtil.mCanvasCleanEffectSaveShader;

    public RenderTexture mRenderTexture;

    public int TextureWith=256;

    public int TextureHeigth=256;
    public int FillTileSpace = 50;
    public float FillRate = 1;
    public string PaintShader = "LBShader/Draw Texture";
    public Color ClearColor = new Color(0, 0, 0, 0);

    protected Texture mNoneTexture;
    protected Material mPaintMat;

    protected int mFillNumU;
    protected int mFillNumV;
    /// <summary>
    /// One flag per tile, stored row by row with v as the row, so index = v * mFillNumU + u;
    /// mCurFillCount counts the true entries.
    /// </summary>
    protected bool[] mFillSign;
    protected int mCurFillCount;

    protected Material mCanvasMaterial;

    private Renderer renderer;
    
    public Texture PaintBrush;

    public Material CanvasMaterial
    {
        set
        {
            mCanvasMaterial = value;
            // Binding _DrawTex here needs mRenderTexture, which exists only after Awake; a
            // material set earlier is rebound by CreateBoard.
            mCanvasMaterial.SetTexture("_DrawTex",mRenderTexture);
            mCanvasMaterial.SetFloat("_BeginDraw",1.0f);
        }
        get
        {
            return mCanvasMaterial;
        }
    }

    public Material PaintMaterial
    {
        get
        {
            return mPaintMat;
        }
    }

    public Renderer Renderer
    {
        get
        {
            // Looks the MeshRenderer up on every access and also stores it in the field.
            return  renderer = this.gameObject.GetComponent<MeshRenderer>();
        }
    }

    public int FillCount
    {
        get
        {
            return mCurFillCount;
        }
    }
    public string SaveTextureShader
    {
        get { return mSaveTextureShader; }
        set { mSaveTextureShader = value; }
    }

    void Awake()
    {
        CreateNoneTexture();
        CreateBoard();
        CreateFilledSign();
        SetPaintBrushShader(PaintShader);
    }
	// Use this for initialization
	void Start () {
        Clear();
	}

    void OnDestroy()
    {
        // Release frees the GPU memory and Destroy removes the objects; the brush material is
        // owned by this component too.
        mRenderTexture.Release();
        UnityEngine.Object.Destroy(mRenderTexture);
        UnityEngine.Object.Destroy(mPaintMat);
        mNoneTexture = null;
        mRenderTexture = null;
    }
    protected void CreateFilledSign()
    {
        // Integer division: 256 / 50 gives 5 tiles per axis, 25 in all, each 0.2 of the UV range.
        mFillNumU = TextureWith / FillTileSpace;
        mFillNumV = TextureHeigth / FillTileSpace;
        mFillSign = new bool[mFillNumU * mFillNumV];
        for (int i=0;i<mFillSign.Length;i++)
        {
            mFillSign[i] = false;
        }
        
        mTileLocationSize = new Vector2(1.0f/ mFillNumU, 1.0f / mFillNumV);
    }
    protected void CreateNoneTexture()
    {
        mNoneTexture = Resources.Load<Texture>("Textures/none_texture");
        // A brush assigned in the inspector is kept; only a missing one is loaded from Resources.
        if (PaintBrush==null)
        {
            PaintBrush = Resources.Load<Texture>("UI/Paint/Brush");
        }
    }
    protected void CreateBoard()
    {
        mRenderTexture = new RenderTexture(TextureWith, TextureHeigth, 16, RenderTextureFormat.ARGB32);
        mRenderTexture.Create();
        // Covers a canvas material assigned before Awake, whose _DrawTex could not be bound yet.
        if (mCanvasMaterial!=null)
        {
            mCanvasMaterial.SetTexture("_DrawTex", mRenderTexture);
        }
    }

    protected void ClearTexture(RenderTexture rtt,Color color)
    {
        // The previously active RenderTexture is saved and restored afterwards, so drawing here
        // leaves other rendering unaffected.
        RenderTexture tmp = RenderTexture.active;
        RenderTexture.active = rtt;
        GL.PushMatrix();
        // With top at 0 the origin is the top-left corner, measured in pixels of the target.
        GL.LoadPixelMatrix(0, rtt.width, rtt.height, 0);
        // A temporary material tinted with the clear colour draws the blank texture over the whole
        // target and is destroyed afterwards.
        Material mat = new Material(Shader.Find("LBShader/CoverDest"));
        mat.color = color;
        Graphics.DrawTexture(new Rect(0, 0, rtt.width, rtt.height),mNoneTexture,mat);
        GL.PopMatrix();
        RenderTexture.active = tmp;
        UnityEngine.Object.Destroy(mat);
    }
    protected void RenderToTexture(RenderTexture dest,Texture src,Vector2 posInPixel,Color color,Vector2 scale)
    {
        Vector2 _size;
        _size.x = scale.x * src.width;
        _size.y = scale.y * src.height;
       
        RenderTexture tmp = RenderTexture.active;
        mPaintMat.color = color;
        RenderTexture.active = dest;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, dest.width, dest.height, 0);
        // The brush is centred on posInPixel: a 64x64 brush at scale (0.5,0.5) placed at (140,18)
        // draws the rect (124,2,32,32).
        Graphics.DrawTexture(new Rect(posInPixel.x - _size.x /2.0f, posInPixel.y- _size.y / 2.0f, _size.x, _size.y), src, mPaintMat);
        GL.PopMatrix();
        RenderTexture.active = tmp;
    }

    public void SetDefaultCanvasMaterial()
    {
        CanvasMaterial = this.gameObject.GetComponent<Renderer>().material;
    }

    public void SetPaintBrushShader(string name)
    {
        // The old brush material is destroyed before it is replaced, so repeated calls keep only
        // one material.
        UnityEngine.Object.Destroy(mPaintMat);
        mPaintMat = new Material(Shader.Find(name));
    }


    public bool DrawPoint(Vector3 worldPos,Color color,Vector2 scale)
    {   
        // The ray starts at the main camera and passes through worldPos; RaycastAll then reports
        // every collider along it, not only the first.
        Ray ray = new Ray(Camera.main.transform.position, (worldPos- Camera.main.transform.position).normalized);
        return DrawPoint(ray,color,scale);
    }
 
    public bool DrawPoint(Ray ray, Color color, Vector2 scale)
    {
        RaycastHit[] hitList;

        bool isHit = false;
        hitList = Physics.RaycastAll(ray);
        for (int j=0;j<hitList.Length;j++)
        {
            MeshCollider mesh = hitList[j].collider as MeshCollider;
            // textureCoord is only meaningful for a non-convex MeshCollider, and only hits on this
            // object's own collider count.
            if (mesh != null && mesh.gameObject==this.gameObject && mesh.convex==false)
            {
                //开始绘制动画前，
                if ((OnDrawRendererBefore == null) || (!OnDrawRendererBefore(this)))
                {   
                    isHit = true;
                    Vector2 uv = hitList[j].textureCoord;
                    // UV v grows upward while the pixel matrix grows downward, hence 1 - uv.y: uv
                    // (0.55, 0.93) on 256x256 stamps at (140.8, 17.9).
                    RenderToTexture(mRenderTexture, PaintBrush, new Vector2(uv.x * TextureWith, (1 - uv.y) * TextureHeigth), color, scale);
                    // The tile uses the raw UV; with 5x5 tiles, uv (0.55, 0.93) gives u 2, v 4 and
                    // tag 22, and Min stops uv 1.0 from indexing tile 5.
                    int u  = Mathf.Min((int)(uv.x / mTileLocationSize.x), mFillNumU - 1);
                    int v = Mathf.Min((int)(uv.y / mTileLocationSize.y), mFillNumV - 1);
                    int tag = v * mFillNumU + u;
                    // Only the first stroke in a tile raises the count, so repainting a tile does
                    // not add to coverage.
                    if (!mFillSign[tag])
                    {
                        mFillSign[tag] = true;
                        mCurFillCount++;
                    }
                    Debug.DrawLine(ray.origin, hitList[j].point, Color.red, 1);
                }
            }
        }
        return isHit;
    }

    public bool IsFinishDraw()
    {
        Debug.Log("Draw Rate:" + (mCurFillCount * 1.0f / mFillSign.Length));
        // Ratio of touched tiles: 20 of 25 gives 0.8, so the default FillRate of 1 needs every
        // tile.
        return  ((mCurFillCount * 1.0f / mFillSign.Length)>=FillRate);
    }
    public bool IsFinishDraw(float passingRate)
    {
        Debug.Log("Draw Rate:" + (mCurFillCount * 1.0f / mFillSign.Length));
        return ((mCurFillCount * 1.0f / mFillSign.Length) >= passingRate);
    }

    public float GetDrawPercentage()
    {   
        return mCurFillCount * 1.0f / mFillSign.Length;
    }

    public void BlendToTarget()
    {
        if (mCanvasMaterial != null)
        {
            mCanvasMaterial.SetFloat("_IsBlendToTarget", 1.0f);
        }
     }

    public void Clear()
    {
        // Clears both pixels and coverage; ClearDrawRender below clears only the pixels and keeps
        // the count.
        if (mRenderTexture)
        {
            ClearTexture(mRenderTexture, ClearColor);
        }
        if (mFillSign!=null)
        {
            for (int i = 0; i < mFillSign.Length; i++)
            {
                mFillSign[i] = false;
            }
        }
        mCurFillCount =0;
    }

    public void ClearDrawRender()
    {
        if (mRenderTexture)
        {
            ClearTexture(mRenderTexture, ClearColor);
        }
    }
    public void SetTargetTexture(string path)
    {
        if (mCanvasMaterial != null)
        {
            mCanvasMaterial.SetTexture("_TargetTex", Resources.Load<Texture>(path));
        }
    }

    public void SetMainTexture(string path)
    {
        if (mCanvasMaterial!=null)
        {
            mCanvasMaterial.SetTexture("_MainTex", Resources.Load<Texture>(path));
        }
    }
    //保存结果到Texture，Material类中用_MainTex,_DrawTex,_TragetTex三张图做渐变裁剪，
    //这里_MainTex是结束时候显示的图片，这边是nonetexture，_DrawTex用于实际绘制看到的样子,_TargetTex的渐变也是根据这个
    public void SaveResultToTexture(ref Texture2D savedTexture)
    {
        // Requires CanvasMaterial to be set and to have a _MainTex, whose size decides the render
        // size; unlike Save2Texture, this binds all three textures and does not GL.Clear the
        // target.
        Material saveMat = new Material(Shader.Find(mSaveTextureShader));
        saveMat.SetTexture("_MainTex", mCanvasMaterial.GetTexture("_MainTex"));
        saveMat.SetTexture("_TargetTex", mCanvasMaterial.GetTexture("_TargetTex"));
        saveMat.SetTexture("_DrawTex", mCanvasMaterial.GetTexture("_DrawTex"));
        saveMat.SetFloat("_BeginDraw",1.0f);

        Texture mainTexture = mCanvasMaterial.GetTexture("_MainTex");
        RenderTexture tmp = RenderTexture.active;
        // The temporary target takes the size of _MainTex; the blank texture is drawn first with a
        // transparent cover material, then _MainTex through the save material.
        RenderTexture rtt = new RenderTexture(mainTexture.width, mainTexture.height, 16, RenderTextureFormat.ARGB32);
        rtt.Create();
        RenderTexture.active = rtt;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, rtt.width, rtt.height, 0);
        Material mat = new Material(Shader.Find("LBShader/CoverDest"));
        mat.color = new Color(0,0,0,0);
        Graphics.DrawTexture(new Rect(0, 0, mainTexture.width, mainTexture.height), mNoneTexture, mat);
        Graphics.DrawTexture(new Rect(0, 0, mainTexture.width, mainTexture.height), mainTexture, saveMat);
        GL.PopMatrix();

        Texture2D resultTexture = savedTexture;
        // ReadPixels copies from the active RenderTexture into the caller's texture at (0,0), so
        // savedTexture must be at least as large as _MainTex; Apply uploads the copy.
        resultTexture.ReadPixels(new Rect(0, 0, rtt.width, rtt.height), 0, 0);
        resultTexture.Apply();
        RenderTexture.active = tmp;

        rtt.Release();

        UnityEngine.Object.Destroy(rtt);
        UnityEngine.Object.Destroy(saveMat);
        UnityEngine.Object.Destroy(mat);
    }

    /// <summary>
    /// 将保存结果到Texture，Material中保存的3量图做渐变裁减，而_MainTex中保存的图绘制到Texture保存的图上
    /// </summary>
    /// <param name="savedTexture">需要保存的Texture</param>
    /// <param name="useTexture">保存时使用的贴图组合</param>
    public void Save2Texture(ref Texture2D savedTexture,SaveMaterialUseTexture useTexture = SaveMaterialUseTexture.TragetAndDraw)
    {
        Material saveMat = new Material(Shader.Find(mSaveTextureShader));

        // Only the layers that useTexture chooses are copied from the canvas material; the others
        // keep the save shader's default values.
        if (useTexture==SaveMaterialUseTexture.ALL)
        {
            saveMat.SetTexture("_MainTex", mCanvasMaterial.GetTexture("_MainTex"));
        }
        if (useTexture == SaveMaterialUseTexture.Traget ||
           useTexture == SaveMaterialUseTexture.TragetAndDraw ||
           useTexture == SaveMaterialUseTexture.ALL)
        {
            saveMat.SetTexture("_TargetTex", mCanvasMaterial.GetTexture("_TargetTex"));
        }
        if (useTexture == SaveMaterialUseTexture.Draw ||
            useTexture == SaveMaterialUseTexture.TragetAndDraw ||
            useTexture == SaveMaterialUseTexture.ALL)
        {
            saveMat.SetTexture("_DrawTex", mCanvasMaterial.GetTexture("_DrawTex"));
        }
        // _BeginDraw is set only for the default save shader; any other SaveTextureShader gets no
        // value for it here.
        if (mSaveTextureShader == CanvasUtil.mCanvasCleanEffectSaveShader)
        {
            saveMat.SetFloat("_BeginDraw", 1.0f);
        }

        Texture mainTexture = mCanvasMaterial.GetTexture("_MainTex");
        RenderTexture tmp = RenderTexture.active;
        RenderTexture rtt = new RenderTexture(mainTexture.width, mainTexture.height, 16, RenderTextureFormat.ARGB32);
        rtt.Create();
        RenderTexture.active = rtt;
        // Clears colour to transparent and keeps depth before the two draws.
        GL.Clear(false, true, Color.clear);
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, rtt.width, rtt.height, 0);
        Material mat = new Material(Shader.Find("LBShader/CoverDest"));
        mat.color = new Color(0, 0, 0, 0);
        Graphics.DrawTexture(new Rect(0, 0, mainTexture.width, mainTexture.height), mNoneTexture, mat);
        Graphics.DrawTexture(new Rect(0, 0, mainTexture.width, mainTexture.height), mainTexture, saveMat);
        GL.PopMatrix();

        Texture2D resultTexture = savedTexture;
        resultTexture.ReadPixels(new Rect(0, 0, rtt.width, rtt.height), 0, 0);
        resultTexture.Apply();
        RenderTexture.active = tmp;

        rtt.Release();

        UnityEngine.Object.Destroy(rtt);
        UnityEngine.Object.Destroy(saveMat);
        UnityEngine.Object.Destroy(mat);
    }
   
    
}
