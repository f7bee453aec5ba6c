/*
 * Entity for cage items: Init finds the child named Inner under container only when InnerContainer
 * was not assigned beforehand, and GetSprite loads box_tie.png through AssetBundleManager.
 */
using UnityEngine;

namespace IxroLia
{
    public class CageItemEntity : ItemEntity
	{
		// 内部容器
		public Transform InnerContainer;

		public override void Init ()
		{
			base.Init ();
			
			if (InnerContainer == null) {
				InnerContainer = container.Find("Inner");				
			}			
		}
        public override Sprite GetSprite()
        {
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset("box_tie.png", typeof(Sprite)) as Sprite;
            return sprite;
        }
        public override void OnBind()
        {
            base.OnBind();


        }
    }
}
