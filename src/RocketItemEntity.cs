/*
 * Drives the visuals of a rocket piece. Init finds the "Rockets" container and its two animated
 * children. OnBind builds the four head transforms once, picks the pair for the rocket's
 * orientation and starts looping tweens. Each StartRotate turns the container a further -90
 * degrees. EndAnim, OnExplode and OnRemove stop the tweens, and OnRemove also restores each head's
 * cached position.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
	public class RocketItemEntity : SpecialItemEntity
	{
		public Transform Head1;		//方向
		public Transform Head2;

		public Transform[] Heads;

		private Vector3[] localPos;
		
		private Transform rocketContainer;
		private RectTransform AniRocket1;
		private RectTransform AniRocket2;

		public static Vector3 deltaVector3 = new Vector3 (0, 0, -90);
		private Vector3 targetVector3;
		
		private Tween tR1;
		private Tween tR2;
		private Tween tT;
		
		private const float RotateTime = 1f;
		public enum RocketAni
		{
			empty,	//正常
			turnVertical,	//新生成横直，旋转直的
			turnHorizontal,
			IdleVertical,
			IdleHorizontal
		}

		private int Max_Rocket = 4;
		public override void Init ()
		{
		    base.Init();
            Max_Rocket = 4;
            // localPos is allocated here, and OnBind writes into it, so Init must run before the
            // first OnBind.
            localPos = new Vector3[Max_Rocket];

            rocketContainer = render.transform.Find ("Rockets");
			AniRocket1 = rocketContainer.Find ("01").GetComponent<RectTransform> ();
			AniRocket2 = rocketContainer.Find ("02").GetComponent<RectTransform> ();
		}

		public override void OnBind()
		{
		    base.OnBind();

		    // Heads is built only on the first bind. localPos therefore keeps the head positions
		    // from that first bind, and OnRemove restores those positions.
		    if (Heads == null)
		    {
		        Heads = new Transform[Max_Rocket];
		        for (int i = 0; i < Max_Rocket; i++)
		        {
		            Heads[i] = container.Find("Head" + (i + 1));
                    localPos[i] = Heads[i].localPosition;
		        }
		    }
		    for (int i = 0; i < Max_Rocket; i++)
		    {
		        Heads[i].gameObject.SetActive(false);
		    }
            SetHeads();
		    ResetTrans();
		}

		public void SetHeads(bool isInit = true)
		{
		    bool isH = IsHrocket;
		    if (isH)
		    {
		        // Horizontal rockets use Heads[0] and Heads[1], and vertical ones use Heads[2] and
		        // Heads[3]. Passing false skips InitRender.
		        Head1 = Heads[0];
		        Head2 = Heads[1];
		    }
		    else
		    {
		        Head1 = Heads[2];
		        Head2 = Heads[3];
		    }
            if(isInit)
		        InitRender();
		}

		public void InitRender ()
        {
            bool isHRocket = IsHrocket;
            shadow.rectTransform.sizeDelta = GetShadowSize(isHRocket);
            render.gameObject.SetActive (true);

		    if (isHRocket)
		        targetVector3 = Vector3.zero;
		    else
                targetVector3 = new Vector3(0, 0, -90);
		    rocketContainer.localEulerAngles = targetVector3;
		    AniRocket2.localPosition = AniRocket1.localPosition = Vector3.zero;
		    // Both tweens loop forever (-1, Yoyo) and are not auto-killed, so they keep running
		    // until EndAnim kills them. Their duration is scaled by the game speed.
		    tR1 = AniRocket1.DOAnchorPosX (-2.7f, 0.5f * GameSpeedManager.Instance.TimeScale).SetLoops (-1, LoopType.Yoyo).SetAutoKill (false);
			tR2 = AniRocket2.DOAnchorPosX (5.4f, 0.5f * GameSpeedManager.Instance.TimeScale).SetLoops (-1, LoopType.Yoyo).SetAutoKill (false);
			
		}

		
		private bool IsHrocket {
			get {
				RocketItem rocketItem = item as RocketItem;
				return rocketItem.isHRocket;
			}
		}
		
		public Vector3 GetAngle(bool isHRocket)
        {
            return isHRocket ? Vector3.zero : new Vector3(0, 0, -90);
        }

        public Vector2 GetShadowSize(bool isHRocket)
        {
            return isHRocket ? new Vector2(76f, 30f) : new Vector2(68f, 28f);
        }
		
		public void StartRotate ()
		{
		    bool isHRocket = IsHrocket;
		    // Each call adds -90 degrees, and reaching -360 resets the target to 0. Vertical
		    // rockets start at -90, so they step -180, -270, then 0, then -90 again.
		    targetVector3 += deltaVector3;
		    if (targetVector3.z <= -360)
		    {
		        targetVector3 = Vector3.zero;
		    }
            if (tT != null) tT.Kill ();
			tT = rocketContainer.DOLocalRotate (targetVector3, 0.5f * GameSpeedManager.Instance.TimeScale);
            shadow.rectTransform.DOSizeDelta (GetShadowSize(isHRocket), 1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutCubic);
		}

		public void EndAnim ()
		{
			if (tR1 != null) tR1.Kill ();
			if (tR2 != null) tR2.Kill ();
			if (tT != null) tT.Kill ();
            tT = tR1 = tR2 = null;
		}

		public void OnExplode ()
		{
			EndAnim ();
			// Killing tT can stop the rotation partway, so the container is snapped to the final
			// target angle.
			rocketContainer.localEulerAngles = targetVector3;
		}

		public override void OnRemove ()
		{
		    base.OnRemove();
            for (int i = 0; i < Max_Rocket; i++)
		    {
                Heads[i].localPosition = localPos[i];
		    }
		    render.gameObject.SetActive (true);
			EndAnim ();
		}
	}
}
