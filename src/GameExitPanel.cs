/*
 * Drives the confirm-exit popup shown during a level. Init looks up the popup's child widgets
 * under the given transform and wires the close and confirm buttons. Show opens it, shows or hides
 * the two activity sections according to whether their data is valid, and starts a once-per-second
 * coroutine that replaces the cost text with an unlimited-life countdown while one is running.
 * Closing only hides the popup, while confirming stops the countdown, hides the popup and then
 * runs the exit callback. The isShow flag lets OnEscPress report whether it consumed the key.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using IxroLia.UIComponent;
using System.Collections;
using PFeatures;
using IxroLia;

namespace IxroLia
{

public class GameExitPanel : GameUIComponent
{
    public Transform exitTrans;
    public GameObject close;
    public GameObject exitBtn;
    public GameObject infiniteIcon;
    public Text des;
    public Text infiniteDes;
    public Text infiniteCD;
    /// <summary>
    /// Handle of the running countdown, kept so Show, OnExitBtn and OnHide can stop it.
    /// </summary>
    Coroutine timeCoroutine;

    bool isShow = false; 

    CakeTowerCommonPart cakeTowerPart;
    FruitPartyCommonPart fruitPartyPart;

    System.Action onExit;
    /// <summary>
    /// Must run before Show or any button click. Every path is relative to trans, except the two
    /// activity sections, which are looked up from this component's own root.
    /// </summary>
    public void Init(Transform trans, System.Action action)
    {
        exitTrans = trans;
        onExit = action;
        infiniteIcon = exitTrans.Find("bgMiddle/InfiniteIcon").gameObject; 
        des = exitTrans.Find("bgMiddle/mid/des").GetComponent<Text>();
        infiniteDes = exitTrans.Find("bgMiddle/InfiniteIcon/des").GetComponent<Text>();
        infiniteCD = exitTrans.Find("bgMiddle/InfiniteIcon/time").GetComponent<Text>();
        close = exitTrans.Find("closedBtn").gameObject;
        exitBtn = exitTrans.Find("bgMiddle/sureBtn").gameObject;

        {
            var go = GetGameObjectByPath("CakeTowerCommonPart");
            cakeTowerPart = Make<CakeTowerCommonPart>(go);
        }

        {
            var go = GetGameObjectByPath("FruitPartyCommonPart");
            fruitPartyPart = Make<FruitPartyCommonPart>(go);
        }

        EventTriggerListener.BindClicked(close, OnCloseBtn);
        EventTriggerListener.BindClicked(exitBtn, OnExitBtn);
    }

    public void Show()
    {
        exitTrans.gameObject.SetActive(true);
        isShow = true;
        ShowCakeTowerPart();
        ShowFruitPartyPart();

        // Stopping the previous handle keeps a reopened popup from running two countdowns that
        // overwrite the same texts.
        if (timeCoroutine != null)
        {
            TaskManager.Instance.StopCoroutine(timeCoroutine);
        }
        timeCoroutine = TaskManager.Instance.StartNormalCoroutine(ShowInfiniteTime());
    }


    IEnumerator ShowInfiniteTime()
    {
        if (BuffManager.Instance.PlayHaveNet)
        {
            // Seconds left are read once and then counted down locally. For example, a finish time
            // of 1000 with a server time of 940 gives 60 ticks, one per second, before the code
            // falls through to the prop-based check below.
            int lifeBuffTime = (int)(BuffManager.Instance.GetBuffFinishTime(ActivityBuffId.TiliUnlimited, -1) - TimeUtil.GetServerTime());
            while (lifeBuffTime > 0)
            {
                if (infiniteIcon)
                {
                    infiniteIcon.SetActive(true);
                }
                if (des != null && des.transform.parent != null)
                {
                    des.transform.parent.gameObject.SetActive(false);
                }
                infiniteDes.text = PackagedLanguage.Buff_Life_Lose_Des_toString();
                infiniteCD.text = UITool.FormatTimeLeft(lifeBuffTime, ":");

                --lifeBuffTime;
                yield return new WaitForSeconds(1);
            }
        }

        // Unlike the buff loop, this loop re-reads the remaining seconds on each tick. Because it
        // runs after the buff loop ends, a prop timer can take over the display.
        while (LifeHelper.Instance.GetInfiniteLeftSeconds() > 0)
        {
            infiniteIcon.SetActive(true);
            des.transform.parent.gameObject.SetActive(false);
            infiniteDes.text = PackagedLanguage.Prop_Life_Lose_Des_toString();
            infiniteCD.text = UITool.FormatTimeLeft(LifeHelper.Instance.GetInfiniteLeftSeconds(), ":");
            yield return new WaitForSeconds(1);
        }
        // Reached when neither timer has time left: the countdown icon is hidden and the normal
        // description block comes back with its default text.
        infiniteIcon.SetActive(false);
        des.transform.parent.gameObject.SetActive(true);
        des.text = PackagedLanguage.LoseFivePhysicalStrength_toString();
        
    }
    public void OnCloseBtn(GameObject gameObject)
    {
        // Leaves the countdown coroutine running while the popup is hidden; the next Show stops
        // and restarts it.
        exitTrans.gameObject.SetActive(false);
        isShow = false; 
        GameEventManager.Instance.Fire(GameEvent.UI_EnableIndicator, 0);
    }
    public void OnExitBtn(GameObject gameObject)
    {
        if (timeCoroutine != null)
        {
            TaskManager.Instance.StopCoroutine(timeCoroutine);
        }
        GameEventManager.Instance.Fire(GameEvent.UI_EnableIndicator, 0);
        isShow = false; 
        exitTrans.gameObject.SetActive(false);
        // The callback runs last, after the countdown is stopped and the popup is hidden.
        onExit();
    }

    /// <summary>
    /// Returns false when the popup is not open, so the caller can pass the key on. Otherwise it
    /// closes the popup the same way the close button does and returns true.
    /// </summary>
    public bool OnEscPress()
    {
        if (!isShow)
        {
            return false;
        }
        OnCloseBtn(null);
        return true;
    }

    void ShowCakeTowerPart()
    {
        // The section is shown only while the activity's data reports valid, and its Show is told
        // it was opened from the exit popup; otherwise the section is kept hidden.
        var cakeTowerData = ActData.Get<CakeTowerActData>();
        if (cakeTowerData.IsValid())
        {
            cakeTowerPart.gameObject.SetActive(true);
            cakeTowerPart.Show(CakeTowerCommonPart.EEnterType.ExitConfirmPanel);
        }
        else
        {
            cakeTowerPart.gameObject.SetActive(false);
        }
    }

    void ShowFruitPartyPart()
    {
        var actData = ActData.Get<FruitPartyActData>();
        if (actData.IsValid())
        {
            fruitPartyPart.gameObject.SetActive(true);
            fruitPartyPart.Show(FruitPartyCommonPart.EEnterType.ExitConfirmPanel);
        }
        else
        {
            fruitPartyPart.gameObject.SetActive(false);
        }
    }
    public override void OnHide()
    {
        // Stops the countdown before the base hide, so the coroutine no longer writes to the
        // panel's texts.
        if (timeCoroutine != null)
        {
            TaskManager.Instance.StopCoroutine(timeCoroutine);
        }
        base.OnHide();
    }

}

}
