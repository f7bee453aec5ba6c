
/*
 * Declares a BaseUIPanel subclass that has no members of its own.
 */
namespace IxroLia
{
    public class RentTipPanel : BaseUIPanel
    {
    }
}
