/*
 * A visual effect that caches its own transform in Init and later moves it to another transform's
 * position; SetEffect needs Init to have run first.
 */
using UnityEngine;

namespace IxroLia
{
    public class SodaEffectEntity : BaseEffectEntity
    {
        ParticleSystem glass;
        ParticleSystem[] water;
        Transform m_Main;

        public override void Init()
        {
            base.Init();
            m_Main = this.transform;
        }

        public void SetEffect(Transform mainTransform)
        {
            m_Main.position = mainTransform.position;
        }
    }
}
