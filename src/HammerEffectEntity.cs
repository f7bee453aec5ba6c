/*
 * Plays the hammer prop: MoveTo starts the hammer at the first prop slot on screen, flies it
 * toward the target cell, and swings it down with an elastic ease. After fixed delays it explodes
 * the cell, shows the hit effect and fires the hammer-used event. It then starts a separate exit
 * tween that drops the hammer off screen and finally calls ClearBind. That exit tween is kept in
 * _hideAnimation so that a new MoveTo can kill it before reusing the entity. Every duration and
 * delay is multiplied by GameSpeedManager's TimeScale.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using IxroLia;

/// <summary>
/// 锤子特效。
/// </summary>
public class HammerEffectEntity : EffectEntity
{
    private Animator animator;
    private GameObject shadow;

    private Sequence _hideAnimation;

    public override void Init()
    {
        base.Init();
        // Init may run more than once; the child lookups happen only the first time, while
        // animator is still null.
        if (animator == null)
        {
            animator = transform.Find("Hammer").GetComponent<Animator>();
            shadow = transform.Find("Hammer/Hammer_Shadow").gameObject;
        }
    }

    public IEnumerator MoveTo(Cell cell)
    {
        //有可能是回退过程
        if (_hideAnimation != null)
        {
            // Killing without completing leaves the hammer where it is, and the exit sequence's
            // last callback never runs, so ClearBind is not called on an entity that is being
            // reused.
            _hideAnimation.Kill(false);
        }
        transform.position = ScreenPosManager.Instance.gamePropPos[0].position;
        //init status
        var endPoint = transform.localPosition;
        yield return null;

        SoundManager.Instance.Play(SoundType.Game_UsingProp_Hammer_Enter);

        var currentPosition = transform.localPosition;
        var des = LevelEntityManager.Instance.GetCellPos(cell);

        var direction = (des - currentPosition);
        direction = Vector3.Normalize(direction);
        // The fly-in stops 48 units (0.6 × 80) short of the cell along the line of approach. This
        // is computed before des is raised, so only the elastic drop uses the raised point.
        var stop = des - 0.6f * direction * 80f;

        des.y += 40;

        var s = DOTween.Sequence();
        var distance = Vector3.Distance(currentPosition, stop);
        // Flight time grows with distance: a 640-unit trip at TimeScale 1 takes 640 × 0.35 / 640 =
        // 0.35 s.
        s.Append(transform.DOLocalMove(stop, distance * 0.35f * GameSpeedManager.Instance.TimeScale / 640f).SetEase(Ease.Linear));
        s.Append(transform.DOLocalMove(des, 1.4f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutElastic));
        s.SetEase(Ease.Linear);
        // The two waits put the hit 1.4 × TimeScale seconds after the tween starts, whatever the
        // flight distance.
        yield return new WaitForSeconds(0.7f * GameSpeedManager.Instance.TimeScale);

        SoundManager.Instance.Play(SoundType.Game_UsingProp_Hammer_Use);

        yield return new WaitForSeconds(0.7f * GameSpeedManager.Instance.TimeScale);

        if (cell.HasItem)
        {
            // The reason is recorded before ExplodeCell, so that the explosion of the item can see
            // it was caused by the hammer.
            cell.curItem.BeExBy = EXReason.Hammer;
        }
        LevelManager.Instance.ExplodeCell(cell);

        var exEffect = EffectManager.Instance.ShowEffect(GameEffectType.HAMMER_HIT, cell);
        exEffect.PlayOnce();

        GameEventManager.Instance.Fire(GameEvent.PROP_HAMMER_USE);

        yield return new WaitForSeconds(0.3f * GameSpeedManager.Instance.TimeScale);

        _hideAnimation = DOTween.Sequence();
        _hideAnimation.AppendCallback(() =>
        {
            SoundManager.Instance.Play(SoundType.Game_UsingProp_Hammer_Exit);
        });

        endPoint.x -= 98.4f;
        // The exit point is the start slot's local position shifted by fixed offsets, below the
        // visible area.
        endPoint.y = -800;
        _hideAnimation.Append(transform.DOLocalMove(endPoint, 0.5f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InBack));
        _hideAnimation.AppendInterval(1f);
        // After the 1 s pause the stored sequence is cleared first, so that a later MoveTo does
        // not kill a finished tween.
        _hideAnimation.AppendCallback(() =>
        {
            _hideAnimation = null;
            ClearBind();
        });
    }
}
