/*
 * Animates a bubble flying from a fish item to a target cell along a quadratic Bézier curve built
 * from ten linear tween steps. Setting ownerId resolves the item entity and its transform, which
 * SetTarget then uses as the start point. SetTarget builds a DOTween sequence. When it completes,
 * it applies the reserved bubble to the cell and hands the animation back to AnimationManager. End
 * drops the references, which stops that final application.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BubbleAnimation : BaseAnim
    {
        private int _ownerId;
        private Cell _target;
        private int _dir;

        protected Transform _owner;
        protected Item ownerItem;
        protected ItemEntity itemEntity;
        private CellEntity cellEntity;

        private Sequence _sequence;

        public override AnimType animType
        {
            get { return AnimType.Bubble; }
        }

        public override bool needUpdate
        {
            get { return false; }
        }

        public override int level
        {
            get { return 105; }
        }

        /// <summary>
        /// This setter must run before SetTarget, which reads _owner.
        /// </summary>
        public override int ownerId
        {
            get { return _ownerId; }
            set
            {
                _ownerId = value;
                itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
                ownerItem = itemEntity.item;
                _owner = itemEntity.transform;
            }
        }

        public override void Clear()
        {
        }

        public override void End()
        {
            ownerItem = null;
            itemEntity = null;
            _target = null;
        }

        public void SetTarget(Cell cell, int dir)
        {
            _target = cell;
            _dir = dir;
            cellEntity = cell.cellEntity;
            cellEntity.ShowAddBubble();

            Vector3 ownLocalPos = _owner.localPosition;
            Vector3 cellPos = LevelEntityManager.Instance.GetCellPos(cell);
            Transform bubbleTrans = cellEntity.bubble2;

            // Direction 0 starts 48 units to the right of the owner, and any other value starts 48
            // units to the left.
            if (_dir == 0)
            {
                ownLocalPos.x += 48;
            }
            else
            {
                ownLocalPos.x -= 48;
            }

            bubbleTrans.transform.localPosition = ownLocalPos;

            int stepCount = 10;
            // un is half the start-to-cell offset in units of 80. For a cell 320 to the right on
            // the same row it is (2, 0).
            Vector3 un = (cellPos - ownLocalPos) * 0.5f / 80;
            // fix chooses which side of the straight line the arc bows toward, and direction 1
            // mirrors it.
            int fix = un.y <= 0 ? 1 : -1;
            if (_dir == 1)
            {
                fix *= -1;
            }

            // For un = (2, 0), magnitude 2 gives norm 1, time 0.5 (clamped to 0.3 to 0.8) and
            // time2 0.05.
            float norm = un.magnitude * 0.5f;
            float time = un.magnitude * 0.25f;
            time = Math.Min(0.8f, Math.Max(0.3f, time));
            float time2 = time / stepCount;

            // temp is un rotated 90 degrees, so tempUn is the unit normal to the flight line.
            Vector3 temp = new Vector3(-un.y, un.x);
            Vector3 tempUn = temp.normalized;
            Vector3 cp = Vector3.zero;

            // The control point is the midpoint expressed in cell units. It is multiplied back
            // by 80 so it shares the pixel space of the endpoints.
            cp.x = ownLocalPos.x / 80 + un.x;
            cp.y = ownLocalPos.y / 80 + un.y;
            // Continuing the example from (0, 0) to (320, 0), fix is 1 and cp becomes (2, 0) + (0,
            // 1), which is (160, 80) after scaling, so the arc bulges 80 upward.
            cp += tempUn * norm * fix;
            cp *= 80;

            // Kill(false) stops the old sequence without completing it, so its OnComplete does not
            // run and no bubble is applied for it.
            if (_sequence != null)
            {
                _sequence.Kill(false);
            }

            _sequence = DOTween.Sequence();
            // Every duration is multiplied by TimeScale, so a larger TimeScale lengthens the whole
            // flight.
            _sequence.AppendInterval(0.25f * GameSpeedManager.Instance.TimeScale);
            // Step i starts at 0.25 + 1.5·time2·i and lasts 1.5·time2, so with time2 = 0.05 the
            // last step ends at 0.25 + 0.075·11 = 1.075 before scaling.
            for (int i = 1; i <= stepCount; i++)
            {
                float t = (float)i / stepCount;
                Vector3 pos = GetBezierPosition(ownLocalPos, cp, cellPos, t);
                _sequence.Insert((0.25f + time2 * 1.5f * i) * GameSpeedManager.Instance.TimeScale,
                    bubbleTrans.DOLocalMove(pos,
                        time2 * 1.5f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));
            }

            Image image = bubbleTrans.GetComponentInChildren<Image>();
            // The image is reset to opaque white on each flight. It fades to 0.75 alpha starting
            // when step 5 begins, over the length of five steps.
            image.color = Color.white;
            _sequence.Insert(0.25f * GameSpeedManager.Instance.TimeScale +
                             time2 * 1.5f * 5 * GameSpeedManager.Instance.TimeScale,
                image.DOFade(0.75f, time2 * 1.5f * 5 * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));

            _sequence.OnComplete(() =>
            {
                // End nulls _target, so an ended animation does not apply its bubble.
                if (_target != null)
                {
                    _target.ApplyReservedBubble(this);
                }

                _sequence = null;
                AnimationManager.Instance.EnAnim(this);
            });
        }

        private Vector3 GetBezierPosition(Vector3 from, Vector3 control, Vector3 to, float t)
        {
            // This is the standard quadratic Bézier (1−t)²·P0 + 2(1−t)t·P1 + t²·P2. Only x and y
            // are computed, so z stays 0.
            Vector3 pos = Vector3.zero;
            pos.x = from.x * (1 - t) * (1 - t) + control.x * 2 * (1 - t) * t + to.x * t * t;
            pos.y = from.y * (1 - t) * (1 - t) + control.y * 2 * (1 - t) * t + to.y * t * t;
            return pos;
        }

        public override void Start()
        {
        }

        public override void Update()
        {
        }
    }
}
