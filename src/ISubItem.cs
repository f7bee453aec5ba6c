/*
 * Links a sub-item to its main Item and flags whether it is the main one.
 */
using DG.Tweening;

namespace IxroLia
{
    public interface ISubItem
    {
        bool isMainSubItem
        {
            get;
            set;
        }

        Item mainItem
        {
            get;
            set;
        }

    }
}
