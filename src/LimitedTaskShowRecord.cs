/*
 * Shows one task row whose slider animates from the value before an increase to the current value,
 * while its text follows the slider.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class LimitedTaskShowRecord : GameUIComponent
    {
        private Text taskDes;
        private Slider slider;
        private DBGameTask task;
        private int goalValue;
        private string progress;
        protected override void OnInit()
        {
            base.OnInit();
            taskDes = GetUIComponentByPath<Text>("Text");
            slider = GetUIComponentByPath<Slider>("Slider");
            // The listener reads task, which InitWithTask assigns before it first moves the
            // slider.
            slider.onValueChanged.AddListener(OnSliderValueChanged);
        }

        public void InitWithTask(DBGameTask task, int addValue)
        {
            this.task = task;
            var curValue = int.Parse(task.CurValue);
            goalValue = int.Parse(task.GoalValue);
            // The start value is CurValue minus addValue as a whole percent: CurValue 6, addValue
            // 2 and GoalValue 8 give 4 * 100 / 8 = 50, so 0.5.
            var tmp = curValue - addValue;
            slider.value = tmp * 100 / goalValue * 0.01f;
            // A reached goal animates to full, and otherwise to the truncated current percent.
            if ((float) curValue >= goalValue)
            {
                
                progress = $"{task.GoalValue}/{task.GoalValue}";
                slider.DOValue(1, 1f).SetEase(Ease.InCubic);
            }
            else
            {
                slider.DOValue(curValue * 100 / goalValue * 0.01f, 1f).SetEase(Ease.InCubic);
            }

            PlayInAnimation();
        }

        private void PlayInAnimation()
        {
            // The row starts at y -100 and rises to 80 over 0.3s. It squashes to 0.9 by 1.1 at
            // 0.2s and returns to normal scale from 0.4s.
            var rect = gameObject.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector3(0, -100, 0);
            Sequence sequence = DOTween.Sequence();
            sequence.Append(rect.DOAnchorPosY(80, 0.3f).SetEase(Ease.OutCubic));
            sequence.Insert(0.2f, rect.transform.DOScaleX(0.9f, 0.2f));
            sequence.Insert(0.2f, rect.transform.DOScaleY(1.1f, 0.2f));
            sequence.Insert(0.4f, rect.transform.DOScaleX(1f, 0.1f));
            sequence.Insert(0.4f, rect.transform.DOScaleY(1f, 0.1f));
            
        }

        public void OnSliderValueChanged(float sliderValue)
        {
            var value = Mathf.RoundToInt(sliderValue * goalValue);
            // The value is coloured one way below full and another way at full, and is followed by
            // the task's goal.
            if (sliderValue < 1f)
            {
                progress = $"<color=#ed5c15>{value}</color>/{task.GoalValue}";
            }
            else
            {
                progress = $"<color=#ffffff>{value}</color>/{task.GoalValue}";

            }
            taskDes.text = $"{task.TaskDes} {progress}"; 
        }
    }
}
