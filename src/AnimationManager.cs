/*
 * Runs board animations and their trigger listeners from a lazily created singleton. Animations
 * are taken from per-type queues or built fresh, linked onto an intrusive doubly linked list
 * through their pre/next fields, and started. Those with needUpdate are also placed in updateList
 * for per-frame Update calls. Ending an animation calls End, unlinks it, defers its removal from
 * updateList to the next Update, and recycles it. Listeners use a parallel scheme: GetListener,
 * AddListener, EndListener and RecyleListener, tracked in animListeners.
 */
using System.Collections.Generic;


namespace IxroLia
{
    public class AnimationManager
    {
        /// <summary>
        /// Backing field for Instance; created on first access, with no locking.
        /// </summary>
        private static AnimationManager _amManager;

        /// <summary>
        /// Per-type queues of finished animations. RecyleAnim enqueues only for types that already
        /// have a key here.
        /// </summary>
        private Dictionary<AnimType, Queue<BaseAnim>> animPools = new Dictionary<AnimType, Queue<BaseAnim>>();

        ///运行中的动画列表
        private BaseAnim runningAnimHead;
        /// <summary>
        /// Tail of the running list that starts at runningAnimHead. Head and tail are both null
        /// when nothing is running, and the tail lets AddAnim append without walking the list.
        /// </summary>
        private BaseAnim runningAnimTail;

		/// <summary>
		/// Animations whose needUpdate is true, ticked in order by Update.
		/// </summary>
		List<BaseAnim> updateList = new List<BaseAnim>();
        /// <summary>
        /// Pending removals from updateList, applied at the start of the next Update. An animation
        /// ended while Update is looping over updateList therefore does not shift the list being
        /// iterated.
        /// </summary>
        List<BaseAnim> removeList = new List<BaseAnim>();


		/// <summary>
		/// Per-ListenerType queues of recycled listeners; like animPools, a type is pooled only
		/// when its key already exists.
		/// </summary>
		private Dictionary<ListenerType, Queue<IAnimTrigger>> listenerPools = new Dictionary<ListenerType, Queue<IAnimTrigger>>();

		/// <summary>
		/// Listeners currently in use, searched by KillListenerById and recycled wholesale by
		/// Clear.
		/// </summary>
		private List<IAnimTrigger> animListeners = new List<IAnimTrigger>();

		/// <summary>
		/// Scratch list reused by KillListenerById, cleared before and after each use.
		/// </summary>
		public List<IAnimTrigger> tmpListeners = new List<IAnimTrigger>();

		public AnimationManager()
        {

        }

        public static AnimationManager Instance
        {
            get
            {
                if(_amManager == null)
                {
                    _amManager = new AnimationManager();
                }
                return _amManager;
            }
        }

        /// <summary>
        /// 加非动画表现的cube到动画
        /// </summary>
        /// <param name="item"></param>
        /// <param name="target"></param>
        public void AppendCubeAnimation(Item item, Cell target)
        {
            // Only one Cube animation may run per item; a second request while one runs is
            // ignored. Otherwise killOther true ends the item's other animations at or below the
            // Cube level before moving.
            BaseAnim anim = GetAnim(item, AnimType.Cube);
            if (anim != null)
            {
                return;
            }
            anim = this.ApplayAnimation(item, AnimType.Cube, null, true);
            (anim as CubeAnimation).MoveTO(target);
        }

        /// <summary>
        /// 加移动动画
        /// </summary>
        /// <param name="item"></param>
        /// <param name="target"></param>
        public void AppendMoveAnimation(Item item, Cell target)
        {
            // Same guard as the cube case: an item already running MoveToSpecial keeps that
            // animation, and the new target is dropped.
            BaseAnim anim = GetAnim(item, AnimType.MoveToSpecial);
            if (anim != null)
            {
                return;
            }
            anim = this.ApplayAnimation(item, AnimType.MoveToSpecial, null, true);
            (anim as MoveToAnimation).MoveTO(target);
        }

        /// <summary>
        /// 添加收集动画
        /// </summary>
        /// <param name="item"></param>
        /// <param name="anim"></param>
        /// <param name="goal"></param>
        public CollectAnimation AppendCollectAnimation(Item item, AnimType anim, ItemType goal)
        {
            // There is no duplicate check here, and killOther defaults to true. anim must be a
            // type whose CreateAnim class derives from CollectAnimation; otherwise ca is null and
            // SetGoal throws.
            BaseAnim animation = ApplayAnimation(item, anim, null);
            CollectAnimation ca = animation as CollectAnimation;
            ca.SetGoal(goal);
            return ca;
        }

        public void AppendBlasterCollectAnimation(Item item, Item masterItem, bool forSpecial)
        {
            // Skips items already running a blaster collect. The master must be a CollectorItem,
            // or MasterItem becomes null through the as cast.
            BaseAnim anim = GetAnim(item, AnimType.CollectBlaster);
            if(anim != null)
            {
                return;
            }
            BlasterCollectAnimation ca = ApplayAnimation(item, AnimType.CollectBlaster, null) as BlasterCollectAnimation;
            ca.MasterItem = masterItem as CollectorItem;
            ca.ForSpecialItem = forSpecial;
            ca.TryStart();
        }

        public void AppendBubbleAnimation(Item item, int dir, Cell target)
        {
            // killOther is false, so the bubble runs alongside whatever animations the item
            // already has.
            BaseAnim bubbleAnim = ApplayAnimation(item, AnimType.Bubble, null, false);
            (bubbleAnim as BubbleAnimation).SetTarget(target, dir);
        }

        public void AppendGenerateBallonAnimation(Item item, Cell from, Cell target, Direction dir)
        {
            BaseAnim bubbleAnim = ApplayAnimation(item, AnimType.BallonGeneratorThrow, null, false);
            (bubbleAnim as BallonGeneratorThrowAnimation).SetTarget(from, target, dir);
        }
        public void AppendSoapBubbleAnimation(Item item, Cell target)
        {
            BaseAnim bubbleAnim = ApplayAnimation(item, AnimType.SoapBubble, null, false);
            (bubbleAnim as SoapBubbleAnimation).SetTarget(target);
        }

        public void AppendExplodeAnimation(Item item, Direction dir,int force)
        {
            // Also passes killOther false; several explode or jump animations can coexist on one
            // item with its others.
            BaseAnim anim = ApplayAnimation(item, AnimType.Explode, null, false);
            (anim as ExplodeAnimtion).SetEffect(dir, force);
        }

        public void AppendJumpAnimation(Item item, int force, int cellY)
        {
            BaseAnim anim = ApplayAnimation(item, AnimType.Jump, null, false);
            (anim as JumpAnimtion).StartWithForce(force, cellY);
        }

        public void AppendFallAnimation(Item item, ListenerType listenerType)
        {
            // The first fall request for an item creates a Fall animation with a fresh listener,
            // registered in animListeners and owned by the item. Later requests reuse the running
            // DropAnimation and only call AppendCell, so repeated drops accumulate on one
            // animation.
            BaseAnim fallAnim = GetAnim(item, AnimType.Fall);
            if (fallAnim == null)
            {
                IAnimTrigger listener = GetListener(listenerType);
                AddListener(listener);
                fallAnim = ApplayAnimation(item, AnimType.Fall, listener, true);
            }
            (fallAnim as DropAnimation).AppendCell();
        }

        public BaseAnim ApplayAnimation(Item item, AnimType anim, IAnimTrigger listener = null, bool killOther = true)
        {
            // anim must be a type CreateAnim builds; BubbleExplode is not one. For such a type the
            // log is written and animation is still dereferenced on the following lines.
            BaseAnim animation = this.GetAnim(anim);
            if (animation == null)
            {
                UnityEngine.Debug.Log("anim is null");
            }
            // This runs before the new animation is linked, so it cannot end itself. It ends this
            // item's running animations whose level is at or below the new level. For example, a
            // level-5 animation ends the owner's levels 0 through 5 and leaves level 6 and above.
            if (killOther)
            {
                this.KillAnimById(item.id, animation.level);
            }
            // Tagging the animation and listener with the item id is what lets GetAnim(item,
            // type), KillAnimById and KillListenerById find them later.
            animation.ownerId = item.id;
            animation.animListener = listener;
            if (listener != null)
            {
                listener.ownerId = item.id;
            }
            // The animation is linked, and queued for updates if needed, before Start runs.
            this.AddAnim(animation);
            animation.Start();
            return animation;
        }

        public BaseAnim PlayBigWrongAnimation(Item item, UnityEngine.Transform t)
        {
            // Always kills the item's animations at or below the WrongMove level, and attaches no
            // listener.
            WrongAnimation animation = (this.GetAnim(AnimType.WrongMove) as WrongAnimation);
            this.KillAnimById(item.id, animation.level);
            animation.ownerId = item.id;
            animation.SetOwerTransform(t);
            this.AddAnim(animation);
            animation.Start();
            return animation;
        }

        public BaseAnim GetAnim(Item item, AnimType type)
        {
            // Linear walk from the head, returning the earliest-added running animation matching
            // both owner and type.
            BaseAnim cur = this.runningAnimHead;
            int itemId = item.id;
            while (cur != null)
            {
                if (cur.ownerId == itemId && cur.animType == type)
                {
                    return cur;
                }
                cur = cur.next;
            }
            return null;
        }

        /// <summary>
        /// Reuses a pooled instance when one exists. Clearing recycled is what lets RecyleAnim
        /// accept the instance again after it ends.
        /// </summary>
        private BaseAnim GetAnim(AnimType animType)
        {
            BaseAnim anim = null;
            if (this.animPools.ContainsKey(animType))
            {
                Queue<BaseAnim> animPool = this.animPools[animType];
                if (animPool != null && animPool.Count > 0)
                {
                    anim = animPool.Dequeue();
                    anim.recycled = false;
                }
            }
            if (anim == null)
            {
                anim = CreateAnim(animType);
            }
            return anim;
        }

        /// <summary>
        /// Maps each type to a new instance; unlisted types, BubbleExplode among them, return null.
        /// </summary>
        BaseAnim CreateAnim(AnimType animType)
        {
            switch (animType)
            {
                case AnimType.WrongMove:
                    return new WrongAnimation();
                case AnimType.Fall:
                    return new DropAnimation();
                case AnimType.MoveToSpecial:
                    return new MoveToAnimation();
                case AnimType.CollectRabbit:
                    return new CarrotCollectAnimation();
                case AnimType.CollectRat:
                    return new RatCollectAnimation();
                case AnimType.CollectBird:
                    return new DuckCollectAnimation();
                case AnimType.CollectDefualt:
                    return new DefaultCollectAnimation();
                case AnimType.CollectNormal:
                    return new SolidCollectAnimation();
                case AnimType.Cube:
                    return new CubeAnimation();
                case AnimType.CollectStone:
                    return new StoneCollectAnimation();
                case AnimType.CollectEgg:
                    return new EggCollectAnimation();
                case AnimType.Bubble:
                    return new BubbleAnimation();
                case AnimType.Tip:
                    return new TipAnimation();
                case AnimType.CellTutorial:
                    return new CellTutorialAnimation();
                case AnimType.Explode:
                    return new ExplodeAnimtion();
                case AnimType.Jump:
                    return new JumpAnimtion();
                case AnimType.CollectColorRat:
                    return new ColorRatCollectAnimation();
                case AnimType.CollectBar:
                    return new CollectBarAnimation();
                case AnimType.CollectClockBird:
                    return new ClockBirdCollectAnimation();
                case AnimType.CollectBlaster:
                    return new BlasterCollectAnimation();
                case AnimType.BallonGeneratorThrow:
                    return new BallonGeneratorThrowAnimation();
                case AnimType.SoapBubble:
                    return new SoapBubbleAnimation();
                case AnimType.ExporedBySuperMagic:
                    return new ExporedBySuperMagicAnimation();
                case AnimType.CollectUfo:
                    return new UfoCollectAnimation();
                default:
                    return null;
            }
        }

        public void EnAnim(BaseAnim anim)
        {
            // With BlockEnd set the call does nothing; the animation stays linked, running and
            // unpooled.
            if (anim.BlockEnd)
            {
                return;
            }
            // End runs while pre/next are still intact, then RemoveAnim unlinks the animation and
            // RecyleAnim pools it.
            anim.End();
            this.RemoveAnim(anim);
            this.RecyleAnim(anim);
        }

        void RecyleAnim(BaseAnim anim)
        {
            // This guard stops one instance being enqueued twice, for example by KillAnimById and
            // then Clear.
            if (anim.recycled)
            {
                return;
            }
            anim.recycled = true;
            AnimType animType = anim.animType;
            if (this.animPools.ContainsKey(animType))
            {
                Queue<BaseAnim> animPool = this.animPools[animType];
                // A key present with a null queue gets a fresh queue; absent keys are not pooled
                // at all.
                if (animPool == null)
                {
                    animPool = new Queue<BaseAnim>();
                    this.animPools[animType] = animPool;
                }
                animPool.Enqueue(anim);
            }
        }

        /// <summary>
        /// Appends at the tail. When the head is null the animation becomes both head and tail;
        /// otherwise it is linked after the current tail.
        /// </summary>
        void AddAnim(BaseAnim anim)
        {
            if (anim.needUpdate)
            {
                this.updateList.Add(anim);
            }
            if (this.runningAnimHead == null)
            {
                this.runningAnimHead = anim;
                this.runningAnimTail = anim;
            }
            else
            {
                if (this.runningAnimTail != null)
                {
                    this.runningAnimTail.next = anim;
                    anim.pre = this.runningAnimTail;
                    this.runningAnimTail = anim;
                }
            }
        }

        /// <summary>
        /// Works at any position in the list. For example, removing the only node leaves head and
        /// tail null, and removing the head promotes its next node. The animation's own links are
        /// cleared so a pooled instance carries no stale neighbours.
        /// </summary>
        void RemoveAnim(BaseAnim anim)
        {
            BaseAnim pre = anim.pre;
            BaseAnim next = anim.next;
            if (pre != null)
            {
                pre.next = next;
            }
            if (next != null)
            {
                next.pre = pre;
            }
            if (this.runningAnimHead == anim)
            {
                this.runningAnimHead = null;
                if (next != null)
                {
                    this.runningAnimHead = next;
                }
            }
            if (this.runningAnimTail == anim)
            {
                this.runningAnimTail = null;
                if (pre != null)
                {
                    this.runningAnimTail = pre;
                }
            }
            anim.pre = null;
            anim.next = null;
            if (anim.needUpdate)
            {
                this.removeList.Add(anim);
            }
        }

        /// <summary>
        /// With the default level of 100, every animation of that owner at level 100 or lower is
        /// ended. next is saved before EnAnim because EnAnim clears cur.next when it unlinks. A
        /// BlockEnd animation stays put, and the walk still moves on.
        /// </summary>
        public void KillAnimById(int id, int level = 100)
        {
            BaseAnim cur = this.runningAnimHead;
            while(cur != null)
            {
                if (cur.ownerId == id && cur.level <= level)
                {
                    BaseAnim next = cur.next;
                    this.EnAnim(cur);
                    cur = next;
                }
                else
                {
                    cur = cur.next;
                }
            }
        }

        /// <summary>
        /// Deferred removals are applied first, so animations ended last frame are not ticked. The
        /// loop re-reads Count, so animations added during a tick are updated in the same pass.
        /// </summary>
        public void Update()
        {
            if (this.removeList.Count > 0)
            {
                for (int i = 0;i < this.removeList.Count; i++)
                {
                    this.updateList.Remove(this.removeList[i]);
                }
                this.removeList.Clear();
            }
            for (int i = 0;i < this.updateList.Count; i++)
            {
                this.updateList[i].Update();
            }
        }

        /// <summary>
        /// Ends and pools every linked animation regardless of BlockEnd. Listeners are pooled but
        /// not ended, and removeList is left as is.
        /// </summary>
        public void Clear()
        {
            BaseAnim cur = this.runningAnimHead;
            while(cur != null)
            {
                BaseAnim anim = cur;
                cur = cur.next;
                anim.End();
                anim.pre = null;
                anim.next = null;
                this.RecyleAnim(anim);
            }
            this.runningAnimHead = null;
            this.runningAnimTail = null;
            this.updateList.Clear();

            foreach (IAnimTrigger listener in animListeners)
            {
                RecyleListener(listener);
            }
            animListeners.Clear();
        }

        #region Listener
        /// <summary>
        /// Returns a pooled listener when one exists. Otherwise it builds one for the three known
        /// types and returns null for any other ListenerType.
        /// </summary>
        public IAnimTrigger GetListener(ListenerType lType)
        {
            IAnimTrigger listener = null;
            if (this.listenerPools.ContainsKey(lType))
            {
                Queue<IAnimTrigger> listenPool = this.listenerPools[lType];
                if (listenPool != null && listenPool.Count > 0)
                {
                    listener = listenPool.Dequeue();
                    listener.recycled = false;
                }
            }
            if (listener != null)
            {
                return listener;
            }
            switch (lType)
            {
                case ListenerType.BoundDrop:
                    return new DropTrigger();
                case ListenerType.BoundDrop2:
                    return new SSFallTrigger();
                case ListenerType.BallonDrop:
                    return new BallDropListener();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Ends the listener, drops it from the active list and pools it, in that order.
        /// </summary>
        public void EndListener(IAnimTrigger animListener)
        {
            animListener.End();
            this.RemoveListener(animListener);
            this.RecyleListener(animListener);
        }

        public void RecyleListener(IAnimTrigger animListener)
        {
            if (animListener.recycled)
            {
                return;
            }
            animListener.recycled = true;
            ListenerType listenType = animListener.GetListenerType();
            if (this.listenerPools.ContainsKey(listenType))
            {
                Queue<IAnimTrigger> listenPool = this.listenerPools[listenType];
                if (listenPool == null)
                {
                    listenPool = new Queue<IAnimTrigger>();
                    this.listenerPools[listenType] = listenPool;
                }
                listenPool.Enqueue(animListener);
            }
        }

        public void RemoveListener(IAnimTrigger animListener)
        {
            this.animListeners.Remove(animListener);
        }

        public void AddListener(IAnimTrigger animListener)
        {
            this.animListeners.Add(animListener);
        }

        public void KillListenerById(int id)
        {
            // Matches are gathered first, because EndListener removes from animListeners and would
            // break the foreach enumerator if called inside the first loop.
            this.tmpListeners.Clear();
            foreach(IAnimTrigger trigger in animListeners)
            {
                if (trigger.ownerId == id)
                {
                    this.tmpListeners.Add(trigger);
                }
            }
            foreach(IAnimTrigger trigger in tmpListeners)
            {
                this.EndListener(trigger);
            }
            tmpListeners.Clear();
        }
        #endregion
    }
}
