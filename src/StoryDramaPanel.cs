/*
 * Plays one group of story dialogue. OnShow picks the group from the item count of
 * EItemType.Level, resets the panel and starts the first line. Each tap on the black background
 * then either advances to the next line or, if the current line is still animating, completes it
 * at once. A line first tweens both portraits to their configured scales, then parents the dialog
 * bubble under the speaker's icon and types the text out. The shared sequence field marks a line
 * as in progress until typing finishes; EndDialog fades the panel out, hides it and fires the
 * closed callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class StoryDramaPanel : BaseUIPanel
    {
        private CanvasGroup canvasGroup;
        private Image skipBtn;
        private Image leftIcon;
        private Image rightIcon;
        private RectTransform dialogParent;
        private Text dialogRealDes;
        private Text dialogTempDes;
        private ContentSizeFitter dialogSizeFitter;
        private RectTransform downArrowRect;
        private RectTransform roleLeft;
        private RectTransform roleRight;
        private Text dialogRoleName;
        private Image blackBg;
        private Image arrow;

        #region 剧情相关
        //当前播放第几个对白
        private int curPlayIndex;
        private StoryDramaGroupData groupData;
        private Action closedCallBack;
        /// <summary>
        /// Non-null from the start of a line until its typewriter finishes. OnBlackBgBtnClicked
        /// reads it to choose between advancing and completing the current line.
        /// </summary>
        private Sequence sequence;
        /// <summary>
        /// Seconds for the portrait scale tweens. typeWritterTime is the typing duration in
        /// seconds, the same for every line whatever its length.
        /// </summary>
        private float duringTimeScale = .2f;
        private float typeWritterTime = 1.8f;
        #endregion
        protected override void OnInit()
        {
            canvasGroup = GetSelf().GetComponent<CanvasGroup>();
            skipBtn = GetUIComponentByPath<Image>("skipBtn");

            roleLeft = this.GetUIComponentByPath<RectTransform>("glass/role_left");
            leftIcon = this.GetUIComponentByPath<Image>("glass/role_left/icon");
            roleRight = this.GetUIComponentByPath<RectTransform>("glass/role_right");
            rightIcon = this.GetUIComponentByPath<Image>("glass/role_right/icon");
            dialogParent = this.GetUIComponentByPath<RectTransform>("dialogParent");
            dialogRealDes = this.GetUIComponentByPath<Text>("dialogParent/realDes");
            dialogTempDes = this.GetUIComponentByPath<Text>("dialogParent/tempDes");
            dialogSizeFitter = dialogTempDes.GetComponent<ContentSizeFitter>();
            dialogRoleName = this.GetUIComponentByPath<Text>("dialogParent/name");
            blackBg = this.GetUIComponentByPath<Image>("bg");
            arrow = this.GetUIComponentByPath<Image>("dialogParent/arrow");
            downArrowRect = this.GetUIComponentByPath<RectTransform>("dialogParent/bottom");


            EventTriggerListener.BindClicked(blackBg.gameObject, OnBlackBgBtnClicked);
            EventTriggerListener.BindClicked(skipBtn.gameObject, EndDialog);


        }

        protected override void OnShow(object param = null)
        {
            // The item count doubles as the group id, clamped to at least 1: a count of 0 shows
            // group 1, and a count of 3 shows group 3.
            int index = Bag.Inst.GetItemCount(EItemType.Level);
            if (index <= 0)
            {
                index = 1;
            }
            var data = StoryDramaManager.Instance;
           

            groupData = StoryDramaManager.Instance.GetGroupData(index);
            ResetInitState();
            OnBlackBgBtnClicked(null);
            canvasGroup.DOFade(1, 1);

        }
        private void OnBlackBgBtnClicked(GameObject go)
        {
            if (sequence == null)
            {
                curPlayIndex++;
            }

            if (curPlayIndex >= groupData.GetGroupData().Count)
            {
                EndDialog(null);
                return;
            }
            // Pulls the bubble back from whichever icon held it and hides it until the new line
            // places it again.
            dialogParent.SetParent(GetSelf().transform);
            dialogParent.localScale = Vector3.one;
            dialogParent.gameObject.SetActive(false);
            dialogRealDes.text = "";
            var oneData = groupData.GetGroupData()[curPlayIndex];
            SetRoleState(oneData);
            // Passing sequence != null selects the instant path exactly when a line was still
            // playing.
            StartDialog(oneData, sequence != null);

        }

        /// <summary>
        /// 新的对白开始，immediately为true时直接显示完整对白
        /// </summary>
        private void StartDialog(StoryDramaOneData oneData, bool immediately = false)
        {
            // Stops any running typewriter so it cannot keep writing into the cleared text.
            dialogRealDes.DOKill(false);
            dialogRealDes.text = "";
            if (immediately)
            {
                sequence = null;
                roleLeft.transform.localScale = Vector3.one * oneData.role0Scale;
                roleRight.transform.localScale = Vector3.one * oneData.role1Scale;
                dialogParent.gameObject.SetActive(true);
                // rolePos 1 anchors the bubble to the left icon; any other value uses the right
                // icon.
                Transform oldParent = oneData.rolePos == 1 ? leftIcon.transform : rightIcon.transform;
                dialogParent.SetParent(oldParent);
                dialogParent.localPosition = new Vector3(0, 0, 0);
                TextFitDialog(oneData.roleDialog);
                dialogRealDes.text = oneData.roleDialog;
                dialogRoleName.text = oneData.roleName;
                DownArrowEnabled(true);
            }
            else
            {
                DownArrowEnabled(false);
                sequence = DOTween.Sequence();
                //第一句话
                if (curPlayIndex == 0)
                {
                    // On the first line the portraits snap to their scales and the sequence holds
                    // no tweens, so the dialog appears without a scale animation.
                    roleLeft.transform.localScale = Vector3.one * oneData.role0Scale;
                    roleRight.transform.localScale = Vector3.one * oneData.role1Scale;
                }
                else
                {
                    switch (oneData.rolePos)
                    {
                        //1代表在roleLeft说话
                        case 1:
                            sequence.Append(roleLeft.DOScale(oneData.role0Scale, duringTimeScale).SetEase(Ease.OutCubic));
                            // Insert at 0 runs the right portrait's tween alongside the left one.
                            // The transition therefore lasts duringTimeScale seconds rather than
                            // twice that.
                            sequence.Insert(0, roleRight.DOScale(oneData.role1Scale, duringTimeScale).SetEase(Ease.OutCubic));
                            break;
                        case 2:
                            sequence.Append(roleLeft.DOScale(oneData.role0Scale, duringTimeScale).SetEase(Ease.OutCubic));
                            sequence.Insert(0, roleRight.DOScale(oneData.role1Scale, duringTimeScale).SetEase(Ease.OutCubic));
                            break;
                    }
                }

                sequence.OnComplete(() =>
                {
                    //基于目前的一个效果，先延时再开始显示dialog而不是同时显示dialog和人物动画
                    dialogParent.gameObject.SetActive(true);
                    Transform oldParent = oneData.rolePos == 1 ? leftIcon.transform : rightIcon.transform;
                    dialogParent.SetParent(oldParent);
                    dialogParent.localPosition = new Vector3(0, 0, 0);
                    TextFitDialog(oneData.roleDialog);

                    // The third argument enables rich text for the typed string. Only when typing
                    // completes is the line marked finished and the down arrow shown.
                    dialogRealDes.DOText(oneData.roleDialog, typeWritterTime, true).OnComplete(() =>
                     {
                         sequence = null;
                         DownArrowEnabled(true);
                     });
                    dialogRoleName.text = oneData.roleName;

                });
            }
        }

        /// <summary>
        /// Measures the line count by laying the text out in the temp Text, whose ContentSizeFitter
        /// sets its height, then dividing that height by the font size and truncating. Example: a
        /// height of 100 at font size 32 gives 3 lines. Only 1 to 3 lines change the spacing and
        /// position of the real text; other counts keep the previous settings. Returns its input
        /// unchanged.
        /// </summary>
        private string TextFitDialog(string des)
        {
            dialogTempDes.text = des;
            // Forces the fitter to resize now, because the height is read on the next line within
            // the same frame.
            dialogSizeFitter.SetLayoutVertical();
            int line = (int)(dialogTempDes.rectTransform.sizeDelta.y / dialogTempDes.fontSize);
            if (line == 1)
            {
                dialogRealDes.lineSpacing = 1;
                dialogRealDes.transform.localPosition = new Vector3(0, 94, 0);
            }
            else if (line == 2)
            {
                dialogRealDes.lineSpacing = 1.2f;
                dialogRealDes.transform.localPosition = new Vector3(0, 110, 0);
            }
            else if (line == 3)
            {
                dialogRealDes.lineSpacing = 1;
                dialogRealDes.transform.localPosition = new Vector3(0, 120, 0);
            }
            return des;

        }

        private void EndDialog(GameObject go)
        {
            sequence = null;
            LogOnSoundManage.instance.SetLogOnSound(false);
            // The panel is hidden only after the one-second fade-out, but the callback below runs
            // right away, before the fade finishes.
            canvasGroup.DOFade(0, 1).OnComplete(() =>
            {
                mUIManager.HideUI(mUIId,UICollection.EUIParentType.UICanvas);
            });

            if (closedCallBack != null)
            {
                closedCallBack();
                // Cleared after use, so a callback fires once per SetClosedCallback.
                closedCallBack = null;
            }
        }

        /// <summary>
        /// 根据左右设置角色状态，该装扮动画
        /// </summary>
        private void SetRoleState(StoryDramaOneData oneData)
        {
            // Only the speaking side's icon is rotated, swapped to the line's image and given the
            // arrow offset; the silent side keeps its previous image. Both roles are then made
            // visible, undoing the hide in ResetInitState.
            switch (oneData.rolePos)
            {
                //1代表在roleLeft说话
                case 1:
                    //根据方向设置y不同
                    leftIcon.transform.localEulerAngles = new Vector3(0, oneData.roleYRot);
                    UITool.ChangeImage(leftIcon, oneData.resources);
                    arrow.transform.localPosition = new Vector3(-17, 21, 0);
                    break;
                case 2:
                    rightIcon.transform.localEulerAngles = new Vector3(0, oneData.roleYRot);
                    UITool.ChangeImage(rightIcon, oneData.resources);
                    arrow.transform.localPosition = new Vector3(34, 21, 0);
                    break;
            }
            roleLeft.gameObject.SetActive(true);
            roleRight.gameObject.SetActive(true);
        }

        private void ResetInitState()
        {
            canvasGroup.alpha = 0;
            curPlayIndex = -1;
            roleLeft.gameObject.SetActive(false);
            roleRight.gameObject.SetActive(false);
            skipBtn.gameObject.SetActive(groupData.canSkip);

        }


        public void SetClosedCallback(Action action)
        {
            closedCallBack = action;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the panel's asset bundle after the base cleanup.
            mUIManager.DestoryFromBundle(UIId,"storydramapanel");
        }

        private void DownArrowEnabled(bool value)
        {
            downArrowRect.gameObject.SetActive(value);
        }
    }
}
