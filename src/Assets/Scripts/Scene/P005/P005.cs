/*
 * Drives a page showing the two pets with the decorations and hair that were saved on their own
 * pages. On awake it finds the pet parts, makes both bodies tappable, rebuilds saved decorations
 * from two TransformPlayerPrefs stores, and swaps in hair textures read from each pet page's
 * writable folder. Update runs a hint timer that keeps re-showing a finger tip over one of the
 * pets. A body tap hides the tip, disables both body colliders and restarts that timer. JumpKiki
 * and JumpFifi perform the transitions, and the Kiki route checks a lock first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// P005 的场景切换
/// </summary>
public class P005 :PBaseScene {

    protected override void SuperAwake() {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart() {
        base.SuperStart();
        GameStart();
    }

    protected override void SuperDestroy() {
        base.SuperDestroy();
    }
    protected override PageNumber GetPageNum() {
        return PageNumber.P005;
    }


    private GameObject kiki;
    private GameObject fifi;

    private GameObject kikiBody;
    private GameObject fifiBody;

    private GameObject kiki_jewelleryPos;
    private GameObject fifi_jewelleryPos;

    private GameObject kiki_deco;
    private GameObject fifi_deco;

    private FingerTip fingerTip;
    private GameObject gameIcon;

    /// <summary>
    /// Each store is created and read once, lazily in LoadPrefs, under the key in the matching
    /// constant below.
    /// </summary>
    protected TransformPlayerPrefs kiki_tfPlayerPrefs;
    protected TransformPlayerPrefs fifi_tfPlayerPrefs;
    protected const string kiki_TransformPayerPrefs = "P005KikiPlayerPrefs";
    protected const string fifi_TransformPayerPrefs = "P005FifiPlayerPrefs";

    /// <summary>
    /// Seconds since the hint was last shown or a body was tapped; Update compares it with 2.9.
    /// </summary>
    protected float dt;

    protected void Initialize() {

        kiki = WJUtils.FindGameObjectByName(mCenter, "kiki");
        fifi = WJUtils.FindGameObjectByName(mCenter, "fifi");

        kikiBody = WJUtils.FindGameObjectByName(kiki, "body");
        fifiBody = WJUtils.FindGameObjectByName(fifi, "body");

        kiki_jewelleryPos = WJUtils.FindGameObjectByName(kiki, "pos_jewellery");
        fifi_jewelleryPos = WJUtils.FindGameObjectByName(fifi, "pos_jewellery");

        kiki_deco = WJUtils.FindGameObjectByName(kiki, "kiki_deco");
        fifi_deco = WJUtils.FindGameObjectByName(fifi, "fifi_deco");

        gameIcon = GameUtils.FindGameObjectByName(mTopLeft, "gameIcon/gameIcon");
        // The hint starts visible, and Finger later moves it between two fixed positions.
        fingerTip = WJUtils.FindGameObjectByName(mCenter, "FingerTip_kiki").GetComponent<FingerTip>();
        fingerTip.gameObject.SetActive(true);

        // Tapping either body hides the hint and disables both body colliders, so after one tap
        // neither pet reacts to further taps on this visit. Resetting dt makes Update wait another
        // 2.9 s before it shows the hint again.
        kikiBody.gameObject.AddComponent<NGUIEventDelegate>().OnSingleClick += delegate (NGUIEventDelegate sender) {

            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }

            Common.PlaySoundEffect("P005:sound_cat2");
            fingerTip.gameObject.SetActive(false);
            kikiBody.GetComponent<BoxCollider>().enabled = false;
            fifiBody.GetComponent<BoxCollider>().enabled = false;
            dt = 0;
        };
        // This handler sits on a separately added delegate component and only forwards drag
        // movement to the touch follower.
        kikiBody.gameObject.AddComponent<NGUIEventDelegate>().OnMoving += delegate (NGUIEventDelegate sender) {
            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
            }
        };


        fifiBody.gameObject.AddComponent<NGUIEventDelegate>().OnSingleClick += delegate (NGUIEventDelegate sender) {

            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }

            Common.PlaySoundEffect("P005:sound_dog2");
            fingerTip.gameObject.SetActive(false);
            kikiBody.GetComponent<BoxCollider>().enabled = false;
            fifiBody.GetComponent<BoxCollider>().enabled = false;

            dt = 0;
        };
        fifiBody.gameObject.AddComponent<NGUIEventDelegate>().OnMoving += delegate (NGUIEventDelegate sender) {
            if (mFollowTouchControl){
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
            }
        };

        // Saved decorations and hair are restored after the handlers are wired, before the first
        // frame runs.
        LoadPrefs();

        InitKikiHair();
        InitFifiHair();

    }

    protected void JumpKiki() {
        // If a lock exists under kiki and is not purchased, the player goes to its store page
        // instead. With no lock object, the check is skipped and the Kiki page opens.
        LockAdapter gameLock = this.GetUnderAnchorComponent<LockAdapter>("kiki/lock", AnchorType.Center);
        if (gameLock && !gameLock.IsPurchased()) {
            ChangeScreen(delegate () {
                GotoScene(gameLock.m_storePageNumber);
            });
            return;
        }

        ChangeScreen(delegate () { GotoScene("p005_kiki"); });
    }

    protected void JumpFifi() {
        ChangeScreen(delegate () { GotoScene("p005_fifi"); });
    }
    
    protected void Update() {

        // Once dt passes 2.9 and the hint animation is idle, Finger shows the hint again and the
        // count restarts. Hints are therefore at least 2.9 s apart and never start while the
        // previous animation still plays.
        dt += Time.deltaTime;
        if(dt > 2.9f) {

            if (!fingerTip.m_animation.isPlaying){
                Finger();
                dt = 0;
            }
        }

    }


    protected void Finger() {
        // With int arguments, Random.Range excludes the upper bound, so tag is 1 or 2 with equal
        // odds. A 1 puts the hint at x -179 and a 2 at x 212, both at y -94.
        int tag = Random.Range(1, 3);
        if (tag == 1) {
            fingerTip.gameObject.SetActive(true);
            fingerTip.transform.localPosition = new Vector2(-179, -94);
        } else {
            fingerTip.gameObject.SetActive(true);
            fingerTip.transform.localPosition = new Vector2(212, -94);
        }
    }


    protected void LoadPrefs() {

        // The null checks make each store load once per scene instance. ReadAll(true) fills
        // StructList, and each entry is handed to the matching create method.
        if (kiki_tfPlayerPrefs == null){
            kiki_tfPlayerPrefs = new TransformPlayerPrefs(kiki_TransformPayerPrefs);
            kiki_tfPlayerPrefs.ReadAll(true);
            List<TransformPlayerPrefsStruct> st = kiki_tfPlayerPrefs.StructList;

            foreach(TransformPlayerPrefsStruct item in st) {
                Kiki_CreateItemFromPlayerPrefs(item);
            }
        }

        if (fifi_tfPlayerPrefs == null){
            fifi_tfPlayerPrefs = new TransformPlayerPrefs(fifi_TransformPayerPrefs);
            fifi_tfPlayerPrefs.ReadAll(true);
            List<TransformPlayerPrefsStruct> st = fifi_tfPlayerPrefs.StructList;

            foreach (TransformPlayerPrefsStruct item in st) {
                Fifi_CreateItemFromPlayerPrefs(item);
            }
        }

    }

    protected void Kiki_CreateItemFromPlayerPrefs(TransformPlayerPrefsStruct st) {
        // Entries flagged dirty are skipped and produce no clone.
        if (st.IsDirty) {
            return;
        }

        // m_tragetTag1st is a 1-based index into the children of pos_jewellery: a saved 3 clones
        // the third child (index 2). A value of 0 or above the child count makes GetChild throw.
        GameObject decoPrefab = kiki_jewelleryPos.transform.GetChild(st.m_tragetTag1st - 1).gameObject;
        GameObject decoPart = GameObject.Instantiate(decoPrefab, kiki_deco.transform);

        decoPart.transform.localPosition = st.m_position;
        decoPart.GetComponent<UIWidget>().depth = st.m_depth;

        // The tag component carries the saved entry's Tag onto the clone, which links the object
        // back to its record.
        TransformPlayerPrefsTag tag = decoPart.gameObject.AddComponent<TransformPlayerPrefsTag>();
        tag.ConnectTag = st.Tag;
    }

    protected void Fifi_CreateItemFromPlayerPrefs(TransformPlayerPrefsStruct st) {
        // Same rebuild as for Kiki, using Fifi's store entries, template children and deco parent.
        if (st.IsDirty) {
            return;
        }

        GameObject decoPrefab = fifi_jewelleryPos.transform.GetChild(st.m_tragetTag1st - 1).gameObject;
        GameObject decoPart = GameObject.Instantiate(decoPrefab, fifi_deco.transform);

        decoPart.transform.localPosition = st.m_position;
        decoPart.GetComponent<UIWidget>().depth = st.m_depth;

        TransformPlayerPrefsTag tag = decoPart.gameObject.AddComponent<TransformPlayerPrefsTag>();
        tag.ConnectTag = st.Tag;
    }

    private GameObject kiki_hair_1;
    private GameObject kiki_hair_2;
    private GameObject kiki_hair_3;

    private GameObject fifi_hair_1;
    private GameObject fifi_hair_2;
    private GameObject fifi_hair_3;

    protected void InitKikiHair() {
        // Each hair piece is switched on, then its texture is replaced by a PNG from the writable
        // folder of the P005_kiki page. The file name is the pet type string followed by 1, 2 or
        // 3. When GetTexture returns null, the Unity object test fails and the piece keeps the
        // texture it already had.
        GameObject hair = WJUtils.FindGameObjectByName(kiki, "hair");
        kiki_hair_1 = WJUtils.FindGameObjectByName(hair, "hair_1");
        kiki_hair_2 = WJUtils.FindGameObjectByName(hair, "hair_2");
        kiki_hair_3 = WJUtils.FindGameObjectByName(hair, "hair_3");

        kiki_hair_1.SetActive(true);
        kiki_hair_2.SetActive(true);
        kiki_hair_3.SetActive(true);

        UITexture kiki_hair_1_uiTexture = kiki_hair_1.GetComponent<UITexture>();
        UITexture kiki_hair_2_uiTexture = kiki_hair_2.GetComponent<UITexture>();
        UITexture kiki_hair_3_uiTexture = kiki_hair_3.GetComponent<UITexture>();

        string type = GameUtils.GetPetType(PetType.Kiki);
        string kiki_hair_1_dataPath = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_kiki))+ "/" + type + "1.png";
        string kiki_hair_2_dataPath = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_kiki)) + "/" + type + "2.png";
        string kiki_hair_3_dataPath = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_kiki)) + "/" + type + "3.png";
        Texture2D kiki_hair_1_texture2D = GameUtils.GetTexture(kiki_hair_1_dataPath);
        Texture2D kiki_hair_2_texture2D = GameUtils.GetTexture(kiki_hair_2_dataPath);
        Texture2D kiki_hair_3_texture2D = GameUtils.GetTexture(kiki_hair_3_dataPath);

        if (kiki_hair_1_texture2D) {
            kiki_hair_1_uiTexture.mainTexture = kiki_hair_1_texture2D;
        }
        if (kiki_hair_2_texture2D){
            kiki_hair_2_uiTexture.mainTexture = kiki_hair_2_texture2D;
        }
        if (kiki_hair_3_texture2D){
            kiki_hair_3_uiTexture.mainTexture = kiki_hair_3_texture2D;
        }
    }

    protected void InitFifiHair() {
        // Mirrors InitKikiHair, using Fifi's hair objects, pet type and the P005_fifi folder.
        GameObject hair = WJUtils.FindGameObjectByName(fifi, "hair");
        fifi_hair_1 = WJUtils.FindGameObjectByName(hair, "hair_1");
        fifi_hair_2 = WJUtils.FindGameObjectByName(hair, "hair_2");
        fifi_hair_3 = WJUtils.FindGameObjectByName(hair, "hair_3");

        fifi_hair_1.SetActive(true);
        fifi_hair_2.SetActive(true);
        fifi_hair_3.SetActive(true);

        UITexture fifi_hair_1_uiTexture = fifi_hair_1.GetComponent<UITexture>();
        UITexture fifi_hair_2_uiTexture = fifi_hair_2.GetComponent<UITexture>();
        UITexture fifi_hair_3_uiTexture = fifi_hair_3.GetComponent<UITexture>();

        string type = GameUtils.GetPetType(PetType.Fifi);
        string fifi_hair_1_dataPath = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_fifi)) + "/" + type + "1.png";
        string fifi_hair_2_dataPath = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_fifi)) + "/" + type + "2.png";
        string fifi_hair_3_dataPath = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_fifi)) + "/" + type + "3.png";
        Texture2D fifi_hair_1_texture2D = GameUtils.GetTexture(fifi_hair_1_dataPath);
        Texture2D fifi_hair_2_texture2D = GameUtils.GetTexture(fifi_hair_2_dataPath);
        Texture2D fifi_hair_3_texture2D = GameUtils.GetTexture(fifi_hair_3_dataPath);

        if (fifi_hair_1_texture2D){
            fifi_hair_1_uiTexture.mainTexture = fifi_hair_1_texture2D;
        }
        if (fifi_hair_2_texture2D){
            fifi_hair_2_uiTexture.mainTexture = fifi_hair_2_texture2D;
        }
        if (fifi_hair_3_texture2D){
            fifi_hair_3_uiTexture.mainTexture = fifi_hair_3_texture2D;
        }
    }

    protected void GameStart() {
        Common.PlaySoundEffect("P005:vo-lets-change-kikis-and-fifis-hairstyles");
    }

}
