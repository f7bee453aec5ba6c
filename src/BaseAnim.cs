/*
 * Defines the animation kinds and the abstract base shared by every animation. Subclasses supply
 * the lifecycle methods along with type, update need, level and owner. The base holds the pre/next
 * links for AnimationManager's intrusive running list, an attached listener, the recycled pool
 * flag and BlockEnd.
 */
namespace IxroLia
{
    /// <summary>
    /// Each value selects a class in AnimationManager.CreateAnim, except BubbleExplode, which has
    /// no case there.
    /// </summary>
    public enum AnimType
    {
        WrongMove,
        ///掉落
        Fall,
        MoveToSpecial,
        CollectRabbit,
        CollectRat,
        CollectBird,
        CollectDefualt,
        CollectNormal,
        Cube,
        CollectStone,
        CollectEgg,
        Bubble,
        Tip,
        CellTutorial,
        Explode,
        Jump,
        CollectColorRat,

        CollectBar,

        CollectClockBird,

        CollectBlaster,

        BallonGeneratorThrow,
        SoapBubble,
        BubbleExplode,
        ExporedBySuperMagic,
        CollectUfo
    }
    public abstract class BaseAnim
    {
        private IAnimTrigger _listener;
        private BaseAnim _pre;
        private BaseAnim _next;
        private bool _needUpdate;
        /// <summary>
        /// When true, AnimationManager.EnAnim and therefore KillAnimById leave the animation
        /// running and linked; AnimationManager.Clear still ends it.
        /// </summary>
        public bool BlockEnd = false;
        public abstract void Start();
        public abstract void End();
        public abstract void Clear();
        public abstract void Update();
        public abstract AnimType animType { get; }
        public abstract bool needUpdate { get; }
        /// <summary>
        /// Compared with the new animation's level when killOther is set: same-owner animations at
        /// or below that level are ended.
        /// </summary>
        public abstract int level { get; }
        public abstract int ownerId { get; set; }
        /// <summary>
        /// Set when the instance is placed in a pool and cleared when it is taken out, so one
        /// instance is never enqueued twice.
        /// </summary>
        public bool recycled { get; set; }

        /// <summary>
        /// pre and next are maintained only by AnimationManager's AddAnim and RemoveAnim, and are
        /// nulled when the animation is unlinked.
        /// </summary>
        public BaseAnim pre 
        {
            get
            {
                return this._pre;
            }
            set
            {
                this._pre = value;
            }
        }
        public BaseAnim next
        {
            get
            {
                return this._next;
            }
            set
            {
                this._next = value;
            }
        }

        public IAnimTrigger animListener
        {
            get
            {
                return this._listener;
            }
            set
            {
                this._listener = value;
            }
        }

        protected BaseAnim()
        {

        }
    }
}
