/*
 * Activity button for activity 4 that shows or hides its animated effects. The icon/icon image is
 * visible only while the effects are hidden.
 */
using IxroLia;
using UnityEngine;

namespace IxroLia
{
public class TurntableActBtn : ActivityBtn
{
    private UnityEngine.UI.Image zhiZhenIcon;
    GameObject turntableEffect;
    protected override void OnInit()
    {
        base.OnInit();
        ActId = 4;
        showPanelId = 654;
        param = null;
        zhiZhenIcon = GetUIComponentByPath<UnityEngine.UI.Image>("icon/icon");
        // The icon starts hidden; OnHideEff is what turns it on.
        zhiZhenIcon.enabled = false;
        turntableEffect = GetGameObjectByPath("Effect");
    }

    protected override void BeforeBtnClicked()
    {
        base.BeforeBtnClicked();
        // Logs the click before the base button behavior continues.
        SDKLogUtil.getInstance().LogUserOperate("button", 4, "1".ToString());
    }

    protected override void OnShowEff()
    {
        base.OnShowEff();
        anim.enabled = true;
        recEff.SetActive(true);
        anim.gameObject.SetActive(true);
        turntableEffect.SetActive(true);
        zhiZhenIcon.enabled = false;
    }

    protected override void OnHideEff()
    {
        base.OnHideEff();
        anim.enabled = false;
        recEff.SetActive(false);
        anim.gameObject.SetActive(false);
        turntableEffect.SetActive(false);
        zhiZhenIcon.enabled = true;
    }
}
}
