/*
 * Lets implementers receive an explosion notification carrying a move count.
 */
namespace IxroLia
{
    public interface IExplodeAware
    {
        void ExplosionOccured(int moveCount);
    }
}
