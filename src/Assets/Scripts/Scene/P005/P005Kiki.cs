/*
 * Runs a two-stage grooming scene for the kiki character: first, draggable tools paint three hair
 * layers, then accessories from a scroll list are tapped or dragged onto the character and their
 * placement is stored. gameStep drives the shared next button: at 1 it ends the hair stage, which
 * slides the tools out, writes each hair layer to a png and then calls Step2; at 2 it loads the
 * next scene. Accessory copies are cloned from children of pos_jewellery by their 1-based scroll
 * index and parented under deco. Each stored copy carries a TransformPlayerPrefsTag whose id links
 * it to its TransformPlayerPrefs record, so later drags update that record and drops on the trash
 * remove it. The finger-tip hint is stopped when a touch begins and re-activated when it ends.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scene controller built on PBaseScene's lifecycle hooks: Awake looks up the scene objects, and
/// Start begins the hair stage and wires the next button.
/// </summary>
public class P005Kiki : PBaseScene {

    [Header ("道具移动的曲线")]
    public Ease propEase = Ease.OutCubic;

    [Header ("头发道具移入前等待时间")]
    public float hairMoveWait = 0.1f;

    [Header ("头发道具移入时间")]
    public float hairMoveIn = 0.8f;

    [Header ("头发道具移出时间")]
    public float hairMoveOut = 0.8f;

    [Header ("涂头发的涂抹半径")]
    public float hairVec = 2.0f;

    GameObject tools;
    GameObject kiki;
    GameObject jewellery;
    GameObject hairProp;
    GameObject hair;
    GameObject jewelleryPos;

    /// <summary>
    /// Stage-one hint from mCenter; Step2 replaces it with the hint under layer_tools.
    /// </summary>
    FingerTip m_curFingerTip;
    UIButton mNextButton;
    /// <summary>
    /// 1 during the hair stage, 0 while the tools slide out (the next button then does nothing), 2
    /// during the accessory stage.
    /// </summary>
    int gameStep = 0;
    public const string mStrTransformPayerPrefs = "P005KikiPlayerPrefs";
    /// <summary>
    /// The three hair layers, their painters and the brush size each painter uses at rest.
    /// </summary>
    GameObject hair1, hair2, hair3;
    RendererUtil hair1T, hair2T, hair3T;
    Vector2 vec1, vec2, vec3;
    /// <summary>
    /// Particle system of the tool pressed last; OnHairTouchBegin sets it, moving plays it and
    /// touch end stops it.
    /// </summary>
    ParticleSystem onPar;

    GameObject frame;
    GameObject tipPosDown, tipPosUp;
    GameObject scroll, dragScroll;
    protected string ScrollItemPrefabpath = "Prefab/ScrollItemUtil";
    protected List<ScrollItem> ScrollItmList;
    /// <summary>
    /// Scroll item i (counted from 0) is placed at ItemOffset plus i * ItemSpace downward, so with
    /// the default 190 the third item sits 380 units below the first.
    /// </summary>
    protected Vector3 ItemOffset = Vector3.zero;
    [Header ("滚动条道具间隔")]
    public float ItemSpace = 190;
    [Header ("滚动项的缩放")]
    public float scrollItemScale = 1.0f;
    protected Vector2 ItemDragValue = new Vector2 (-20.0f, 0f);

    /// <summary>
    /// True from the touch-begin of an already placed accessory until its touch ends; only then
    /// does OnItemTouchEnd test the trash and move the trash fade.
    /// </summary>
    protected bool m_isFromDecotateTouch = false;
    GameObject deco;
    GameObject trash;
    GameObject decoDrag;

    /// <summary>
    /// Created on the first LoadPrefs call in Step2, before any accessory can be placed or saved.
    /// </summary>
    protected TransformPlayerPrefs m_tfPlayerPrefs = null;

    protected override void SuperAwake () {
        base.SuperAwake ();
        Initialize ();
    }

    protected override void SuperStart () {
        base.SuperStart ();
        GameStart ();
    }

    protected override void SuperDestroy () {
        base.SuperDestroy ();
    }

    protected override PageNumber GetPageNum () {
        return PageNumber.P005_kiki;
    }

    /// <summary>
    /// tools and kiki are looked up first because later lookups search inside them; hairProp stays
    /// hidden until HairPropMoveIn shows it.
    /// </summary>
    protected void Initialize () {
        tools = WJUtils.FindGameObjectByName (mCenter, "layer_tools");
        kiki = WJUtils.FindGameObjectByName (mCenter, "kiki");
        jewellery = WJUtils.FindGameObjectByName (tools, "frame_jewellery");
        hairProp = WJUtils.FindGameObjectByName (tools, "hairProp");
        hair = WJUtils.FindGameObjectByName (kiki, "hair");
        jewelleryPos = WJUtils.FindGameObjectByName (kiki, "pos_jewellery");
        deco = WJUtils.FindGameObjectByName (kiki, "deco");
        decoDrag = WJUtils.FindGameObjectByName (mCenter, "decoDrag");
        hairProp.SetActive (false);
        mNextButton = GameUtils.FindGameObjectByName (mBottomRight, "button_next/button_next", "/").GetComponent<UIButton> ();
    }

    /// <summary>
    /// The next-button handler is added once and branches on gameStep when pressed, so the same
    /// button serves both stages.
    /// </summary>
    protected void GameStart () {
        Step1 ();
        Common.PlaySoundEffect ("P005:vo-which-tool-will-you-use-cat");
        mNextButton.onClick.Add (new EventDelegate (() => {
            UtilSound.Button ();
            if (gameStep == 1) {
                Step1End ();
            } else if (gameStep == 2) {
                // Scene touch is turned off before the screen change so no drag starts during the
                // transition.
                SetSceneTouchEnable (false);
                SetSceneTouchEnable (false);
                ChangeScreen(delegate(){
                    GotoScene (PageNumber.P020_005kiki, "LoadingScene");
                },0f,false);
            }
        }));

        m_curFingerTip = WJUtils.FindGameObjectByName (mCenter, "FingerTip").GetComponent<FingerTip> ();
        m_curFingerTip.gameObject.SetActive (true);
        ActiveFingerTips (true);
    }

    void StopFingerTips (bool resetTime = true, bool closeUpdate = true) {
        if (m_curFingerTip) {
            m_curFingerTip.Stop (resetTime, closeUpdate);
        }
    }

    void ActiveFingerTips (bool b) {
        if (m_curFingerTip) {
            m_curFingerTip.ActiveUpdate (b, false);
        }
    }

    /// <summary>
    /// Only the first call creates the store and rebuilds decorations from it; a second call would
    /// otherwise add every saved accessory again.
    /// </summary>
    protected void LoadPrefs () {
        if (m_tfPlayerPrefs == null) {
            m_tfPlayerPrefs = new TransformPlayerPrefs (mStrTransformPayerPrefs);
            m_tfPlayerPrefs.ReadAll ();
            List<TransformPlayerPrefsStruct> prefList = m_tfPlayerPrefs.StructList;
            foreach (TransformPlayerPrefsStruct st in prefList) {
                CreateDecorateFromPlayerPrefs (st);
            }
        }
    }

    /// <summary>
    /// Records flagged IsDirty are skipped, so only clean entries produce objects.
    /// </summary>
    protected void CreateDecorateFromPlayerPrefs (TransformPlayerPrefsStruct st) {
        if (st.IsDirty == true) {
            return;
        }
        // m_tragetTag1st holds the 1-based scroll index (see SaveItemInfoOnTouchEnd), so a stored
        // 3 picks child 2 of pos_jewellery.
        GameObject decoPrefab = jewelleryPos.transform.GetChild (st.m_tragetTag1st - 1).gameObject;
        GameObject newDecoPart = Instantiate (decoPrefab, deco.transform);
        // The stored position is local to deco, which is also the parent of the new clone.
        newDecoPart.transform.localPosition = st.m_position;

        // The tag carries the record id so later drags and trash drops reach the same record.
        TransformPlayerPrefsTag playerPrefTag = newDecoPart.gameObject.AddComponent<TransformPlayerPrefsTag> ();
        playerPrefTag.ConnectTag = st.Tag;

        DragObject drag = newDecoPart.AddComponent<DragObject> ();
        // Zero touch effects keep a restored accessory from shifting or scaling when pressed.
        drag.TouchEffectPositionBy = Vector3.zero;
        drag.TouchEffectScaleBy = Vector3.zero;
        drag.OnTouchBegin += OnItemTouchBegin;
        drag.OnMoving += OnItemTouchMoing;
        drag.OnTouchEnd += OnItemTouchEnd;
    }

    protected void OnOneRenderDrawFinish (RendererUtil renderer, int level) {

    }

    protected void AutoAddCoin () {

    }

    /// <summary>
    /// Each hair layer gets a painter whose main texture is the Clean file; the texture a stroke
    /// reveals is chosen per tool in OnHairTouchBegin.
    /// </summary>
    protected void Step1 () {
        gameStep = 1;
        // 关闭头饰
        deco.SetActive (false);

        hair1 = WJUtils.FindGameObjectByName (mCenter, "hair_1");
        hair2 = WJUtils.FindGameObjectByName (mCenter, "hair_2");
        hair3 = WJUtils.FindGameObjectByName (mCenter, "hair_3");
        hair1.SetActive (true);
        hair2.SetActive (true);
        hair3.SetActive (true);

        hair1T = GameUtils.AddBehaviour<RendererUtil> (hair1);
        hair2T = GameUtils.AddBehaviour<RendererUtil> (hair2);
        hair3T = GameUtils.AddBehaviour<RendererUtil> (hair3);
        hair1T.SetMainTextureFile ("UI/Paint/Clean", false);
        hair2T.SetMainTextureFile ("UI/Paint/Clean", false);
        hair3T.SetMainTextureFile ("UI/Paint/Clean", false);

        vec1 = new Vector2 (hairVec, hairVec);
        vec2 = new Vector2 (hairVec, hairVec);
        vec3 = new Vector2 (hairVec, hairVec);
        // Each brush size is matched against hair_1's scale, so on the first call hair_1 is both
        // reference and target.
        vec1 = GameUtils.GetDrawScaleMatch (hair1T.transform.localScale, hair1T.transform.localScale, vec1);
        vec2 = GameUtils.GetDrawScaleMatch (hair1T.transform.localScale, hair2T.transform.localScale, vec2);
        vec3 = GameUtils.GetDrawScaleMatch (hair1T.transform.localScale, hair3T.transform.localScale, vec3);
        hair1T.SetDrawScale (vec1, true, true);
        hair2T.SetDrawScale (vec2, true, true);
        hair3T.SetDrawScale (vec3, true, true);

        // Invoke calls by method name, so the string must stay equal to the method's name.
        Invoke ("HairPropMoveIn", hairMoveWait);
    }

    /// <summary>
    /// The tool rack starts at local x 600 and tweens back to its scene x; touch is added only when
    /// the tween completes, so tools cannot be dragged mid-slide.
    /// </summary>
    protected void HairPropMoveIn () {
        hairProp.SetActive (true);

        Vector2 pos = hairProp.transform.localPosition;
        hairProp.transform.localPosition = new Vector2 (600, pos.y);
        hairProp.transform.DOLocalMoveX (pos.x, hairMoveIn).SetEase (propEase).OnComplete (delegate () {
            // Tags run 1, 2, 3... in child order, and OnHairTouchBegin maps tags 1 to 4 to tools,
            // so reordering hairProp's children changes what each tool paints.
            int index = 1;
            foreach (Transform tran in hairProp.transform) {
                AddPropTouch (tran.gameObject, index);
                index++;
            }
        });
    }

    protected void AddPropTouch (GameObject prop, int tag) {
        DragObject drag = prop.AddComponent<DragObject> ();
        // The tool lifts 10 units while pressed.
        drag.TouchEffectPositionBy = new Vector3 (0f, 10f, 0f);
        drag.OnTouchBegin += OnHairTouchBegin;
        drag.OnMoving += OnHairMoving;
        drag.OnTouchEnd += OnHairTouchEnd;
        drag.OnGoBack += OnHairGoBack;
        drag.Tag = tag;
    }

    /// <summary>
    /// deco is switched on before LoadPrefs so restored accessories show; Step1 had hidden it.
    /// </summary>
    protected void Step2 () {
        gameStep = 2;
        deco.SetActive (true);
        LoadPrefs ();
        jewellery.SetActive (true);
        frame = WJUtils.FindGameObjectByName (jewellery, "frame");

        scroll = WJUtils.FindGameObjectByName (jewellery, "scroll");
        dragScroll = WJUtils.FindGameObjectByName (jewellery, "dragScroll");
        trash = GameUtils.FindGameObjectByName (mCenter, "Others/trash", "/");

        m_curFingerTip = WJUtils.FindGameObjectByName (tools, "FingerTip").GetComponent<FingerTip> ();
        tipPosDown = WJUtils.FindGameObjectByName (tools, "down");
        tipPosUp = WJUtils.FindGameObjectByName (tools, "up");

        Common.PlaySoundEffect ("P005:vo-choose-hair-accessory-for-kiki-cat");
        // Only templates of type p005_jewellery_kiki become scroll items, in the dictionary's
        // enumeration order.
        Dictionary<string, ScrollItemTemplate> dic = ScrollItemTemplate.Dic ();
        ScrollItmList = new List<ScrollItem> ();
        int index = 0;
        foreach (KeyValuePair<string, ScrollItemTemplate> p in dic) {
            if (p.Value.Type == "p005_jewellery_kiki") {
                ScrollItem sItem = ScrollItem.Generate (ScrollItemPrefabpath, p.Key, scroll.transform, ItemOffset + Vector3.down * index * ItemSpace, ItemDragValue);
                ScrollItmList.Add (sItem);
                sItem.OnTouchBegin += OnItemBegin_scroll;
                sItem.OnClick += OnItemClick_scroll;
                sItem.OnMoving += OnItemMvoing_scroll;
                sItem.OnDragOut += OnItemDragOut_scroll;
                sItem.OnMoveEnd += OnItemEnd_scroll;
                sItem.OnGet += OnGoldGet;
                sItem.AfterOnMoveEndDoNothing = true;
                sItem.IsSprite = true;

                // index is bumped before it is stored, so the position uses 0, 1, 2... while
                // sItem.index is 1, 2, 3...; the first item sits at offset 0 and clones child 0.
                index++;
                sItem.index = index;

                sItem.transform.localScale = new Vector2 (scrollItemScale, scrollItemScale);
                sItem.DragOutEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                //注入外界的滚动框数据，供位置计算使用
                sItem.mMovement = scroll.GetComponent<UIScrollView> ().movement;
                sItem.mVisibleLB = tipPosDown;
                sItem.mVisibleRT = tipPosUp;
            }
        }

        WJNGUITools.ScrollViewAutoScroll (scroll.GetComponent<UIScrollView> (), 5, 0);

        m_curFingerTip.gameObject.SetActive (true);
        ActiveFingerTips (true);
        // Before each hint plays, BeforeTipPlay retargets it at a scroll item.
        m_curFingerTip.OnBeforePlay += BeforeTipPlay;

        // Dragging the scroll area pauses the hint, and releasing it re-activates the hint.
        NGUIEventDelegate dragScrollTouch = GameUtils.AddBehaviour<NGUIEventDelegate> (dragScroll);
        dragScrollTouch.OnTouchBegin += delegate (NGUIEventDelegate a) {
            StopFingerTips ();
        };
        dragScrollTouch.OnTouchEnd += delegate (NGUIEventDelegate a) {
            ActiveFingerTips (true);
        };
    }

    /// <summary>
    /// Moves the hint toward the item GameUtils.GetVisibleItem returns for the scroll.
    /// </summary>
    void BeforeTipPlay (FingerTip tip, string clipName) {
        List<ScrollItem> visible = new List<ScrollItem>();
        ScrollItem target = GameUtils.GetVisibleItem(scroll.gameObject,ref visible);
        m_curFingerTip.SetMoveToObject (target.gameObject);
    }

    /// <summary>
    /// Every tool starts a stroke on all three painters; only the pressed tool's layer gets its
    /// kiki_hair target texture and a 1.05x brush, the others get Clean. Tag 4 sets all three to
    /// Clean and keeps the brush size. onPar is taken from a child path that differs per tool.
    /// </summary>
    protected bool OnHairTouchBegin (DragObject sender) {
        StopFingerTips ();
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.Begin);
        }
        if (sender.Tag == 1) {
            hair1T.SetTargetTextureFile ("UI/p005_salon/kiki_hair_01", false);
            hair2T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair3T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair1T.SetDrawScale (vec1 * 1.05f, true, true);
            onPar = GameUtils.FindGameObjectByName (sender.gameObject, "item/item_back/smoke", "/").GetComponent<ParticleSystem> ();
        } else if (sender.Tag == 2) {
            //梳子
            hair1T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair2T.SetTargetTextureFile ("UI/p005_salon/kiki_hair_02", false);
            hair3T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair2T.SetDrawScale (vec2 * 1.05f, true, true);
            onPar = GameUtils.FindGameObjectByName (sender.gameObject, "item/star_comb", "/").GetComponent<ParticleSystem> ();
        } else if (sender.Tag == 3) {
            hair1T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair2T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair3T.SetTargetTextureFile ("UI/p005_salon/kiki_hair_03", false);
            hair3T.SetDrawScale (vec3 * 1.05f, true, true);
            onPar = GameUtils.FindGameObjectByName (sender.gameObject, "item/wind_dryer", "/").GetComponent<ParticleSystem> ();
            // The dryer sound starts on press here; OnHairMoving has no sound for tag 3.
            Common.PlaySoundEffect ("P005:wind_dryer");
        } else if (sender.Tag == 4) {
            //剪刀
            hair1T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair2T.SetTargetTextureFile ("UI/Paint/Clean", false);
            hair3T.SetTargetTextureFile ("UI/Paint/Clean", false);
            onPar = GameUtils.FindGameObjectByName (sender.gameObject, "item/hair", "/").GetComponent<ParticleSystem> ();
        }
        UtilSound.Button ();
        hair1T.OnBegin (sender, true);
        hair2T.OnBegin (sender, true);
        hair3T.OnBegin (sender, true);

        return false;
    }

    /// <summary>
    /// Each painter's OnMoving receives a callback; the loop sounds are started only when not
    /// already playing, so repeated move events do not restart them. The scissor sound can be
    /// triggered from any of the three layers.
    /// </summary>
    protected bool OnHairMoving (DragObject sender, Vector2 delta) {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.Moving);
        }
        hair1T.OnMoving (sender, delegate () {
            if (sender.Tag == 1) {
                if (!Common.IsPlaySoundEffect ("P005:machine_smoke")) {
                    Common.PlaySoundEffect ("P005:machine_smoke");
                }
            }
            if (!onPar.isPlaying) {
                onPar.Play ();
            }
            if (sender.Tag == 4) {
                if (!Common.IsPlaySoundEffect ("P005:scissor_cut")) {
                    Common.PlaySoundEffect ("P005:scissor_cut");
                }
            }
        });
        hair2T.OnMoving (sender, delegate () {
            if (sender.Tag == 2) {
                if (!Common.IsPlaySoundEffect ("P005:brush")) {
                    Common.PlaySoundEffect ("P005:brush");
                }
            }
            if (!onPar.isPlaying) {
                onPar.Play ();
            }
            if (sender.Tag == 4) {
                if (!Common.IsPlaySoundEffect ("P005:scissor_cut")) {
                    Common.PlaySoundEffect ("P005:scissor_cut");
                }
            }
        });
        hair3T.OnMoving (sender, delegate () {
            if (!onPar.isPlaying) {
                onPar.Play ();
            }
            if (sender.Tag == 4) {
                if (!Common.IsPlaySoundEffect ("P005:scissor_cut")) {
                    Common.PlaySoundEffect ("P005:scissor_cut");
                }
            }
        });

        return false;
    }

    /// <summary>
    /// Restores the pressed tool's brush to its base size and stops that tool's sound, then ends
    /// the stroke on all three painters.
    /// </summary>
    protected bool OnHairTouchEnd (DragObject sender) {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.End);
        }
        if (sender.Tag == 1) {
            hair1T.SetDrawScale (vec1, true, true);
            Common.StopSoundEffect ("P005:machine_smoke");
        } else if (sender.Tag == 2) {
            hair2T.SetDrawScale (vec2, true, true);
            Common.StopSoundEffect ("P005:brush");
        } else if (sender.Tag == 3) {
            Common.StopSoundEffect ("P005:wind_dryer");
            hair3T.SetDrawScale (vec3, true, true);
        } else if (sender.Tag == 4) {
            Common.StopSoundEffect ("P005:scissor_cut");
        }

        // onPar is checked here because it is unset when the tag matched none of 1 to 4.
        if (onPar) {
            onPar.Stop ();
        }
        hair1T.OnEnd (sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        hair2T.OnEnd (sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        hair3T.OnEnd (sender, CanvasUtil.SaveMaterialUseTexture.ALL);

        return false;
    }

    /// <summary>
    /// Once a dropped tool has returned to its place, the hint resumes.
    /// </summary>
    protected bool OnHairGoBack (DragObject sender) {
        ActiveFingerTips (true);
        return false;
    }

    /// <summary>
    /// Treated as a tap on the item.
    /// </summary>
    protected void OnGoldGet (ScrollItem sender) {
        OnItemClick_scroll (sender, null);
    }

    /// <summary>
    /// Kills running tweens and resets scale first so repeated calls do not compound; with scale 1
    /// it then goes 1 to 0.9 and back, 0.25 s each way.
    /// </summary>
    protected void ScrollItemAnimaPlay (ScrollItem sender) {
        sender.transform.DOKill ();
        sender.transform.localScale = Vector3.one * scrollItemScale;
        sender.transform.DOScale (sender.transform.localScale * 0.9f, 0.25f).SetLoops (2, LoopType.Yoyo);
    }

    /// <summary>
    /// The clone starts at the scroll item's world position with scale 0, then grows to the
    /// template's scale while flying to the template's world position in 0.5 s; dragging and saving
    /// are attached only when the flight ends.
    /// </summary>
    protected void DecoClickAppear (ScrollItem sender) {
        GameObject decoPrefab = jewelleryPos.transform.GetChild (sender.index - 1).gameObject;
        GameObject newDecoPart = Instantiate (decoPrefab, deco.transform);
        newDecoPart.transform.position = sender.transform.position;

        Vector3 rawDecoPartScale = newDecoPart.transform.localScale;
        newDecoPart.transform.localScale = new Vector2 (0, 0);
        newDecoPart.transform.DOScale (rawDecoPartScale, 0.5f);
        newDecoPart.transform.DOMove (decoPrefab.transform.position, 0.5f).SetEase (propEase).OnComplete (delegate () {
            ItemDragInit (newDecoPart, sender);
            SaveItemInfoOnTouchEnd (newDecoPart, sender);
        });
    }

    /// <summary>
    /// The clone follows the drag visual through a GameObjectAdapter, the drag visual references
    /// the clone back, and the drag visual is made fully transparent so only the clone is seen.
    /// </summary>
    protected void SetItemFollowDrag (GameObject item, GameObject dragItem, int index) {
        item.transform.position = dragItem.transform.position;
        GameObjectAdapter adapter = item.AddComponent<GameObjectAdapter> ();
        adapter.DefaultUserObjectInfo = index.ToString ();
        adapter.DefaultUserObject = dragItem;
        adapter.SetFollowDefaultKey ();
        adapter.m_followUserObject = true;

        GameObjectAdapter adapter2 = dragItem.AddComponent<GameObjectAdapter> ();
        adapter2.DefaultUserObject = item;

        GameUtils.SetAlpha (dragItem, 0);
    }

    /// <summary>
    /// Any existing DragObject is destroyed before a new one is added so handlers are not
    /// registered twice on the same object.
    /// </summary>
    protected void ItemDragInit (GameObject decoPart, ScrollItem sender) {
        if (decoPart.GetComponent<DragObject> () != null) {
            Destroy (decoPart.GetComponent<DragObject> ());
        }
        DragObject drag = decoPart.AddComponent<DragObject> ();
        if (drag.GetComponent<UISprite> () != null) {
            drag.GetComponent<UISprite> ().autoResizeBoxCollider = true;
        }

        drag.TouchEffectScaleBy = Vector3.zero;
        drag.TouchEffectPositionBy = Vector3.zero;
        drag.OnTouchBegin += OnItemTouchBegin;
        drag.OnMoving += OnItemTouchMoing;
        drag.OnTouchEnd += OnItemTouchEnd;
    }

    protected void OnItemBegin_scroll (ScrollItem sender, DragObject drag) {
        StopFingerTips ();
    }

    /// <summary>
    /// The accessory is placed only when TipsPop.Popup returns 0; any other answer places nothing.
    /// </summary>
    protected void OnItemClick_scroll (ScrollItem sender, DragObject drag) {
        ActiveFingerTips (true);
        UtilSound.Button ();
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender.mSprite.GetComponent<DragObject> (), FollowTouch.TouchType.Begin);
        }

        int answer = TipsPop.Popup (sender.gameObject, mCenter);
        if (answer == 0) {
            DecoClickAppear (sender);
            UtilSound.Encourage1 (0.4f);
        }
    }

    protected void OnItemMvoing_scroll (ScrollItem item, Vector3 collisionPos, DragObject sender) {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.Moving);
        }
    }

    /// <summary>
    /// The clone is added as the last child of deco, which is how OnItemEnd_scroll finds it again.
    /// </summary>
    protected void OnItemDragOut_scroll (ScrollItem sender, DragObject drag) {
        m_isFromDecotateTouch = false;

        GameObject decoPrefab = jewelleryPos.transform.GetChild (sender.index - 1).gameObject;
        GameObject newDecoPart = Instantiate (decoPrefab, deco.transform);
        newDecoPart.SetActive (true);
        newDecoPart.transform.position = sender.transform.position;

        GameObject dragOutItem = WJUtils.FindGameObjectByName (sender.gameObject, ScrollItem.DragItemName);
        // The drag visual is moved under decoDrag, where OnItemEnd_scroll looks it up by name to
        // destroy it.
        dragOutItem.transform.parent = decoDrag.transform;
        SetItemFollowDrag (newDecoPart, dragOutItem, sender.index);

        UtilSound.Button ();
    }

    /// <summary>
    /// Destroys the drag visual and the clone's adapter so the clone stops following. A drop over
    /// the frame slides the clone out first and attaches drag and saving after the slide; elsewhere
    /// both happen at once.
    /// </summary>
    protected bool OnItemEnd_scroll (ScrollItem sender, Vector3 collisionPos, DragObject drag) {
        ActiveFingerTips (true);
        GameObject dragItem = WJUtils.FindGameObjectByName (decoDrag, ScrollItem.DragItemName);
        Destroy (dragItem);

        GameObject decoPart = deco.transform.GetChild (deco.transform.childCount - 1).gameObject;
        Destroy (decoPart.GetComponent<GameObjectAdapter> ());
        if (!CheckItemIsInScrollScope (decoPart, sender)) {
            ItemDragInit (decoPart, sender);
            SaveItemInfoOnTouchEnd (decoPart, sender);
        }
        UtilSound.Encourage1 (0.4f);
        return true;
    }

    /// <summary>
    /// Casts a ray from the UI camera through the clone's screen point; a hit on the frame's
    /// BoxCollider tweens it to local x 260 in 0.4 s and returns true so the caller skips its own
    /// setup.
    /// </summary>
    protected bool CheckItemIsInScrollScope (GameObject decoPart, ScrollItem sender) {
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (decoPart.transform.position));
        RaycastHit[] rayHitArray = Physics.RaycastAll (ray);
        foreach (RaycastHit rayHit in rayHitArray) {
            if (rayHit.collider == frame.GetComponent<BoxCollider> ()) {
                decoPart.transform.DOLocalMoveX (260f, 0.4f).OnComplete (delegate () {
                    ItemDragInit (decoPart, sender);
                    SaveItemInfoOnTouchEnd (decoPart, sender);
                });
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Variant for accessories already placed: dragging is disabled during the 0.4 s slide, then
    /// re-enabled and the stored transform updated.
    /// </summary>
    protected bool CheckItemIsInScrollScope (GameObject decoPart) {
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (decoPart.transform.position));
        RaycastHit[] rayHitArray = Physics.RaycastAll (ray);
        foreach (RaycastHit rayHit in rayHitArray) {
            if (rayHit.collider == frame.GetComponent<BoxCollider> ()) {
                decoPart.GetComponent<DragObject> ().enabled = false;
                decoPart.transform.DOLocalMoveX (260f, 0.4f).OnComplete (delegate () {
                    decoPart.GetComponent<DragObject> ().enabled = true;
                    SaveItemDataOnEnd (decoPart);
                });
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only objects carrying a record tag are updated; others are ignored.
    /// </summary>
    protected void SaveItemDataOnEnd (GameObject deco) {
        TransformPlayerPrefsTag playerPref = deco.GetComponent<TransformPlayerPrefsTag> ();
        if (null != playerPref) {
            m_tfPlayerPrefs.NewTransform (playerPref.ConnectTag, deco);
        }
    }

    /// <summary>
    /// Builds a record from the object; sprite items store atlas, sprite and UISprite depth, others
    /// store texture and UITexture depth. The 1-based scroll index is kept so
    /// CreateDecorateFromPlayerPrefs can clone the same child, and the id from AddOne goes on the
    /// new tag.
    /// </summary>
    protected void SaveItemInfoOnTouchEnd (GameObject deco, ScrollItem sender) {
        TransformPlayerPrefsStruct playerPrefStruct = new TransformPlayerPrefsStruct (deco.gameObject);
        if (playerPrefStruct.IsDirty == false) {
            if (sender.IsSprite) {
                playerPrefStruct.m_atlasFile = sender.MainAtlasFile;
                playerPrefStruct.m_spriteFile = sender.MainSpriteFile;
                playerPrefStruct.m_depth = deco.GetComponent<UISprite> ().depth;
            } else {
                playerPrefStruct.m_textureFile = sender.MainTextureFile;
                playerPrefStruct.m_depth = deco.GetComponent<UITexture> ().depth;
            }
            playerPrefStruct.m_tragetTag1st = sender.index;
            int connectId = m_tfPlayerPrefs.AddOne (playerPrefStruct);
            deco.gameObject.AddComponent<TransformPlayerPrefsTag> ().ConnectTag = connectId;
        }
    }
    /// <summary>
    /// Shows the trash and fades it from alpha 0 to 1 over 0.2 s each time a placed accessory is
    /// pressed.
    /// </summary>
    protected bool OnItemTouchBegin (DragObject sender) {
        StopFingerTips ();
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.Begin);
        }
        UtilSound.Button ();
        m_isFromDecotateTouch = true;
        if (trash.activeSelf == false) {
            trash.SetActive (true);
        }
        trash.transform.DOKill ();
        trash.GetComponent<UIWidget> ().color = new Color (1f, 1f, 1f, 0f);
        DG.Tweening.DOTween.ToAlpha (() => trash.GetComponent<UIWidget> ().color, x => trash.GetComponent<UIWidget> ().color = x, 1f, 0.2f);
        return false;
    }

    protected bool OnItemTouchMoing (DragObject sender, Vector2 delta) {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.Moving);
        }
        return false;
    }

    /// <summary>
    /// A release over the trash, tested at UICamera.lastWorldPosition, hides the accessory and
    /// deletes its record; elsewhere the record gets the new transform unless the drop was over the
    /// frame, whose slide saves on completion. The trash then fades to 0 over 0.2 s.
    /// </summary>
    protected bool OnItemTouchEnd (DragObject sender) {
        ActiveFingerTips (true);
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject> (sender, FollowTouch.TouchType.End);
        }
        if (m_isFromDecotateTouch) {
            bool hitTrash = GameUtils.RayCastHit2D (trash.gameObject, UICamera.lastWorldPosition);

            if (hitTrash) {
                // The object is deactivated, not destroyed, so it stays under deco.
                sender.gameObject.SetActive (false);
                TransformPlayerPrefsTag playerPref = sender.gameObject.GetComponent<TransformPlayerPrefsTag> ();
                if (null != playerPref) {
                    m_tfPlayerPrefs.RemoveOne (playerPref.ConnectTag);
                }
                Common.PlaySoundEffect ("Common:droptrash");
            } else {
                if (!CheckItemIsInScrollScope (sender.gameObject)) {
                    TransformPlayerPrefsTag playerPref = sender.gameObject.GetComponent<TransformPlayerPrefsTag> ();
                    if (null != playerPref) {
                        m_tfPlayerPrefs.NewTransform (playerPref.ConnectTag, sender.gameObject);
                    }
                }
            }
            trash.transform.DOKill ();
            trash.GetComponent<UIWidget> ().color = new Color (1f, 1f, 1f, 1f);
            DG.Tweening.DOTween.ToAlpha (() => trash.GetComponent<UIWidget> ().color, x => trash.GetComponent<UIWidget> ().color = x, 0f, 0.2f);
        }
        m_isFromDecotateTouch = false;
        return true;
    }

    /// <summary>
    /// gameStep 0 makes further next presses do nothing until Step2 sets 2, and disabling tool
    /// colliders stops new strokes during the slide-out. The three png writes run while the tools
    /// move, and Step2 starts only when the slide completes.
    /// </summary>
    protected void Step1End () {
        gameStep = 0;
        StopFingerTips ();
        foreach (Transform prop in hairProp.transform) {
            BoxCollider box = prop.gameObject.GetComponent<BoxCollider> ();
            if (box) {
                box.enabled = false;
            }
        }
        hairProp.transform.DOLocalMoveX (600, hairMoveOut).SetEase (propEase).OnComplete (delegate () {
            hairProp.SetActive (false);
            Step2 ();
        });
        // Files are named by the kiki pet type path plus 1, 2 or 3 for hair_1 to hair_3.
        hair1T.SaveTexture2File (GetWriteFilePath (GameUtils.GetPetType (PetType.Kiki)) + "1.png", CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
        hair2T.SaveTexture2File (GetWriteFilePath (GameUtils.GetPetType (PetType.Kiki)) + "2.png", CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
        hair3T.SaveTexture2File (GetWriteFilePath (GameUtils.GetPetType (PetType.Kiki)) + "3.png", CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
    }

    protected void Step2End () {

    }
}
