using UnityEngine.Events;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>Dropdown that tells its listeners when its option list has been opened.</summary>
    public class SelfDropDown : Dropdown
    {
        public UnityEvent onDropdrownListCreated = new UnityEvent();

        public override void Show()
        {
            base.Show();
            onDropdrownListCreated.Invoke();
        }
    }
}
