/*
 * Shows a colored ball item and plays its explosion glow. On bind, the tile id picks the ball
 * sprite and the idle particle color, the explosion effect is hidden, and the idle effect is
 * shown. Init looks up the child objects once, and every other method depends on those lookups.
 * OnExploreStart swaps the idle effect for the glow animation and tints both glow images through
 * shader HSV values. The static baseMaterial and GlowColorCount are shared by every instance: the
 * first glowing ball tints the shared material directly, while later ones get their own copy.
 * OnRemove undoes this.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia {
	public class DisBallItemEntity : SpecialItemEntity {
		/// <summary>
		/// Hashed once for the class so animator.Play takes an int instead of a state path string.
		/// </summary>
		static int animState = Animator.StringToHash("Base Layer.DisBall_FX");
		public static Material baseMaterial;
		/// <summary>
		/// Counts the glow tints handed out across all instances; it is incremented in
		/// ChangeGlowColor and decremented in OnRemove.
		/// </summary>
		public static int GlowColorCount = 0;
		/// <summary>
		/// Records that this instance incremented GlowColorCount, so OnRemove decrements it only
		/// for instances that did.
		/// </summary>
		bool colorCountAdded = false;

		/// <summary>
		/// True when this instance's glow images were given a copied material, which OnRemove swaps
		/// back to baseMaterial.
		/// </summary>
		bool materialChanged;
		EffectEntity startEffect;
		Image glow;
		Image glow2;
		Transform disBall_Fx;
		Animator animator;

		GameObject idleEffect;
		ParticleSystem idlePs;

		public static Color32 psRed     = new Color32( 255, 0, 0, 255 );
		public static Color32 psOrange  = new Color32( 255, 164, 0, 255 );
		public static Color32 psYellow  = new Color32( 255, 237, 0, 255 );
		public static Color32 psGreen   = new Color32( 51, 255, 0, 255 );
		public static Color32 psBlue    = new Color32( 0, 139, 255, 255 );
		public static Color32 psPurple  = new Color32( 146, 0, 255, 255 );

		public DisBallItemEntity() {
		}

		/// <summary>
		/// Needs Init to have run first, because idlePs and the objects touched by HidenAnimtion
		/// come from its lookups.
		/// </summary>
		public override void OnBind() {
			base.OnBind();

			UITool.ChangeImage(render, GetImg( item.GetTileId() ));
			idlePs.startColor = GetColor( item.GetTileId() );
			HidenAnimtion();
			idleEffect.SetActive(true);
			ShowRender();

			GameTools.Init( container );
		}

		public override void Init() {
			base.Init();

			// A null glow means the child lookups have not been done yet, so a reused entity runs
			// them only once.
			if (glow == null) {
				// anim
				disBall_Fx = container.Find("DisBall_Fx");
				animator = disBall_Fx.GetComponent<Animator>();
				glow = disBall_Fx.Find("DisBall_Glow").GetComponent< Image >();
				glow2 = disBall_Fx.Find("DisBall_Glow01").GetComponent< Image >();

				// idle
				idleEffect = container.Find("Disco_effect").gameObject;
				idlePs = container.Find("Disco_effect/Effect").GetComponent<ParticleSystem>();

				// Passing true also collects particle systems on inactive children, so they are
				// set up before the effect is first shown.
				var ps = container.Find("Disco_effect").GetComponentsInChildren< ParticleSystem >( true );
				UITool.SuitUIPs( ps );
			}

			// Per-use state is reset on every Init, even when the lookups are skipped.
			materialChanged = false;
			startEffect = null;
		}

		public override void OnRemove() {
			if (colorCountAdded) {
				colorCountAdded = false;
				GlowColorCount--;
				// The shared material itself is never replaced, so only instances that received a
				// copy need to restore it.
				if (materialChanged && baseMaterial != null) {
					glow.material = glow2.material = baseMaterial;
				}
				materialChanged = false;
			}
			base.OnRemove();
			HidenAnimtion();
		}

		Color32 GetColor( TileId tileId ) {
			switch(tileId) {
				case TileId.DiscoBallColor1:
					return psYellow;
				case TileId.DiscoBallColor2:
					return psRed;
				case TileId.DiscoBallColor3:
					return psBlue;
				case TileId.DiscoBallColor4:
					return psGreen;
				case TileId.DiscoBallColor5:
					return psPurple;
				case TileId.DiscoBallColor6:
					return psOrange;
			}
			// Any tile outside the six ball colors gets white particles.
			return Color.white;
		}

		string GetImg( TileId tileId ) {
			switch(tileId) {
				case TileId.DiscoBallColor1:
					return "ball_3.png";
				case TileId.DiscoBallColor2:
					return "ball_1.png";
				case TileId.DiscoBallColor3:
					return "ball_5.png";
				case TileId.DiscoBallColor4:
					return "ball_4.png";
				case TileId.DiscoBallColor5:
					return "ball_6.png";
				case TileId.DiscoBallColor6:
					return "ball_2.png";
			}
			// Any tile outside the six ball colors logs an error and gets an empty image name.
			Debug.LogError( "get DisBall Color : " + tileId );
			return "";
		}

		/// <summary>
		/// Returns hue, saturation and value in that order, as ChangeGlowColor reads them by index.
		/// Any other tile returns null, and ChangeGlowColor indexes that result without checking
		/// it.
		/// </summary>
		System.Collections.Generic.List<float> GetHSVColor( TileId tileId ) {
			switch(tileId) {
				case TileId.DiscoBallColor1: {
					var list = new System.Collections.Generic.List<float>();
					list.Add( 0.090f );
					list.Add( 0.054f );
					list.Add( 0.061f );
					return list;
				}

				case TileId.DiscoBallColor2: {
					var list = new System.Collections.Generic.List<float>();
					list.Add( -1.000f );
					list.Add( -0.02f );
					list.Add( -0.047f );
					return list;
				}

				case TileId.DiscoBallColor3: {
					var list = new System.Collections.Generic.List<float>();
					list.Add( 0.56f );
					list.Add( 0f );
					list.Add( 0.055f );
					return list;
				}

				case TileId.DiscoBallColor4: {
					var list = new System.Collections.Generic.List<float>();
					list.Add( 0.29f );
					list.Add( -0.013f );
					list.Add( -0.114f );
					return list;
				}

				case TileId.DiscoBallColor5: {
					var list = new System.Collections.Generic.List<float>();
					list.Add( 0.78f );
					list.Add( -0.027f );
					list.Add( -0.02f );
					return list;
				}

				case TileId.DiscoBallColor6: {
					var list = new System.Collections.Generic.List<float>();
					list.Add( 0.05f );
					list.Add( 0.02f );
					list.Add( 0.074f );
					return list;
				}
			}
			return null;
		}

		/// <summary>
		/// With the first ball, the count goes from 0 to 1 and the glow's own material becomes
		/// baseMaterial and is tinted in place. A second ball exploding while the first is still
		/// counted sees a count of 2 and gets a new copy, so its tint does not recolor the first
		/// ball. Both glow images of one ball always share one material.
		/// </summary>
		public void ChangeGlowColor( TileId tileId ) {
			colorCountAdded = true;
			GlowColorCount++;
			if (GlowColorCount == 1) {
				if (baseMaterial == null) {
					baseMaterial = glow.material;
				}
			} else {
				materialChanged = true;
				glow.material = glow2.material = new Material( baseMaterial );
			}

			var _hsv = GetHSVColor( tileId );
			glow.material.SetFloat("_Hue",       _hsv[0]);
			glow2.material.SetFloat("_Hue",      _hsv[0]);
			glow.material.SetFloat("_Saturation",_hsv[1]);
			glow2.material.SetFloat("_Saturation",_hsv[1]);
			glow.material.SetFloat("_Value",     _hsv[2]);
			glow2.material.SetFloat("_Value",    _hsv[2]);
		}

		/// <summary>
		/// Also releases the GLOWBG effect bound by OnExploreStart, so a reused entity does not
		/// keep it.
		/// </summary>
		public void HidenAnimtion() {
			disBall_Fx.gameObject.SetActive( false );
			glow.gameObject.SetActive( false );
			glow2.gameObject.SetActive( false );
			if (startEffect != null) {
				startEffect.ClearBind();
				startEffect = null;
			}
		}

		/// <summary>
		/// The glow is tinted before the effect object is activated, so it is never shown in the
		/// previous color.
		/// </summary>
		public void OnExploreStart() {
			// item entity
			HidenRender();
			SetLayer(GameLayer.EFFECT2);
			// anim
			ChangeGlowColor( item.GetTileId() );
			disBall_Fx.gameObject.SetActive( true );

			// idle
			idleEffect.SetActive(false);

			// 立即设置动画状态并开始播放
			animator.Play( animState );
			// Kept so that HidenAnimtion can clear the binding later.
			startEffect = EffectManager.Instance.BindEffect(GameEffectType.GLOWBG, item);
			startEffect.Play();
		}

		public override void OnThrowStart() {
			// The idle effect is hidden for the duration of a throw and shown again when the throw
			// ends.
			idleEffect.SetActive(false);
		}

		public override void OnThrowEnd() {
			idleEffect.SetActive(true);
		}
	}
}
