/*
 * HEAD is 0, the value an unset field holds.
 */
namespace IxroLia
{
    public enum UIIconEnum
    {
        HEAD = 0,
        RecoverPoint = 1,
    }
}
