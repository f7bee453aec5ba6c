/*
 * Particle burst for an ordinary colored tile. Init caches the six colors and the child particle
 * system. SetColorByItem tints the start color by the item's type, and Play restarts the burst
 * from empty and schedules removal after one second.
 */
using UnityEngine;

namespace IxroLia
{
    public class SolidEffectEntity : EffectEntity
	{
		private ParticleSystem curEffect;

		private Color red;
		private Color blue;
		private Color yellow;
		private Color green;
		private Color purple;
		private Color orange;

		public SolidEffectEntity (): base()
		{
		}

		public override void Init ()
		{
			base.Init();
			// Every color uses alpha 128, about half opacity.
			red = new Color32(255, 13, 98, 128);
			blue = new Color32(20, 165, 255, 128);
			yellow = new Color32(255, 207, 27, 128);
			green = new Color32(111, 236, 47, 128);
			purple = new Color32(152, 50, 214, 128);
			orange = new Color32(255, 142, 24, 128);

			curEffect = transform.Find ("Particle System").GetComponent<ParticleSystem>();
		}

		public override void Play () {
			if (curEffect != null){
				// Clear removes leftover particles, so a reused effect starts empty.
				curEffect.Clear();
				curEffect.Play();
				SetRemoveTime(1f);
			}
		}

		public override void SetColorByItem (Item item) {
			if (curEffect != null){
				var main = curEffect.main;
                main.startColor =  GetColor(item.GetItemType()); 
			}
		}


		private Color GetColor(ItemType itemType){
			switch (itemType) {
			case ItemType.SolidColor1:
				return yellow;
			case ItemType.SolidColor2:
				return red;
			case ItemType.SolidColor3:
				return blue;
			case ItemType.SolidColor4:
				return green;
			case ItemType.SolidColor5:
				return purple;
			case ItemType.SolidColor6:
				return orange;
			default:
				// Any non-colored type falls back to red.
				return red;
			}
		}
	}
}
