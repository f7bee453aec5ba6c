/*
 * Builds and runs the in-level screen. InitLayout looks up the background, the boss layer and the
 * top, bottom and skip panels. It also registers game-event and client handlers, fits the board
 * container to the screen and records the root's resting position. After that, events drive the
 * screen: refresh shows the character base and the water effect, winning shows the skip panel, and
 * reaching five moves left shows a bird. Shake and vertical moves offset the root from its resting
 * position, and tutorial events lift the goal area into the tutorial layer and back. OnDestroy
 * removes the same handlers and releases the top and bottom panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

namespace IxroLia {
public class GamePlayPanel : BaseUIPanel
{
    public GameBottomPanel gameDownPanel;
    public GameTopPanel gameTopPanel;
    public GameSkipPanel gameSkipPanel; 
    public Image gameBG;
    public GameObject black; 
    public GameObject characterBase;
    public Image characterOutline;
    public GameObject characterLayer;
    public GameObject waterEffect;
    public GameObject fiveStepBird; 
    
    //对话使用角色
    TopCharacter topCharacter;
    /// <summary>
    /// Root position recorded once in InitLayout. MoveYTo replaces only its y, and the shake tween
    /// returns to it.
    /// </summary>
    Vector3 initPos;

    public GameObject gameContainer;
    /// <summary>
    /// The sibling index that OnRaiseGoalLayer saves before moving the goal background, and that
    /// OnDecriseGoalLayer restores.
    /// </summary>
    int topPanelIndex;
    Transform tempTrans;
    protected override void OnInit()
    {
        InitLayout(); 
        
    }

    protected  void InitLayout()
    {
        gameContainer = GetGameObjectByPath("GamePlay");

        gameBG = GetUIComponentByPath<Image>("BGLayer/Background"); 

        black = GetGameObjectByPath("BGLayer/Bg");

        characterBase = GetGameObjectByPath("BossLayer/character");

        characterOutline = GetUIComponentByPath<Image>("BossLayer/outline");

        characterLayer = GetGameObjectByPath("BossLayer");
        
        gameTopPanel = Make<GameTopPanel>("UILayer/TopPanel");

        gameDownPanel = Make<GameBottomPanel>("UILayer/BottomPanel");

        gameSkipPanel = Make<GameSkipPanel>("UILayer/SkipPanel");
        // The skip panel starts hidden and is shown when the game is won.
        gameSkipPanel.gameObject.SetActive(false);

        waterEffect = GetGameObjectByPath("BGLayer/Nixiangqipan");
        fiveStepBird = GetGameObjectByPath("UILayer/FiveStep_Bird"); 

        GetSelf().AddComponent<SafeAreaPanel>();

        // The hint hand is set up only for level 1 or below.
        if (SceneData.Instance.level <= 1)
        {
            LevelTipManager.Instance.InitHand(gameContainer.transform.Find("Effect/fingureGo"));
        }

        GameEventManager.Instance.RegitsterEvent(GameEvent.PLAY_Refresh,OnRefreshUI);
        GameEventManager.Instance.RegitsterEvent(GameEvent.PLAY_StartShake,StartShake);
        GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_WinGame,OnWinGame);
        GameEventManager.Instance.RegitsterEvent(GameEvent.GAME_BgShow,ShowBg); 
        GameEventManager.Instance.RegitsterEvent(GameEvent.Guidance_RaiseGoalLayer, OnRaiseGoalLayer);
        GameEventManager.Instance.RegitsterEvent(GameEvent.Guidance_DecriseGoalLayer, OnDecriseGoalLayer);
        GameEventManager.Instance.RegitsterEvent(GameEvent.PLAY_EscPress, OnEscPress);
        GameEventManager.Instance.RegitsterEvent(GameEvent.Game_DoMoveLeft, OnMoveLeftUpdate);
        GameEventManager.Instance.RegitsterEvent(GameEvent.Tutorial_HideLayer, OnSkipHide);
        GameEventManager.Instance.RegitsterEvent(GameEvent.Game_SetCharacterAnim, OnSetCharacterAnim);
        Singleton.Instance.AddClientHandler<float>(UIEventDefine.GamePlayMoveY, MoveYTo);

        // Hidden until a PLAY_Refresh event shows it.
        characterBase.gameObject.SetActive(false);

        FixContainerPos();
        // Because MoveYTo builds each position from this stored value, repeated moves never
        // accumulate.
        initPos = mRoot.transform.localPosition;
        Singleton.Instance.AddClientHandler<int>(UIEventDefine.HartRedPoint, OnRefreshRedPoind); 
    }

    void OnRefreshRedPoind(int ctsId)
    {
        // Only this id triggers a request for ad item info; other ids are ignored.
        if (ctsId == 1642)
        {
            var itemRequest = SingletonBase<ADAddItemManager>.Instance.RequestADItemInfo();
            MsgSender.Instance.Send(itemRequest, false);
        }
    }

    public void MoveYTo(float y)
    {
        var pos = initPos;
        pos.y = y;
        mRoot.transform.localPosition = pos;
    }

    public void InitCharacter()
    {
        if (!LevelManager.Instance.IsBossLevel())
        {
            topCharacter = new TopCharacter();
            // This local shadows the tempTrans field, so the goal-layer bookkeeping is left
            // unchanged.
            var tempTrans = characterBase.transform;
            if (tempTrans.childCount > 0)
            {
                // Only the first child is destroyed, immediately, before the new character loads
                // into the same transform.
                var item = characterBase.transform.GetChild(0);
                if (item != null)
                {
                    GameObject.DestroyImmediate(item.gameObject);
                }
            }
            
            topCharacter.Load();
            topCharacter.Init(tempTrans);
        }
    }

    void OnWinGame(int param)
    {
        gameDownPanel.HidenAll();
        gameSkipPanel.gameObject.SetActive(true);
        gameSkipPanel.DoAnim(); 
    }

    void ShowBg(int param)
    {
        // Param 1 shows the dark backdrop; any other value hides it.
        black.SetActive(param == 1); 
    }

    protected  void StartShake(int time)
    {
        // Duration grows by 0.01 s per unit of time, so 50 gives 1.5 s. The shake uses strength
        // 50, vibrato 10 and randomness 90, and on completion the root snaps back to initPos.
        mRoot.transform.DOShakePosition(1 + time * 0.01f, 50, 10, 90, false, true).SetEase(Ease.OutQuad).OnComplete(()=>
        {
            mRoot.transform.localPosition = initPos;
        });
    }

    protected override void OnShow(object param = null)
    {
        
    }

    public void ChangeBG()
    {
        // 4.26改为根据当前类型判断是否是boss关卡
        if (SceneData.Instance.levelType == LevelType.Boss)
        {
            // Only boss levels swap the background; other levels keep the current one.
            UITool.ChangeJPGImage(gameBG, "game_bg_02.jpg");
        }
    }

    void OnRefreshUI(int param)
    {
        FixContainerPos();
        characterBase.gameObject.SetActive(true);
        LevelManager.Instance.SetBossBase(characterBase);
        ScreenPosManager.Instance.InitBossHurtPos(characterBase.transform);
        // The water effect is on only in the Up fall mode.
        if (SceneData.Instance.fallMode == FallMode.Up)
        {
            waterEffect.SetActive(true);
        }
        else
        {
            waterEffect.SetActive(false);
        }

        // With param 1 on a boss level the top character is dropped, which stops its per-frame
        // updates and animation changes.
        if (param == 1 && LevelManager.Instance.IsBossLevel())
        {
            topCharacter = null;
        }
    }

    /// <summary>
    /// Compares the value from GetCurScreenPre with 750/1334 (about 0.562). Above that threshold,
    /// the container is scaled by the ratio, clamped to at least 0.9, and raised by 250 times the
    /// lost scale: 0.6 gives scale 0.937 and y about 15.7, while 0.75 clamps to 0.9 and gives y 25.
    /// At or below the threshold, y starts at 0 and, once the ratio exceeds 1.1, drops by 30 times
    /// the ratio: 0.5 gives 1.124 and y about -33.7. Boss levels are lowered 10 more in both
    /// branches.
    /// </summary>
    void FixContainerPos()
    {
        //固定容器缩进
        float fixLargePercent = 750.0f / 1334.0f;
        float largePercent = ScreenPosManager.Instance.GetCurScreenPre();
        if (largePercent > fixLargePercent)
        {
            //适应大屏幕
            float scalePercent = fixLargePercent / largePercent;

            if (scalePercent < 0.9f) scalePercent = 0.9f;
            gameContainer.transform.localScale = Vector3.one * scalePercent;
            scalePercent = 1 - scalePercent;
            float posY = 250 * scalePercent;

            if (LevelManager.Instance.IsBossLevel())
            {
                //根据美术需求进行修改，这里下移10个像素点
                posY = posY - 10;
            }
            gameContainer.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, posY, 0);
        }
        else
        {
            float posY = 0;
            
            //根据美术需求进行修改，这里下移10个像素点
            if (LevelManager.Instance.IsBossLevel())
            {
                posY = posY - 10;
            }
            float tempValue = fixLargePercent / largePercent;
            if (tempValue > 1.1f)
            {
                posY -= 30 * tempValue;
            }
            gameContainer.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, posY, 0);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEventManager.Instance.UnRegisterEvent(GameEvent.PLAY_Refresh,OnRefreshUI);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_BgShow,ShowBg); 
        GameEventManager.Instance.UnRegisterEvent(GameEvent.PLAY_StartShake,StartShake);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.GAME_WinGame,OnWinGame);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.Guidance_RaiseGoalLayer, OnRaiseGoalLayer);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.Guidance_DecriseGoalLayer, OnDecriseGoalLayer);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.PLAY_EscPress, OnEscPress);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.Game_DoMoveLeft, OnMoveLeftUpdate);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.Tutorial_HideLayer, OnSkipHide);
        GameEventManager.Instance.UnRegisterEvent(GameEvent.Game_SetCharacterAnim, OnSetCharacterAnim);
        Singleton.Instance.RemoveClientHandler<float>(UIEventDefine.GamePlayMoveY, MoveYTo);

        // The top and bottom panels are destroyed explicitly and their references cleared.
        gameTopPanel.OnDestory();
        gameTopPanel = null;
        gameDownPanel.OnDestory();
        gameDownPanel = null;

        Singleton.Instance.RemoveClientHandler<int>(UIEventDefine.HartRedPoint, OnRefreshRedPoind);
    }


    public void ShowSlowly()
    {
    }

    void OnSetCharacterAnim(int param)
    {
        if (topCharacter != null)
        {
            topCharacter.SetState(param);
        }
    }

    public override void OnFrameUpdate(float delta)
    {
        base.OnFrameUpdate(delta);
        // The character is updated each frame only while it exists and the level is not a boss
        // level.
        if (topCharacter != null && !LevelManager.Instance.IsBossLevel())
        {
            topCharacter.Update();
        }
    }

    void OnEscPress(int param)
    {
        // Esc closes the top dialog first. Only if no dialog was closed does the bottom panel get
        // the key, and its result is otherwise ignored.
        if (mUIManager.CloseTopDialog())
        {
            return;
        }

        if (gameDownPanel.OnEscPress())
        {
            return;
        }
    }

    void OnMoveLeftUpdate(int param)
    {
        var move = LevelManager.Instance.moveLeft;
        // Acts when exactly five moves remain. The activeSelf check keeps a second event during
        // the bird's display from starting another one.
        if (move == 5 && !LevelManager.Instance.gameEnd && !fiveStepBird.activeSelf)
        {
            TaskManager.Instance.CreateTask(PlayBirdShow());
            GameEventManager.Instance.Fire(GameEvent.Game_SetCharacterAnim, 5);

        }
    }

    IEnumerator PlayBirdShow()
    {
        yield return TaskManager.Instance.GetWaitForSecond(0.02f);
        // Re-checked after the short wait, since the game may have ended in between.
        if (LevelManager.Instance.gameEnd)
            yield break;
        // The bird is visible for 1.35 s.
        fiveStepBird.SetActive(true);
        yield return TaskManager.Instance.GetWaitForSecond(1.35f); 
        fiveStepBird.SetActive(false);

    }

	void OnSkipHide(int param)
	{
		gameSkipPanel.gameObject.SetActive(false);
	}

	void OnRaiseGoalLayer(int tempParam)
	{
        // Without an active tutorial nothing is moved, and tempTrans keeps its previous value.
        if (TutorialDataManager.currentTutorial == null)
        {
            return;
        }
        tempTrans = gameTopPanel.goalBg.transform;
        topPanelIndex = tempTrans.GetSiblingIndex();
        tempTrans.SetParent( TutorialPanel.Instance.tutorialForcePart.goalParent);
        // SetParent keeps world scale by default, so localScale is reset to one afterwards.
        tempTrans.localScale = Vector3.one;
	}

	void OnDecriseGoalLayer(int tempParam)
	{
		// Relies on OnRaiseGoalLayer having run first; it puts the transform back under the top
		// panel at the saved sibling index.
		tempTrans.SetParent(gameTopPanel.gameObject.transform);
		tempTrans.SetSiblingIndex(topPanelIndex);
	}

    void OnRaiseIconSpineLayer(int tempParam)
    {
        if (TutorialPanel.Instance == null)
        {
            return;
        }
    }

    void OnDecriseIconSpineLayer(int tempParam)
    {
        
    }

    public Transform GetBossOutline()
    {
        return characterOutline.transform; 
    }

    public void EnterTutorialBossState()
    {
        // Adds a Canvas that overrides sorting on the Tutorial layer at order -2.
        // ExitTutorialBossState removes it by destroying that Canvas.
        var canvas = characterLayer.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerName = "Tutorial";
        canvas.sortingOrder = -2; 
    }

    public void ExitTutorialBossState()
    {
        var canvas = characterLayer.GetComponent<Canvas>();
        GameObject.Destroy(canvas);
    }
    
}
}
