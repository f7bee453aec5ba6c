// Stand-in for the Spine runtime (Spine, Spine.Unity): no drawing; each animation lasts a fixed 0.5 s of game time, so Complete and End fire on the player loop.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    // Blank skeleton data: it knows an animation once it has been asked for by name.
    public class SkeletonData
    {
        public const float AnimationDuration = 0.5f;

        public List<Animation> Animations { get; } = new List<Animation>();

        public Animation FindAnimation(string name)
        {
            var a = Animations.Find(x => x.Name == name);
            // An unknown name gets a new 0.5 s animation here; the Spine runtime's FindAnimation
            // returns null instead.
            if (a == null) Animations.Add(a = new Animation(name, AnimationDuration));
            return a;
        }
    }

    public class TrackEntry
    {
        internal bool ended;

        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float AnimationStart { get; set; }
        public float AnimationEnd { get; set; }

        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryDelegate End;

        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);

        public override string ToString() => Animation == null ? "<none>" : Animation.Name;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        static readonly Animation EmptyAnimation = new Animation("<empty>", 0);

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly List<TrackEntry> replaced = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            SetCurrent(trackIndex, data.FindAnimation(animationName), loop);

        /// <summary>
        /// mixDuration is ignored, so the track switches at once with no mix-out.
        /// </summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration) => SetCurrent(trackIndex, EmptyAnimation, false);

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        TrackEntry SetCurrent(int trackIndex, Animation animation, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var old = tracks[trackIndex];
            if (old != null && !old.ended) replaced.Add(old);
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop, AnimationEnd = animation.Duration };
            tracks[trackIndex] = entry;
            return entry;
        }

        // Advances every track: a looping entry completes each cycle; any other completes once and then ends. Replaced entries end here too.
        public void Update(float delta)
        {
            if (replaced.Count > 0)
            {
                var ending = replaced.ToArray();
                replaced.Clear();
                foreach (var e in ending) Finish(e);
            }
            for (int i = 0; i < tracks.Count; i++)
            {
                var e = tracks[i];
                if (e == null) continue;
                float last = e.TrackTime;
                e.TrackTime += delta;
                float cycle = e.AnimationEnd - e.AnimationStart;
                if (e.Loop)
                {
                    if (cycle <= 0 || (int)(e.TrackTime / cycle) > (int)(last / cycle)) FireComplete(e);
                }
                else if (e.TrackTime >= cycle)
                {
                    tracks[i] = null;
                    FireComplete(e);
                    Finish(e);
                }
            }
        }

        void FireComplete(TrackEntry e)
        {
            e.OnComplete();
            Complete?.Invoke(e);
        }

        void Finish(TrackEntry e)
        {
            if (e.ended) return;
            e.ended = true;
            e.OnEnd();
            End?.Invoke(e);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        SkeletonData skeletonData;
        AnimationState animationState;

        public SkeletonData SkeletonData => skeletonData ??= new SkeletonData();

        public AnimationState AnimationState => animationState ??= new AnimationState(SkeletonData);

        public virtual void Update() => AnimationState.Update(UnityEngine.Time.deltaTime);
    }
}
