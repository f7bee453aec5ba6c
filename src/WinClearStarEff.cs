/*
 * Animates the three result stars. DoStarAnim starts enableAnim, which enables each star's
 * Animator and starts starAnim for it at STAR_ANIM_INTERVAL steps, and stops early once the object
 * is no longer valid. starAnim shows the filled star only for indices below the earned count,
 * hides the gray background after a short delay, and for earned stars plays an indexed sound and
 * turns on the spot and per-star effects. ShwoAllStar sets the final filled-star visibility
 * without animation.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UITool = IxroLia.UITool;

namespace IxroLia
{
    public class WinClearStarEff : IxroLia.UIComponent.GameUIComponent
    {
        private const int STAR_COUNT = 3;
        private const float STAR_PLAY_ANIM = 0.5f;

        private const float STAR_ANIM_TIME = 0.167f;
        private const float Star_AnimPlay_EnableGrayStar_Time = 0.08f;
        private const float STAR_ANIM_INTERVAL = 0.4f;
        private const float STAR_FLY_TIME = 1.0f;
        private const float PROGRESS_ADD_TIME = 0.6f;

        private bool hasStarBox = false;
        private Animator[] starAnims;
        private Image[] starGrays;
        private GameObject[] starGos;
        private GameObject[] starEffs;
        private GameObject[] trailEffs;

        private GameObject spotGo;

        private Text starText;

        public int oldStarCount;

        private GameObject progressParticleGo;

        //星星宝箱位置
        private const float FX_POSX_RANGE = 200;
        private const float BOX_POSX_RANGE = 200;
        //底边距离
        private const float OFFSET = 0;
        //每一格位置
        private float oneFxPos;
        private float oneBoxPos;

		public Action onAnimCompleted;

        protected override void OnInit()
        {
            base.OnInit();
            starAnims = new Animator[STAR_COUNT];
            starGrays = new Image[STAR_COUNT];
            starGos = new GameObject[STAR_COUNT];
            starEffs = new GameObject[STAR_COUNT];
            trailEffs = new GameObject[STAR_COUNT];

            for (int i = 0; i < STAR_COUNT; ++i)
            {
                starAnims[i] =
                    GetUIComponentByPath<Animator>(string.Format("starAnim/star{0}Bg", i));
                starGrays[i] =
                    GetUIComponentByPath<Image>(string.Format("starAnim/star{0}Bg", i));
                starGrays[i].enabled = true;
                starGos[i] =
                    GetGameObjectByPath(string.Format("starAnim/star{0}Bg/star", i));
                // Effect objects are numbered from 01, hence i + 1.
                starEffs[i] = GetGameObjectByPath(string.Format("starAnim/Effect/star_fx0{0}", i + 1));
            }

            spotGo = GetGameObjectByPath("starAnim/Effect/Mask/Image");

            // Spacing per chest step; oneBoxPos is twice oneFxPos because its range is doubled,
            // e.g. a maximum of 10 gives 20 and 40.
            oneFxPos = FX_POSX_RANGE / PackagedParam.STAR_CHEST_MAX();
            oneBoxPos = BOX_POSX_RANGE * 2 / PackagedParam.STAR_CHEST_MAX();
        }
        //开启动画（不移动进度条）

        public void DoStarAnim(int getStarCount)
        {
            TaskManager.Instance.StartNormalCoroutine(enableAnim(getStarCount));
        }

        private IEnumerator enableAnim(int getStarCount)
		{
            for(int i = 0; i < STAR_COUNT; ++i)
            {
                starAnims[i].enabled = true;
                starAnims[i].speed = 1f;
                TaskManager.Instance.StartNormalCoroutine(starAnim(i, getStarCount));
                // WaitForSeconds follows Unity's scaled time, not NormalPart's Time_Scale.
                yield return new WaitForSeconds(STAR_ANIM_INTERVAL);
                if (!UITool.Validity(gameObject))
                    yield break;
            }
        }

        /// <summary>
        /// The gray background is dropped 0.08 seconds in, and the effects start 0.087 seconds
        /// after that; the sound is the one i steps after Game_Win_GetStar01 in the enum.
        /// </summary>
        IEnumerator starAnim(int i, int getStarCount)
        {
            if (!UITool.Validity(gameObject))
                yield break;

            bool active = i < getStarCount;
            UITool.SetGoActive(active, starGos[i]);

            yield return new WaitForSeconds(Star_AnimPlay_EnableGrayStar_Time);
            starGrays[i].enabled = !active;


            yield return new WaitForSeconds(STAR_ANIM_TIME - Star_AnimPlay_EnableGrayStar_Time);
            if (active)
            {
                SoundManager.Instance.Play(SoundType.Game_Win_GetStar01 + i, PlayMode.Once);
                UITool.SetGoActive(true, spotGo);
                UITool.SetGoActive(true, starEffs[i]);
            }
        }

        public void ShwoAllStar(int starCount)
        {
            for (int i = 0; i < STAR_COUNT; ++i)
            {
                bool active = i < starCount;
                UITool.SetGoActive(active, starGos[i]);
            }
        }
    }
}
