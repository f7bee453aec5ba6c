/*
 * Drives another unit's floating info widget. SetRemoteInfo fixes the side and colors,
 * UpdateRemoteInfo fills the health and armor bars, and Reload starts a timed reload bar. OnUpdate
 * advances that bar and counts AimTime down each frame. SetRemoteInfo must run before
 * UpdateRemoteInfo, since isEnemy picks which health bar gets filled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia.UIComponent
{
    public class UIRemote : GameUIComponent
    {
        private static Color EnemyNameColor = new Color(1.0f, 0.25882354f, 0.25882354f, 1);
        private static Color MateNameColor = new Color(0.101960786f, 0.98039216f, 1f, 1);

        private static Color EnemyNameOutlineColor = new Color(0.3019608f, 0.047058824f, 0.047058824f, 1);
        private static Color MateNameOutlineColor = new Color(0f, 0.11372549f, 0f, 1);

        private static Color EnemyReloadColor = new Color(1f, 0.015686275f, 0.015686275f, 1);
        private static Color MateReloadColor = new Color(0.18431373f, 0.75686276f, 0.0f, 1);

        /// <summary>
        /// Seconds left in the aim state; OnUpdate lowers it by delta while it is positive, and
        /// IsAimAt is true until it reaches zero or below.
        /// </summary>
        public float AimTime { get; set; }


        private bool isEnemy;

        private Image enemyHp;
        private Image mateHp;

        private Image armor;

        private Text name;

        private Image reloadIcon;
        private Image reloadBar;

        protected override void OnInit()
        {
            base.OnInit();
            enemyHp = GetUIComponentByPath<Image>("Hp/EnemyHp");
            mateHp = GetUIComponentByPath<Image>("Hp/MateHp");
            armor = GetUIComponentByPath<Image>("Armor/Bar");

            name = GetUIComponentByPath<Text>("Name");

            reloadIcon = GetUIComponentByPath<Image>("Reload");
            reloadBar = GetUIComponentByPath<Image>("Reload/Bar");
        }

        public void UpdateRemoteInfo(int curHp, int maxHp, int curArmor, int maxArmor)
        {
            // Cast to float before dividing so the ratio is not truncated by integer division: 30
            // of 120 gives 0.25.
            float value = ((float)curHp) / maxHp;
            value = Mathf.Clamp01(value);
            if (isEnemy)
            {
                enemyHp.fillAmount = value;
            }
            else
            {
                mateHp.fillAmount = value;
            }
            value = ((float)curArmor / (float)maxArmor);
            armor.fillAmount = value;
        }

        public void SetRemoteInfo(string name, bool isEnemy)
        {
            this.name.text = name;
            this.isEnemy = isEnemy;

            // Only the chosen side's health bar is activated here, and the Name object must carry
            // an Outline component for its effect color to be set.
            if (isEnemy)
            {
                this.name.color = EnemyNameColor;
                this.name.GetComponent<Outline>().effectColor = EnemyNameOutlineColor;
                enemyHp.gameObject.SetActive(true);

                reloadIcon.color = EnemyReloadColor;
                reloadBar.color = EnemyReloadColor;
            }
            else
            {
                this.name.color = MateNameColor;
                this.name.GetComponent<Outline>().effectColor = MateNameOutlineColor;

                mateHp.gameObject.SetActive(true);
                reloadIcon.color = MateReloadColor;
                reloadBar.color = MateReloadColor;
            }
        }

        bool reloading = false;
        float step = 1;
        public void Reload(float reloadTime)
        {
            reloadIcon.gameObject.SetActive(true);
            reloadBar.fillAmount = 0;
            reloading = true;
            // Fill added per second: a 2-second reload gives step 0.5, so at 60 frames per second
            // each UpdateReload adds about 0.0083.
            step = 1 / reloadTime;
        }


        public void UpdateReload(float delta)
        {
            if (reloading)
            {
                reloadBar.fillAmount += (delta * step);
                // Ending just above 0.99 instead of at exactly 1 lets the summed float steps
                // finish the reload, and the icon is hidden then.
                if (reloadBar.fillAmount > 0.99f)
                {
                    reloading = false;
                    this.reloadIcon.gameObject.SetActive(false);

                }
            }
        }

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            if (AimTime > 0)
            {
                AimTime -= delta;
            }
            UpdateReload(delta);
        }

        public bool IsAimAt
        {
            get
            {
                return AimTime > 0;
            }
        }
    }
}
