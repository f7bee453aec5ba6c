/*
 * The view for a flower, made of a lit image, a background and four side boards. Each bind
 * re-enables the lit image and gives every part a random rotation. SetNoLight hides the lit image.
 * SetImage shows only the boards on sides where the item has a neighbour link.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class FlowerItemEntity : ItemEntity
    {
        public Image m_Render;//本地渲染
        public Transform m_Self;//自己的四个方向
        public Transform m_Left;//左边
        public Transform m_Right;//右边
        public Transform m_Top;//上边
        public Transform m_Bottom;//下边

        public override void Init()
        {
            base.Init();
            m_Render = container.Find("Render").GetComponent<Image>();
            m_Self = container.Find("Bg");
            m_Left = container.Find("Board/Left");
            m_Right = container.Find("Board/Right");
            m_Top = container.Find("Board/Top");
            m_Bottom = container.Find("Board/Bottom");
        }
        
        public override void OnBind()
        {
            // Re-enabled on every bind, undoing any earlier SetNoLight.
            m_Render.gameObject.SetActive(true);
            // The int overload of Random.Range excludes its maximum, so the angles are whole
            // degrees from 0 to 359.
            m_Self.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
            m_Left.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
            m_Right.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
            m_Top.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
            m_Bottom.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
        }
        
        // 隐藏
        public void SetNoLight()
        {
            m_Render.gameObject.SetActive(false);
        }
        
        public void SetImage()
        {
            // Expects the bound item to be a FlowerItem whose links were set by the flood fill
            // just before this call.
            FlowerItem myitem = item as FlowerItem;
            m_Left.gameObject.SetActive(myitem.leftItem != null);
            m_Right.gameObject.SetActive(myitem.rightItem != null);
            m_Top.gameObject.SetActive(myitem.upItem != null);
            m_Bottom.gameObject.SetActive(myitem.downItem != null);
        }
    }
}
