/*
 * Runs the on-screen tutorial overlay: black masks, a pointing hand, a dialog, a click-catching
 * receive image, a block image, and parent transforms that steps move real UI into so it draws
 * above the masks. A tutorial entity is stored in TutorialDataManager.currentTutorial, handed this
 * part through Init(this) and advanced through Next or by clicks on the receive image. The step
 * classes in the other files drive the overlay by calling the Show, Hide, Enter and Exit methods
 * here through their tutorialManager. OnInit builds the overlay children and subscribes to the
 * start-tutorial event, and OnDestroy unsubscribes. RemoveCurrentTutorial hides the overlay,
 * clears the current tutorial and then runs the closed callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialForcePart : IxroLia.UIComponent.GameUIComponent
    {
        public TutorialDialogPanel dialogPanel;
        public TutorialBlackNone blackNoneImage;
        public TutorialBlackBack blackCombineImage;
        public TutorialBlackMaskGoal blackGoalMaskImage;
        public GameObject receiveImage;
        public GameObject blockImage;
        /// <summary>
        /// Gates OnReceiveImageBtnClicked. EnterReceiveNextState sets it and ExitReceiveNextState
        /// clears it. EnterReceiveShowState shows the image but leaves this flag alone, so the
        /// image then catches clicks without advancing the tutorial.
        /// </summary>
        public bool receiveCanClicked;
        /// <summary>
        /// Gates Next. While it is false, every Next call returns at once, including the one made
        /// from Init.
        /// </summary>
        public bool cellCanClicked = true;
        public GameObject fingureParent;
        public Animator fingureAnim;
        public Transform cellsParent;
        public Transform itemsParent;
        public Transform goalParent;
        public Transform chestParent;
        public Transform bunbleParent;
        public Transform elementParent;
        public TutorialEleUIPart eleUIPart;
        public TutorialSendLifeUIPart infiniteLifeParent;
        /// <summary>
        /// Two independent slots filled by SetClosedCallBack and emptied by ExcuteClosedCallBack.
        /// </summary>
        System.Action tutorialClosedCallBack0;
        System.Action tutorialClosedCallBack1;
        /// <summary>
        /// Holds only the instance from the latest ShowBossPrefab call.
        /// </summary>
        GameObject bossPrefab;
        protected override void OnInit()
        {
            base.OnInit();
            // raycastTarget is forced on so the image catches taps. The Exit call must come after
            // the lookup because it uses receiveImage.
            receiveImage = GetGameObjectByPath("receiveImage");
            receiveImage.GetComponent<Image>().raycastTarget = true;
            ExitReceiveNextState();
            blockImage = GetGameObjectByPath("blockImage");
            blockImage.GetComponent<Image>().raycastTarget = true;
            ExitBlockState();
            cellsParent = GetGameObjectByPath("cellParent").transform;
            itemsParent = GetGameObjectByPath("itemParent").transform;
            chestParent = GetGameObjectByPath("chestParent").transform;
            bunbleParent = GetGameObjectByPath("bunbleParent").transform;
            goalParent = GetGameObjectByPath("goalParent").transform;
            infiniteLifeParent = Make<TutorialSendLifeUIPart>("infiniteLifeParent/TutorialSendLifeUIPart");
            infiniteLifeParent.gameObject.SetActive(false);
            fingureParent = GetGameObjectByPath("fingureGo");
            fingureParent.SetActive(false);
            fingureAnim = GetUIComponentByPath<Animator>("fingureGo/hand");

            // Sibling indexes 5 to 8 fix the draw order of the overlay pieces. In Unity UI later
            // siblings draw on top, so the dialog at index 8 covers every mask.
            GameObject itemPrefab = AssetBundleManager.GetInstance().LoadAsset("TutorialBlackBack.prefab") as GameObject;
            GameObject item = GameObject.Instantiate(itemPrefab);
            item.transform.SetParent(this.gameObject.transform, false);
            item.transform.SetSiblingIndex(5);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            blackCombineImage = Make<TutorialBlackBack>(item);
            blackCombineImage.gameObject.SetActive(false);


            GameObject itemPrefab2 = AssetBundleManager.GetInstance().LoadAsset("TutorialBlackNone.prefab") as GameObject;
            GameObject item2 = UITool.CreateAndSetParent(itemPrefab2, gameObject.transform);
            item2.transform.SetSiblingIndex(6);
            item2.transform.localPosition = Vector3.zero;
            item2.transform.localScale = Vector3.one;
            blackNoneImage = Make<TutorialBlackNone>(item2);
            blackNoneImage.gameObject.SetActive(false);

            GameObject itemPrefab3 = AssetBundleManager.GetInstance().LoadAsset("TutorialBlackMaskGoal.prefab") as GameObject;
            GameObject item3 = UITool.CreateAndSetParent(itemPrefab3, gameObject.transform);
            item3.transform.SetSiblingIndex(7);
            item3.transform.localPosition = Vector3.zero;
            item3.transform.localScale = Vector3.one;
            blackGoalMaskImage = Make<TutorialBlackMaskGoal>(item3);
            blackGoalMaskImage.gameObject.SetActive(false);

            GameObject itemPrefab4 = AssetBundleManager.GetInstance().LoadAsset("TutorialDialogPanel.prefab") as GameObject;
            GameObject item4 = UITool.CreateAndSetParent(itemPrefab4, gameObject.transform);
            item4.transform.SetSiblingIndex(8);
            item4.transform.localPosition = Vector3.zero;
            item4.transform.localScale = Vector3.one;
            dialogPanel = Make<TutorialDialogPanel>(item4);
            dialogPanel.gameObject.SetActive(false);

            // A tap on the receive image reaches OnReceiveImageBtnClicked, which advances only
            // while receiveCanClicked is true.
            EventTriggerListener.BindClicked(receiveImage.gameObject, OnReceiveImageBtnClicked);
            
            // Subscribed to the start-tutorial statistics event. OnDestroy removes the same
            // handler.
            GameEventManager.Instance.RegitsterEvent(GameEvent.Statistics_StartTutorial, ShowTutorialForSpecial);
            // The part starts hidden. The Show and Enter methods that need it visible activate the
            // whole object again.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the current tutorial even when it is null, so Init(null) clears it. Only a non-null
        /// tutorial is bound to this part and advanced once.
        /// </summary>
        public void Init(TutorialEntityBase tutorial)
        {
            TutorialDataManager.currentTutorial = tutorial;
            if (TutorialDataManager.currentTutorial != null)
            {
                TutorialDataManager.currentTutorial.Init(this);
                Next();
            }
        }

        /// <summary>
        /// An index other than 0 or 1 is ignored. A second call for the same slot replaces the
        /// earlier callback.
        /// </summary>
        public void SetClosedCallBack(System.Action callBack,int index = 0)
        {
            if (index == 0)
            {
                tutorialClosedCallBack0 = callBack;
            }else if (index == 1)
            {
                tutorialClosedCallBack1 = callBack;
            }
        }

        public void EnterReceiveNextState()
        {
            receiveImage.SetActive(true);
            receiveCanClicked = true;
        }

        public void ExitReceiveNextState()
        {
            receiveImage.SetActive(false);
            receiveCanClicked = false;
        }

        public void EnterReceiveShowState()
        {
            receiveImage.SetActive(true);
        }

        public void ExitReceieveShowState()
        {
            receiveImage.SetActive(false);
        }

        /// <summary>
        /// Activates the whole part first because blockImage is its child and would not show while
        /// the parent is inactive.
        /// </summary>
        public void EnterBlockState()
        {
            gameObject.SetActive(true);
            blockImage.SetActive(true);
        }

        public void ExitBlockState()
        {
            blockImage.SetActive(false);
        }

        public void SetCellCanClicked(bool clicked)
        {
            cellCanClicked = clicked;
        }

        /// <summary>
        /// clickedCell and forced go to the tutorial unchanged. Nothing happens while cells are not
        /// clickable or no tutorial is set.
        /// </summary>
        public void Next(CellEntity clickedCell = null,bool forced = false)
        {
            if (!cellCanClicked)
            {
                return;
            }

            if (TutorialDataManager.currentTutorial != null)
            {
                TutorialDataManager.currentTutorial.Next(clickedCell,forced);
            }
        }
        public void OnReceiveImageBtnClicked(GameObject go)
        {
            if (!receiveCanClicked)
            {
                return;
            }

            if (TutorialDataManager.currentTutorial != null)
            {
                TutorialDataManager.currentTutorial.Next();
            }
        }
        public void ShowBlackWithNone()
        {
            gameObject.SetActive(true);
            blackNoneImage.ShowBlackWithNone();
        }

        public void HideBlackWithNone()
        {
            blackNoneImage.HideBlackWithNone();
        }

        /// <summary>
        /// cellIndexArray is a flat list of x,y pairs. For example, {3,3,4,3,5,3} means cells
        /// (3,3), (4,3) and (5,3). Pairs with no cell are skipped. After the sort, the first entry
        /// is the cell with the highest Y, and dialogPos is that cell's world position raised by
        /// 0.2.
        /// </summary>
        public void ShowBlackWithCells(int[] cellIndexArray,out Vector3 dialogPos)
        {
            gameObject.SetActive(true);
            blackCombineImage.ShowBlackWithCells(cellIndexArray);
            CellEntity cell;

            List<CellEntity> cells = new List<CellEntity>();
            for (int i = 0;i< cellIndexArray.Length;i+=2)
            {
                cell = LevelEntityManager.Instance.GetCellEntityByPos(cellIndexArray[i], cellIndexArray[i + 1]);
                if (cell == null)
                {
                    continue;
                }
                cells.Add(cell);
            }

            cells.Sort(SortRuleForYPos);
            CellEntity maxYCell = LevelEntityManager.Instance.GetCellEntityByPos(cells[0].curCell.X, cells[0].curCell.Y);
            dialogPos = maxYCell.transform.position + new Vector3(0,0.2f,0);
        }
        /// <summary>
        /// Puts the larger curCell.Y first, so the sort is in descending Y order.
        /// </summary>
        int SortRuleForYPos(CellEntity a,CellEntity b)
        {
            if (a.curCell.Y > b.curCell.Y)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public void HideBlackWithCells()
        {
            blackCombineImage.HideBlackWithCells();
        }

        /// <summary>
        /// Unlike the other masks, the goal mask's GameObject is also switched on and off here and
        /// in HideBlackWithGoal.
        /// </summary>
        public void ShowBlackWithGoal(Transform goal,bool isSelf = true)
        {
            gameObject.SetActive(true);
            blackGoalMaskImage.ShowBlackWithGoal(goal,isSelf);
            blackGoalMaskImage.gameObject.SetActive(true);
        }

        public void HideBlackWithGoal()
        {
            blackGoalMaskImage.HideBlackWithGoal();
            blackGoalMaskImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only fires the event with argument 0. Listeners elsewhere draw the highlights.
        /// </summary>
        public void ShowGoalHighlights()
        {
            GameEventManager.Instance.Fire<int>(GameEvent.UI_Goal_ShowLightImage, 0);
        }

        public void HideGoalHighlights()
        {
            GameEventManager.Instance.Fire<int>(GameEvent.UI_Goal_HideLightImage, 0);
        }

        /// <summary>
        /// pos is an x,y cell coordinate. If no cell is found, an error with both coordinates is
        /// logged and no hand is shown. Otherwise the hand sits at local (36,40) scaled to 0.8.
        /// </summary>
        public void ShowFingerAnimation(int[] pos)
        {
            CellEntity cell = LevelEntityManager.Instance.GetCellEntityByPos(pos[0], pos[1]);
            if (cell == null)
            {
                Logger.LogError(string.Format("没有找到x={0} y={1}的格子", pos[0], pos[1]));
                return;
            }
            ShowFingerAnimation(cell.transform.position, new Vector3(36, 40, 0), Vector3.one * 0.8f);
        }

        /// <summary>
        /// Resets the hand's rotation to zero, which undoes any flip a step applied earlier to
        /// fingureAnim.
        /// </summary>
        public void ShowFingerAnimation(Vector3 parentPos,Vector3 handLocalPos,Vector3 handLocalScale)
        {
            fingureParent.SetActive(true);
            fingureParent.transform.position = parentPos;
            fingureAnim.transform.localPosition = handLocalPos;
            fingureAnim.transform.localEulerAngles = Vector3.zero;
            fingureAnim.transform.localScale = handLocalScale;
        }

        /// <summary>
        /// Places the hand by anchored position and resets scale. Rotation is left as it is, so an
        /// earlier flip stays.
        /// </summary>
        public void ShowFingerAnimation(Vector3 parentPos, Vector3 anchorPos)
        {
            fingureParent.SetActive(true);
            fingureParent.transform.position = parentPos;
            fingureAnim.GetComponent<RectTransform>().anchoredPosition = anchorPos;
            fingureAnim.transform.localScale = Vector3.one;
        }
        /// <summary>
        /// Returns without touching anything when no hand animator has been assigned yet.
        /// </summary>
        public void HideFingerAnimation()
        {
            if(fingureAnim == null)
            {
                return;
            }
            fingureParent.SetActive(false);
        }

        /// <summary>
        /// The position is applied to the panel's transform and also passed to the panel's own
        /// ShowDialog.
        /// </summary>
        public void ShowDialog(Vector3 pos,string message,bool force = false ,bool showTip = true)
        {
            gameObject.SetActive(true);
            dialogPanel.gameObject.SetActive(true);
            dialogPanel.gameObject.transform.localPosition = pos;
            dialogPanel.ShowDialog(pos , message,force, showTip);
        }

        public void HideDialog()
        {
            dialogPanel.gameObject.SetActive(false);
        }
        /// <summary>
        /// 0 starts the special-prop tutorial and 1 starts the combine-prop tutorial. Any other
        /// value only shows the overlay, with no tutorial.
        /// </summary>
        private void ShowTutorialForSpecial(int tempParam)
        {
            gameObject.SetActive(true);
            if (tempParam == 0)
            {
                Init(TutorialDataManager.GetTutorialForSpecialProp());
            }else if (tempParam == 1)
            {
                Init(TutorialDataManager.GetTutorialForCombineProp());
            }
        }
        /// <summary>
        /// Each call instantiates a new copy under goalParent. HideBossPrefab only reaches the most
        /// recent copy.
        /// </summary>
        public void ShowBossPrefab()
        {
            GameObject itemPrefab = AssetBundleManager.GetInstance().LoadAsset("TutorialBossPart.prefab", typeof(GameObject)) as GameObject;
            bossPrefab = UITool.CreateAndSetParent(itemPrefab, goalParent);
        }
        public void HideBossPrefab()
        {
            bossPrefab.SetActive(false);
        }

        /// <summary>
        /// OnInit does not assign elementParent or eleUIPart, so both must already be set. The
        /// panel pops from scale 0.1 up to 1.2 over 0.3 s, then settles to 1 over 0.1 s, 0.4 s in
        /// all.
        /// </summary>
        public void ShowElementPrefab()
        {
            SoundManager.Instance.Play(SoundType.Game_Star_AppearNewProp);
            gameObject.SetActive(true);
            elementParent.gameObject.SetActive(true);
            eleUIPart.Refresh();
            RectTransform trans = elementParent.GetComponent<RectTransform>();
            trans.localScale = Vector3.one * 0.1f;
            Sequence seq = DOTween.Sequence();
            seq.Append(trans.DOScale(1.2f, 0.3f).SetEase(Ease.InSine));
            seq.Append(trans.DOScale(1f, 0.1f).SetEase(Ease.InSine)).OnComplete(() =>
            {

                seq = null;
            });
        }

        public void HideElementPrefab()
        {
            elementParent.gameObject.SetActive(false);
        }
        
        public void ShowInfiniteLifePrefab()
        {
            gameObject.SetActive(true);
            infiniteLifeParent.gameObject.SetActive(true);
            infiniteLifeParent.OnShow();
        }

        public void HideInfiniteLifePrefab()
        {
            infiniteLifeParent.gameObject.SetActive(false);
        }

        /// <summary>
        /// The return value of GetTutorialForOnce is not used. The next lines work on
        /// TutorialDataManager.currentTutorial, which must hold a TutorialOnceBase at that point or
        /// the cast fails.
        /// </summary>
        public void ShowLevelTutorial(Transform levelBtn,ETutorialOnceType onceType)
        {
            gameObject.SetActive(true);
            TutorialDataManager.GetTutorialForOnce(onceType);
            // Init(this) comes before ShowLevelTutorial because raising the button reads
            // tutorialManager.chestParent.
            TutorialDataManager.currentTutorial.Init(this);
            ((TutorialOnceBase)TutorialDataManager.currentTutorial).ShowLevelTutorial(levelBtn);
            Next();
        }

        public void OnDestroy()
        {

            GameEventManager.Instance.UnRegisterEvent(GameEvent.Statistics_StartTutorial, ShowTutorialForSpecial);
        }

        /// <summary>
        /// Only the block and receive images are reset one by one. Masks, the hand and the dialog
        /// are hidden only through the part's own deactivation. The current tutorial is cleared
        /// before the callbacks run, so a callback that starts a new tutorial through Init keeps
        /// it.
        /// </summary>
        public void RemoveCurrentTutorial()
        {
            blockImage.SetActive(false);
            receiveCanClicked = false;
            receiveImage.SetActive(false);
            this.gameObject.SetActive(false);
            TutorialDataManager.currentTutorial = null;
            ExcuteClosedCallBack();
        }

        /// <summary>
        /// Slot 1 runs before slot 0. Each slot is cleared before its call, so each callback fires
        /// at most once.
        /// </summary>
        public void ExcuteClosedCallBack()
        {
            if (tutorialClosedCallBack1 != null)
            {
                // The slot is copied and emptied before the call. A callback that registers a new
                // callback in its own slot therefore keeps it for the next close.
                System.Action callBack1 = tutorialClosedCallBack1;
                tutorialClosedCallBack1 = null;
                callBack1();
            }
            if (tutorialClosedCallBack0 != null)
            {
                System.Action callBack0 = tutorialClosedCallBack0;
                tutorialClosedCallBack0 = null;
                callBack0();
            }
            
        }
    }
}
