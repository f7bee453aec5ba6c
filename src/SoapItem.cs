namespace IxroLia
{
    /// <summary>
    /// Soap: a neighbouring match or a special pops it, and popping throws a bubble onto a free
    /// random cell of the board.
    /// </summary>
    public class SoapItem : Item
    {
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool TryExplode()
        {
            if (!base.TryExplode())
            {
                return false;
            }
            Cell cell = BubbleController.Instance.GetRandomCell();
            if (cell != null)
            {
                cell.AddBubble(true);
                AnimationManager.Instance.AppendSoapBubbleAnimation(this, cell);
            }
            return true;
        }

        public override void PlayExSound()
        {
        }

        protected override void ShowExStartAnimation()
        {
            EffectManager.Instance.ShowEffect(GameEffectType.SoapDestroy, curCell).PlayOnce();
        }
    }
}
