/*
 * Drives the visuals of a milk-can item: nine can animators, their particle effects, a shake
 * animator and the image used by the wrong-move animation. Init finds these under the container
 * once. OnBind resets every can to its starting pose and turns the particles off. dropEnd and
 * OnRemove put cans back under their home transforms and hide them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class MilkCanTossItemEntity : ItemEntity
    {
        public List<Animator> m_CanBoxAnimator;
        public Animator m_ShakeAnimator;
        public List<ParticleSystem> m_ParticleSystems;
        public Transform m_WrongTransform;
        private Image render;

        /// <summary>
        /// Stays zero until Init has found the cans, so OnBind and OnRemove loop over nothing
        /// before then.
        /// </summary>
        private int _boxCount = 0;

        /// <summary>
        /// The home parent of each can's transform, restored by InitBoxPos.
        /// </summary>
        private List<Transform> m_boxBase;

        public override void OnBind()
        {
            base.OnBind();
            for (int i = 0; i < _boxCount; i++)
            {
                Animator anim = m_CanBoxAnimator[i];
                anim.SetInteger("To", -1);
                anim.gameObject.SetActive(true);
                InitBoxPos(i);
            }

            foreach (ParticleSystem particle in m_ParticleSystems)
            {
                particle.gameObject.SetActive(false);
            }

            ShowRender();
        }

        public override void OnRemove()
        {
            for (int i = 0; i < _boxCount; i++)
            {
                dropEnd(i);
            }

            base.OnRemove();
        }

        public override void Init()
        {
            base.Init();
            // Runs only the first time, because m_ShakeAnimator stays set afterwards.
            if (m_ShakeAnimator == null)
            {
                m_ShakeAnimator = container.Find("Container").GetComponent<Animator>();
                m_WrongTransform = container.Find("Container/Render");
                m_CanBoxAnimator = new List<Animator>();
                m_ParticleSystems = new List<ParticleSystem>();

                const string baseStr = "Render/CanBoxContainer/CanBox{0}/box/Glass";
                const string boxbase = "MilkCanFxContainer/FX0{0}";
                m_boxBase = new List<Transform>();
                // Paths are numbered from 1, so list index 0 is CanBox1 and FX01, and index 8 is
                // CanBox9 and FX09.
                for (int i = 1; i < 10; i++)
                {
                    Transform baseTr = m_ShakeAnimator.transform;
                    Animator animator = baseTr.Find(string.Format(baseStr, i)).GetComponent<Animator>();
                    m_CanBoxAnimator.Add(animator);
                    ParticleSystem particleSystem = baseTr.Find(string.Format(boxbase, i)).GetComponent<ParticleSystem>();
                    m_ParticleSystems.Add(particleSystem);


                    // The Glass animator's grandparent is treated as the can's home; InitBoxPos
                    // puts the can's parent back under it.
                    m_boxBase.Add(animator.transform.parent.parent);
                }

                render = m_WrongTransform.GetComponent<Image>();
                _boxCount = m_CanBoxAnimator.Count;
            }
        }

        public void dropEnd(int index)
        {
            InitBoxPos(index);
            m_CanBoxAnimator[index].gameObject.SetActive(false);
        }

        /// <summary>
        /// Reparents the can's parent transform to its home and resets position and rotation to
        /// zero and scale to one, undoing any reparenting or animated pose.
        /// </summary>
        void InitBoxPos(int index)
        {
            var tr = m_CanBoxAnimator[index].transform.parent;
            tr.SetParent(m_boxBase[index]);
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
            tr.localEulerAngles = Vector3.zero;
        }

        public override void ShowRender()
        {
            render.enabled = true;
        }

        public override void HidenRender()
        {
            render.enabled = false;
        }

        public Animator GetCanBoxAni(int index)
        {
            return m_CanBoxAnimator[index];
        }
    }
}
