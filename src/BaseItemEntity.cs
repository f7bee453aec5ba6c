/*
 * Renders an item through one Image named Render, with optional Shadow and Shadow2 images. It
 * supports per-entity shader clipping by swapping in a private copy of the material and later
 * restoring the original.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
	public class BaseItemEntity : ItemEntity 
	{
		public Image render;
		Material baseMaterial;
		private bool cliped = false;
		public int Clip_Type  = Shader.PropertyToID("_ClipType");
		public int Clip_Value = Shader.PropertyToID("_ClipValue");

		public override void Init()
		{
			base.Init();
			// Children are looked up only when render was not assigned beforehand, and renderSize
			// is recorded only in this branch.
			if (render == null)
			{
				render = container.Find("Render").GetComponent<Image>();
				Transform shadowTrans = container.Find("Shadow");
				if(shadowTrans != null)
				{
					shadow = shadowTrans.GetComponent<UnityEngine.UI.Image>();
				}

				Transform shadow2Trans = container.Find("Shadow2");
				if(shadow2Trans != null)
				{
					shadow2 = shadow2Trans.GetComponent<UnityEngine.UI.Image>();
				}
				renderSize = render.rectTransform.sizeDelta;
			}
		}

		public override void OnBind()
		{
			// Binding re-enables the image and hides both shadows.
			if(render != null) render.enabled = true;
			HidenShadow();
			HidenExShadow();
		}

		public override void HidenRender()
		{
			if(render != null) render.gameObject.SetActive(false);
		}

		public override void ShowRender()
		{
			if(render != null) render.gameObject.SetActive(true);
		}

		public override Sprite GetSprite()
		{
			return render.sprite;
		}

		public override void SetColor(Color _color)
		{
			if(render != null) render.color = _color;
		}

		public override Image GetRender()
		{

			return render;
		}

		public override void SetClip(int clipType, float clipValue)
		{
			// The first clip saves the original material and assigns a copy, so clip values do not
			// reach other images that share the original. Later calls reuse the copy.
			if (!cliped)
			{
				if (baseMaterial == null)
				{
					baseMaterial = render.material;
				}
                Material newMat = new Material(baseMaterial);
				render.material = newMat;
				cliped = true;
			}
			
			Material mat = render.material;
			mat.SetFloat(Clip_Type, clipType);
			mat.SetFloat(Clip_Value, clipValue);
		}

		public override void ResetClip()
		{
			// Without an earlier SetClip this does nothing. Otherwise it restores the saved
			// material and destroys the copy.
			if (!cliped)
			{
				return;
			}

			cliped = false;
			Material clipMat = render.material;
			render.material = baseMaterial;
			Object.Destroy(clipMat);
		}
	}
}
