/*
 * Honey blocker on the board. It takes two hits, each on a different frame: the first only turns
 * it fixed in place and plays collect feedback, and the second lets it explode. Being fixed is
 * tracked by _canFall, which CanFall reports; SetData resets it to true and a super magic item
 * clears it before exploding the item. Neighbour matches always affect it, and it can cast and
 * drop shadows.
 */
using IxroLia;
/// <summary>
/// 蜂蜜
/// </summary>
public class HoneyItem : Item
{
    private HoneyItemEntity selfItemEntity;
    private bool _canFall = true;

    /// <summary>
    /// Data may be set again on the same object, so the first-hit state is reset each time.
    /// </summary>
    public override void SetData(ItemData data)
    {
        base.SetData(data);
        _canFall = true;
    }

    public override bool CanEffectByNeighber(MatchType sourceType)
    {
        return true;
    }

    public override bool CanFall()
    {
        return _canFall;
    }

    public override bool CanCastShadow()
    {
        return true;
    }

    public override bool CanShadowDrop()
    {
        return true;
    }

    public override ItemType GetItemType()
    {
        return ItemType.Honey;
    }

    public override void PlayExSound()
    {
        SoundManager.Instance.PlayAudioAccos(SoundType.Game_Honey_Explode);
    }

    public override bool TryExplode()
    {
        // Only one hit per frame counts. Example: a hit on frame 100 clears _canFall and returns
        // false; another on frame 100 returns false at once; a hit on frame 101 returns true.
        if (ExFrame == UnityEngine.Time.frameCount)
            return false;
        ExFrame = UnityEngine.Time.frameCount;

        if (_canFall)
        {
            _canFall = false;
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Honey_Collect);
            // The entity is refreshed so its look matches the item, which CanFall now reports as
            // unable to fall.
            ItemEntity.Refresh();
            var exEffect = EffectManager.Instance.ShowEffect(GameEffectType.HoneyBreak, curCell);
            exEffect.PlayOnce();
            return false;
        }

        return true;
    }

    protected override void ShowExStartAnimation()
    {
        var exEffect = EffectManager.Instance.ShowEffect(GameEffectType.HoneyDestory, curCell);
        exEffect.PlayOnce();
    }


    private HoneyItemEntity ItemEntity
    {
        get
        {
            if (selfItemEntity == null)
            {
                // The entity is looked up once and cached; the 'as' cast leaves null if the entity
                // is not a HoneyItemEntity.
                selfItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as HoneyItemEntity;
            }
            return selfItemEntity;
        }
    }

    public override void ExplodeBySuperMagicItem()
    {
        // Cleared before the base call, so the item no longer reports it can fall while the base
        // explosion runs.
        _canFall = false;
        base.ExplodeBySuperMagicItem();
    }
}
