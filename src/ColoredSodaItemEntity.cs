/*
 * Drives the scene view of the soda crate. Init creates five bottle views once, and when the
 * entity binds to a ColoredSodaItem the first four or five of them are placed at fixed offsets.
 * The item calls RemoveBottle each time a bottle goes, which plays that bottle's destroy animation
 * and shakes the box and the bottles that remain. Init must run before OnBind, because OnBind
 * reads the bottle list and the positions that Init builds.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace IxroLia
{
    public class ColoredSodaItemEntity : ItemEntity
    {
        /// <summary>
        /// Public so that the item can anchor its wrong-move animation on the Render child.
        /// </summary>
        public Transform m_WrongTransform;

        /// <summary>
        /// The five bottles in Soda1 to Soda5 order; an index into this list matches the same index
        /// in both position lists.
        /// </summary>
        List<SodaBottle> matchTypeItems;
        Animator m_BoxAnimator;
        List<Vector3> m_FourPos;
        List<Vector3> m_FivePos;

        public ColoredSodaItemEntity()
        {

        }

        public override void OnBind()
        {

            base.OnBind();

            // All five bottles are hidden first, so a four-bottle crate leaves the fifth bottle
            // hidden.
            foreach (var sodaBottle in matchTypeItems)
            {
                sodaBottle.OnHideItem();
            }

            ColoredSodaItem  redSolidItem = item as ColoredSodaItem;
            foreach (var sodaBottle in matchTypeItems)
            {
                sodaBottle.SetMatch(item.GetMatchType());
            }
            
            // Bottle i is reset at position i of the layout that fits the count; any count other
            // than 4 uses the five-slot layout.
            int count = redSolidItem.Count;
            if (count == 4)
            {
                for (int i = 0; i < count; i++)
                {
                    TaskManager.Instance.CreateTask(matchTypeItems[i].ResetItem(m_FourPos[i]));
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    TaskManager.Instance.CreateTask(matchTypeItems[i].ResetItem(m_FivePos[i]));
                }
            }
        }

        /// <summary>
        /// Precondition: count is between 1 and 5. Example: with count 3, bottle index 2 plays its
        /// destroy animation and its transform is returned for placing the collect animation, the
        /// box gets the Shake trigger, and bottles 1 and 0 shake.
        /// </summary>
        public Transform RemoveBottle(int count)
        {
            int i = count - 1;
            Transform transform = matchTypeItems[i].PlayDestory();

            m_BoxAnimator.SetTrigger("Shake");

            i--;
            while (i >= 0)
            {
                matchTypeItems[i--].PlayShake();
            }
            return transform;
        }

        public override void Init()
        {
            base.Init();
            // m_FivePos also serves as the guard, so the child lookup and bottle creation run once
            // per entity even if Init is called again.
            if (m_FivePos == null)
            {
                m_FivePos = new List<Vector3>(new Vector3[] {
                    new Vector3(-8.6f, -45, 0),
                    new Vector3(89.5f, -45, 0),
                    new Vector3(17f    , -13.6f, 0),
                    new Vector3(66.1f, -13.6f, 0),
                    new Vector3(41.8f, -45,0)
                });

                // Local offsets for the four-bottle layout, two bottles on each of two rows.
                m_FourPos = new List<Vector3>(new Vector3[] {
                    new Vector3(15        , -45, 0),
                    new Vector3(70        , -45, 0),
                    new Vector3(18    , -13.6f, 0),
                    new Vector3(63    , -13.6f, 0)
                });

                Transform t = container.Find("Container");
                m_BoxAnimator = t.GetComponent<Animator>();
                m_WrongTransform = t.Find("Render");

                GameObject bottle1 = t.Find("Render/SodaContainer/Soda1").gameObject;
                GameObject bottle2 = t.Find("Render/SodaContainer/Soda2").gameObject;
                GameObject bottle3 = t.Find("Render/SodaContainer/Soda3").gameObject;
                GameObject bottle4 = t.Find("Render/SodaContainer/Soda4").gameObject;
                GameObject bottle5 = t.Find("Render/SodaContainer/Soda5").gameObject;

                SodaBottle soda1 = new SodaBottle();
                SodaBottle soda2 = new SodaBottle();
                SodaBottle soda3 = new SodaBottle();
                SodaBottle soda4 = new SodaBottle();
                SodaBottle soda5 = new SodaBottle();

                soda1.InitItem(bottle1);
                soda2.InitItem(bottle2);
                soda3.InitItem(bottle3);
                soda4.InitItem(bottle4);
                soda5.InitItem(bottle5);

                matchTypeItems = new List<SodaBottle>();
                matchTypeItems.Add(soda1);
                matchTypeItems.Add(soda2);
                matchTypeItems.Add(soda3);
                matchTypeItems.Add(soda4);
                matchTypeItems.Add(soda5);
            }
        }
    }
}
