/*
 * Holds one path tile drawn from nine border Image slots named Border1 to Border9. CurIndex and
 * eight neighbour flags describe the tile. Init clears them, puts the tile on the PATH layer and
 * hides every border. PathEntityBuilder then reads the flags and calls FillBorderSpace to turn on
 * individual slots with chosen sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class PathEntity : GameEntity
    {
        public int CurIndex;
        public bool HasDown;
        public bool HasLeft;
        public bool HasLeftDown;
        public bool HasRight;
        public bool HasRightDown;
        public bool HasTop;
        public bool HasLeftTop;
        public bool HasRightTop;

        /// <summary>
        /// Index 0 holds child Border1 and index 8 holds Border9.
        /// </summary>
        public Image[] borders = new Image[MaxRenderCount];
        private const int MaxRenderCount = 9;

        public PathEntity() { }

        public override void OnCreate()
        {
            SetLayer(GameLayer.PATH);
            // The lookup runs only on the first create; later calls reuse the cached images.
            if (borders[0] == null)
            {
                for (int i = 0; i < MaxRenderCount; i++)
                {
                    borders[i] = transform.Find("Border" + (i + 1)).GetComponent<Image>();
                }
            }
        }

        private void InitState()
        {
            CurIndex = 0;
            HasDown = HasLeft = HasLeftDown = HasRight = HasRightDown = HasTop = HasLeftTop = HasRightTop = false;
        }

        public void Init()
        {
            InitState();
            _stored = false;
            LayerManager.Instance.ChangeLayer(transform, GameLayer.PATH);
            InitRender();
        }

        private void InitRender()
        {
            for (int i = 0; i < MaxRenderCount; i++)
            {
                borders[i].gameObject.SetActive(false);
            }
        }

        public void InitPos()
        {
            SetBasePos();
            gameObject.SetActive(false);
        }

        public void OnRecycle()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// localPos is 1-based, from 1 to 9, so slot 1 maps to borders[0]. A null or empty sprite
        /// leaves the slot untouched, which means hidden if Init ran before.
        /// </summary>
        public void FillBorderSpace(int localPos, string sprite)
        {
            if (string.IsNullOrEmpty(sprite)) return;
            Image image = borders[localPos - 1];
            image.gameObject.SetActive(true);
            UITool.ChangeImage(image, sprite);
        }

        /// <summary>
        /// Pops the tile in from 0.3 scale to full size over 0.35 seconds.
        /// </summary>
        public virtual void ShowInCell()
        {
            if (transform != null)
            {
                transform.gameObject.SetActive(true);
                transform.localScale = Vector3.one * 0.3f;
                transform.DOScale(1, 0.35f);
            }
        }

    }
}
