/*
 * Maps sorting-layer names to ids and keeps a table of parent transforms that game objects are
 * moved under by layer index. Init must run first. It fills the table from children of the
 * gameplay root and of its parent, and it caches each layer's RectMask2D. SetLayerMask then turns
 * those masks on or off together. When a mask is turned on, its layer is resized to a height based
 * on the level's ShowHeight.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
	public class LayerManager
	{

		private Transform[] layerBase;
		private RectMask2D[] layerMasks;

		/// <summary>
		/// These are ids from SortingLayer.NameToID, set when the singleton is first built, and
		/// they are separate from the layerBase table indices.
		/// </summary>
		public int BG = SortingLayer.NameToID("BG");
		public int Cell = SortingLayer.NameToID("Cell");
		public int BGEffect = SortingLayer.NameToID("BGEffect");
		public int Item = SortingLayer.NameToID("Item");
		public int Item2 = SortingLayer.NameToID("Item2");
		public int Bubble = SortingLayer.NameToID("Bubble");
		public int ItemUp = SortingLayer.NameToID("ItemUp");
		public int Effect = SortingLayer.NameToID("Effect");
		public int Effect2 = SortingLayer.NameToID("Effect2");
		public int UI = SortingLayer.NameToID("UI");
		public int UI2 = SortingLayer.NameToID("UI2");
		public int UIEffect = SortingLayer.NameToID("UIEffect");
		public int UITop = SortingLayer.NameToID("UITop");
		public int UITop2 = SortingLayer.NameToID("UITop2");
		public int UICollect = SortingLayer.NameToID("UICollect");
		public int ItemEffect = SortingLayer.NameToID("ItemEffect");
		public int Tutrial = SortingLayer.NameToID("Tutorial");
		public int Path = SortingLayer.NameToID("Tutorial");
		public int Itme3 = SortingLayer.NameToID("Tutorial");
		
		private static LayerManager _lyManager = null;
		public static LayerManager Instance
		{
			get
			{
				if (_lyManager == null)
				{
					_lyManager = new LayerManager();
				}
				return _lyManager;
			}
		}

		/// <summary>
		/// Slots 0 to 18 are filled and slot 19 stays null. A Find that fails also leaves null, and
		/// InitMask skips any null slot.
		/// </summary>
		public void Init(Transform gamePlay)
		{
			layerBase = new Transform[20];
			Transform gamePool = gamePlay.Find("Pool");
			LevelResourceManager.Instance.gamePoolBase = gamePool;
			layerBase[0] = gamePool.transform;
			layerBase[1] = gamePlay.parent.Find("BGLayer");
			layerBase[2] = gamePlay.Find("Cells");
			layerBase[3] = gamePlay.Find("EffectBg");
			layerBase[4] = gamePlay.Find("Items");
			layerBase[5] = gamePlay.Find("ItemEffect");
			layerBase[6] = gamePlay.Find("Items2");
			layerBase[7] = gamePlay.Find("Path");
			layerBase[8] = gamePlay.Find("Items3");
			layerBase[9] = gamePlay.Find("Bubbles");
			layerBase[10] = gamePlay.Find("ItemsUP");
			layerBase[11] = gamePlay.Find("Effect");
			layerBase[12] = gamePlay.Find("Effect2");
			layerBase[13] = gamePlay.parent.Find("UILayer");
			layerBase[14] = gamePlay.parent.Find("UICollect");
			layerBase[15] = gamePlay.parent.Find("UI2");
			layerBase[16] = gamePlay.parent.Find("UIEffect");
			layerBase[17] = gamePlay.parent.Find("UITop");
			layerBase[18] = gamePlay.parent.Find("UITop2");

			InitMask();
		}

		/// <summary>
		/// Example: ShowHeight 9 gives 9*80+40+20 = 780.
		/// </summary>
		private int GetMarkLayerHeight()
		{
			return LevelManager.Instance.ShowHeight * 80 + 40 + 20;
		}

		/// <summary>
		/// The GameLayer value is used directly as the table index, so it must be in the range 0 to
		/// 19. A value outside that range throws, and a null slot puts the transform at the root.
		/// </summary>
		public void ChangeLayer(Transform t, GameLayer layer)
		{
			t.transform.SetParent(layerBase[(int)layer]);
		}

		private void InitMask()
		{
			int layerCount = 20;
			layerMasks = new RectMask2D[layerCount];
			for (int i = 0; i < layerCount; i++)
			{
				Transform t = layerBase[i];
				if (t != null)
				{
					layerMasks[i] = t.GetComponent<RectMask2D>();
				}
			}

		}

		public void SetLayerMask(bool enable)
		{
			int layerCount = 20;
			for (int i = 0; i < layerCount; i++)
			{
				SetMark(i, enable);
			}
		}

		/// <summary>
		/// Does nothing before Init, because layerMasks is null until then. Layers without a
		/// RectMask2D are skipped as well.
		/// </summary>
		private void SetMark(int i, bool enable)
		{
			if (layerMasks == null)
			{
				return;
			}
			RectMask2D mask = layerMasks[i];
			if (mask != null)
			{
				mask.enabled = enable;
				if (enable)
				{
					Transform t = layerBase[i];
					if (t != null)
					{
						// When enabled, the width is fixed at 750 and the height is taken from
						// GetMarkLayerHeight, recomputed on each call.
						t.GetComponent<RectTransform>().sizeDelta = new Vector2(750f, GetMarkLayerHeight());
					}
				}
			}
		}

	}
}
