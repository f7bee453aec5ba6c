namespace IxroLia
{
    /// <summary>
    /// Rocket merged with a bomb: clears three rows and three columns around it.
    /// </summary>
    public class RocketAndBombItem : TwoRocketItem
    {
        protected override int LaneRadius
        {
            get { return 1; }
        }

        protected override SoundType ExplodeSound
        {
            get { return SoundType.Game_RocketBomb_Explode; }
        }

        protected override void PlayEntity(int steps, float time)
        {
            LevelEntityManager.Instance.GetItemEntity(this).HidenRender();
            EffectManager.Instance.ShowEffect(GameEffectType.BOMBROCKET, cellRef).PlayInTime(time + 0.5f);
        }
    }
}
