/*
 * Plays the opening comic and then takes the player into the game. skipStep tracks progress:
 * OnShow sets it to 4, and the first frame update fades the background in, hides five child
 * objects and sets it to 0. Each click on the background, or each 6 seconds without a click,
 * speeds up the animator and advances one step, and the second advance queues the story drama
 * panel. When that panel closes, level 1 is selected, the loading panel is shown, and the stage is
 * entered after 0.45 seconds. SetBg must be called before the panel updates, because the frame
 * update uses bg.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using IxroLia;

namespace IxroLia
{
public class ComicPanel : BaseUIPanel
{
    private Image bg;
    private Animator animator;

    private Tweener tweener;

    private int skipStep = 0;
    private float waitTime = 0;
    readonly int SpeedUp = Animator.StringToHash("speedUp");

    protected override void OnInit()
    {
        animator = mRoot.GetComponent<Animator>();
    }

    public void SetBg(Image _bg)
    {
        bg = _bg;
        bg.raycastTarget = true;
        EventTriggerListener.BindClicked(bg.gameObject, onBgBtnClicked);
    }

    void onBgBtnClicked(GameObject go)
    {
        // Clicks count only at steps 0 and 1; clicks at step 4, before the first frame update, are
        // ignored.
        if (skipStep >= 2)
            return;

        skipStep++;
        waitTime = 0;

        animator.SetTrigger(SpeedUp);

        // After the second advance the background stops taking raycasts and the step becomes -1,
        // which stops the frame update. Example: with no clicks at all, the drama is queued after
        // 12 seconds.
        if (skipStep == 2)
        {
            skipStep = -1;
            bg.raycastTarget = false;
            mUIManager.AddUIAction(ShowStoryDrama);
        }
    }

    void ShowStoryDrama()
    {
        StoryDramaPanel _storydrama = (StoryDramaPanel)mUIManager.ShowUI(677, null, UICollection.EUIParentType.UICanvas);
        _storydrama.SetClosedCallback(ShowLoadingPanel);
    }

    void ShowLoadingPanel()
    {
        LevelManager.Instance.SetCurLevel(1, LevelEnterType.Normal);
        GameLoadingPanel.Instance.Show(3);
        TaskManager.Instance.CreateTask(EnterGame());
    }

    IEnumerator EnterGame()
    {
        yield return TaskManager.Instance.GetWaitForSecond(0.45f);
        StageManager.getInstance().EnterStage(4);
    }

    protected override void OnShow(object param = null)
    {
        animator.enabled = true;
        skipStep = 4;
        waitTime = 0;
    }

    protected override void OnDestroy()
    {
        // Unbinds the click handler and leaves the background fully transparent before the bundle
        // is released.
        EventTriggerListener.BindClicked(bg.gameObject, (VoidDelegate)null);
        bg.raycastTarget = false;
        bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, 0);
        bg = null;
        base.OnDestroy();

        mUIManager.DestoryFromBundle(UIId, "comicpanel");
    }

    public override void OnFrameUpdate(float delta)
    {
        base.OnFrameUpdate(delta);

        if (skipStep == -1)
            return;

        waitTime += delta;
        if (skipStep == 0 || skipStep == 1)
        {
            if (waitTime >= 6.0f)
            {
                onBgBtnClicked(null);
            }
        }
        else if (skipStep == 2)
        {

        }
        else if (skipStep == 4)
        {
            bg.DOFade(0.8f, 0.5f);
            skipStep = 0;

            Transform t = bg.transform.parent;
            t.Find("anim0").gameObject.SetActive(false);
            t.Find("anim1").gameObject.SetActive(false);
            t.Find("anim2").gameObject.SetActive(false);
            t.Find("huojian1").gameObject.SetActive(false);
            t.Find("huojian2").gameObject.SetActive(false);
        }
    }
}
}
