/*
 * Runs a pooled particle effect made of a root ParticleSystem and its child systems. Init caches
 * these systems and, once per instance, finds the longest finite play time among them. PlayOnce
 * uses that time to set a removal time through the inherited SetRemoveTime, so ShouldRemove later
 * reports the effect as finished. Looping systems count as zero, so when every system loops the
 * effect plays with no removal time. Speed changes go to every cached system, and recycling sets
 * the speed back to 1.
 */
using UnityEngine;

namespace IxroLia
{
    public class BaseEffectEntity : EffectEntity
    {
        protected ParticleSystem[] allPs;
        protected ParticleSystem ps;
        protected float maxTime;
        /// <summary>
        /// Set on the first Init, so maxTime is worked out only once per instance. The cached
        /// arrays are not rebuilt either, so systems added later are not counted.
        /// </summary>
        private bool timeCounted;
        /// <summary>
        /// Holds the last applied speed so that a repeated call with the same value skips the
        /// loops. It starts at 1.
        /// </summary>
        private float _speed = 1f;

        public BaseEffectEntity()
        {
        }

        public override void Init()
        {
            base.Init();
            if (ps == null)
            {
                ps = gameObject.GetComponent<ParticleSystem>();
            }
            if (allPs == null)
            {
                allPs = gameObject.GetComponentsInChildren<ParticleSystem>();

            }

            if (!timeCounted)
            {
                timeCounted = true;
                maxTime = 0f;
                if (ps != null)
                {
                    // For example, a non-looping system with startDelay 0.5, duration 1 and
                    // startLifetime 2 gives 0.5 + max(1, 2) = 2.5 seconds.
                    float psTime = GetPsTime(ps);
                    if (psTime > maxTime)
                    {
                        maxTime = psTime;
                    }
                }
                if (allPs != null)
                {
                    for (int i = 0; i < allPs.Length; ++i)
                    {
                        float subTime = GetPsTime(allPs[i]);
                        if (subTime > maxTime)
                        {
                            maxTime = subTime;
                        }
                    }
                }
            }
        }

        public override void SetSpeed(float speed)
        {
            if (_speed == speed)
            {
                return;
            }
            _speed = speed;
            if (ps != null)
            {
                SetPsSpeed(ps, speed);
            }
            if (allPs != null)
            {
                for (int i = 0; i < allPs.Length; ++i)
                {
                    SetPsSpeed(allPs[i], speed);
                }
            }
        }

        private void SetPsSpeed(ParticleSystem ps, float speed)
        {
            var moduleMain = ps.main;
            moduleMain.simulationSpeed = speed;
        }

        private float GetPsTime(ParticleSystem ps)
        {
            float time = 0;
            var moduleMain = ps.main;
            if (!moduleMain.loop)
            {
                // Only the constant values of startDelay and startLifetime are read here.
                time = moduleMain.startDelay.constant + Mathf.Max(moduleMain.duration, moduleMain.startLifetime.constant);
            }
            return time;
        }

        public override void Play()
        {
            if (ps != null)
            {
                // Stop and Clear before Play restart the system from the beginning and drop
                // particles left over from an earlier play of this pooled instance.
                ps.Stop();
                ps.Clear();
                ps.Play();
            }
            if (allPs != null)
            {
                for (int i = 0; i < allPs.Length; ++i)
                {
                    allPs[i].Stop();
                    allPs[i].Clear();
                    allPs[i].Play();
                }
            }
        }

        public override void PlayOnce()
        {
            if (maxTime > 0f)
            {
                // Adds a 0.2 second margin, so a maxTime of 2.5 is removed once 2.7 seconds of
                // real time have passed.
                PlayInTime(maxTime + 0.2f);
            }
            else
            {
                // With maxTime at 0, no removal time is set, so the effect stays until it is
                // cleared or its bound item disappears.
                Play();
            }
        }

        public override void PlayInTime(float time)
        {
            Play();
            SetRemoveTime(time);
        }

        public override void OnRecycle()
        {
            base.OnRecycle();
            // Recycled effects start again at normal speed. Because SetSpeed returns early on an
            // equal value, the systems are only touched if the speed was changed.
            SetSpeed(1f);
        }
    }

}
