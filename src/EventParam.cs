using IxroLia.UIComponent;
using UnityEngine;

namespace IxroLia
{
    /// <summary>Ties a GameObject to the GameUIComponent built on it, so list cells can find their record.</summary>
    public class EventParam : MonoBehaviour
    {
        public GameUIComponent parameter;

        public static EventParam Get(GameObject go)
        {
            EventParam ep = go.GetComponent<EventParam>();
            if (ep == null)
            {
                ep = go.AddComponent<EventParam>();
            }
            return ep;
        }

        public T GetUI<T>() where T : GameUIComponent
        {
            return parameter as T;
        }
    }
}
