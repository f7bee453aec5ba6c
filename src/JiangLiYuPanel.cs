/*
 * Shows a reward popup when the Game_Show_JiangLi event fires, then hides it on a timer. OnInit
 * caches the popup parts and subscribes, and OnDestroy unsubscribes. Each event picks an icon and
 * a sound by rank, adds score and starts the WaitEffect coroutine. While the texture image is
 * enabled, OnFrameUpdate advances the material's _RunTime value each frame, and it resets that
 * value to 0 once the texture is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class JiangLiYuPanel : BaseUIPanel
    {
        private GameObject jiangLiYuGo;
        private Image jiangLiIcon;
        private Image jiangLiTexture;
        /// <summary>
        /// Indexed by rank minus one, in the same order as soundList, so a rank picks matching
        /// entries from both lists.
        /// </summary>
        private List<string> iconNameList = new List<string> {"good","nice","cool","great","crazy","surprise"};
        private List<SoundType> soundList = new  List<SoundType>{ SoundType.Game_GetScoer_Good,SoundType.Game_GetScoer_Nice,SoundType.Game_GetScoer_Cool,SoundType.Game_GetScoer_Great,SoundType.Game_GetScoer_Crazy,SoundType.Game_GetScoer_Surprise };

        /// <summary>
        /// Stored once in OnInit and shared by WaitEffect and OnFrameUpdate, which both write its
        /// _RunTime value.
        /// </summary>
        private Material textureMaterial;

        protected override void OnInit()
        {
            base.OnInit();
            jiangLiYuGo = GetGameObjectByPath("JiangLiYu");
            jiangLiYuGo.SetActive(false);
            jiangLiIcon = GetUIComponentByPath<Image>("JiangLiYu/Jiangliyu01_fx/Image");
            jiangLiTexture = GetUIComponentByPath<Image>("JiangLiYu/Jiangliyu01_fx/Texture");
            textureMaterial = jiangLiTexture.material;
            GameEventManager.Instance.RegitsterEvent(GameEvent.Game_Show_JiangLi,OnShowJiangLiYu);
        }

        /// <summary>
        /// tempParam is a 1-based rank from 1 to 6. For example, 3 gives "cool.png" and
        /// Game_GetScoer_Cool, and any value outside 1 to 6 throws on the list index.
        /// </summary>
        public void OnShowJiangLiYu(int tempParam)
        {
            string spriteName = iconNameList[tempParam - 1] + ".png";
            var sprite = AssetBundleManager.GetInstance().LoadAsset(spriteName, typeof(Sprite)) as Sprite;
            jiangLiIcon.sprite = sprite;
            jiangLiIcon.SetNativeSize();
            jiangLiTexture.sprite = sprite;
            jiangLiTexture.SetNativeSize();
            
            jiangLiTexture.enabled = true;
            
            // Turning the object off before turning it on makes its components get
            // OnDisable/OnEnable even when it was already active from an earlier call.
            jiangLiYuGo.SetActive(false);
            jiangLiYuGo.SetActive(true);

            SoundManager.Instance.Play(soundList[tempParam - 1], PlayMode.Single, null, 1);

            GameEventManager.Instance.Fire(GameEvent.Game_Add_Score, 3);

            // Each call starts its own WaitEffect, so several calls close together give several
            // timers on the same objects.
            TaskManager.Instance.CreateTask(WaitEffect());
        }

        private IEnumerator WaitEffect()
        {
            // The texture shows for 1.5 s, and the whole popup stays 0.5 s longer before it hides.
            yield return TaskManager.Instance.GetWaitForSecond(1.5f);
            jiangLiTexture.enabled = false;
            if (textureMaterial != null)
            {
                textureMaterial.SetFloat("_RunTime", 0);
            }

            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            jiangLiYuGo.SetActive(false);
        }

        protected override void OnDestroy()
        {
            GameEventManager.Instance.UnRegisterEvent(GameEvent.Game_Show_JiangLi,OnShowJiangLiYu);
            base.OnDestroy();
        }

        private float runTime;
        /// <summary>
        /// Uses Time.deltaTime and ignores the delta argument. The reset branch writes only while
        /// runTime is nonzero, so an idle panel makes no material call each frame.
        /// </summary>
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);

            if (jiangLiTexture.enabled)
            {
                runTime += Time.deltaTime;
                textureMaterial.SetFloat("_RunTime", runTime);
            }
            else
            {
                if (runTime != 0)
                {
                    textureMaterial.SetFloat("_RunTime", 0);
                    runTime = 0;
                }
            }
        }
    }
}
