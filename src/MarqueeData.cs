/*
 * Keeps a priority queue of scrolling-banner messages and, on a timer, adds generated messages
 * built from a random masked number and a weighted random amount. Init must run once before use:
 * it registers for per-frame updates, parses the interval table from PackagedParam.MARQUEE_CD,
 * builds the weighted amount list from ConfCash and then picks the first interval. FrameUpdate
 * counts nextTime down, and when it passes zero CreateNew picks the next interval and queues a
 * message. MarqueePanel drains the queue through GetFirst. AddMsg fires the event the panel
 * listens for when the queue goes from empty to non-empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class MarqueeData : SingletonBase<MarqueeData>, IUpdateListener, IDisposeData
    {
        /// <summary>
        /// 随机的号码前缀
        /// </summary>
        private int[] aLib = new int[5] { 13, 15, 16, 17, 18 };

        /// <summary>
        /// Seconds left until the next generated message; the countdown only runs while this is
        /// above zero.
        /// </summary>
        private float nextTime = 0;
        /// <summary>
        /// Ordered from highest priority at the front to lowest at the back; equal priorities keep
        /// their arrival order.
        /// </summary>
        private LinkedList<MarqueeObj> waitList = new LinkedList<MarqueeObj>();

        private bool init = false;

        /// <summary>
        /// Each interval entry must hold at least this many comma-separated integers, or parsing
        /// throws.
        /// </summary>
        private int DATA_LEN = 3;

        //每分配项 0 小时  1 最小间隔  2 最大间隔
        private List<int[]> config;

        /// <summary>
        /// ConfCash rows with a positive percent; fullPercent is the sum of their weights.
        /// </summary>
        private List<ConfCash> validList;

        private int fullPercent = 0;

        public MarqueeData()
        {
        }

        /// <summary>
        /// Scans from the tail for the first node whose priority is at least the new one and
        /// inserts after it. With queued priorities MaxValue, 0, 0, a new 0 goes last and a new
        /// MaxValue goes second. If no node qualifies, the message goes first. The event fires only
        /// when the queue was empty, because a panel that is already scrolling pulls the next item
        /// itself when its tween ends.
        /// </summary>
        public void AddMsg(MarqueeObj mo)
        {
            Logger.LogGreen("AddMsg => msg:" + mo.msg + " loopCount:" + mo.loopCount + " priority:" + mo.priority);
            if (waitList.Count == 0)
            {
                waitList.AddFirst(mo);
                GameEventManager.Instance.Fire((GameEvent)48, 0);
            }
            else
            {
                for (LinkedListNode<MarqueeObj> node = this.waitList.Last; node != null; node = node.Previous)
                {
                    if (mo.priority <= node.Value.priority)
                    {
                        this.waitList.AddAfter(node, mo);
                        return;
                    }
                }
                this.waitList.AddFirst(mo);
            }
        }

        /// <summary>
        /// Removes and returns the front, highest-priority message, or returns null when the queue
        /// is empty.
        /// </summary>
        public MarqueeObj GetFirst()
        {
            LinkedListNode<MarqueeObj> node = this.waitList.First;
            if (node != null)
                this.waitList.RemoveFirst();
            return node != null ? node.Value : null;
        }

        /// <summary>
        /// 显示自动跑马灯
        /// </summary>
        public void AddAutoMsg()
        {
            // Generated messages are skipped while the network is unreachable, but CheckTime has
            // already rearmed the timer.
            if(!NetworkState.IsNetReachable())
                return;
            MarqueeObj mo = new MarqueeObj();
            mo.msg = string.Format(PackagedLanguage.ti_xian_str_toString(), GetWord(), GetMoney());
            mo.loopCount = PackagedParam.MARQUEE_NUM();
            // Priority 0 puts generated messages behind any user message.
            mo.priority = 0;
            AddMsg(mo);
        }

        /// <summary>
        /// 显示用户的跑马灯
        /// </summary>
        public void AddUserMsg(int money)
        {
            MarqueeObj mo = new MarqueeObj();
            mo.msg = string.Format(PackagedLanguage.ti_xian_str_toString(), ReturnPhoneNO(DeviceUtil.phoneNum), UITool.GetHundredStr(money));
            mo.loopCount = PackagedParam.MARQUEE_NUM();
            // int.MaxValue puts the user's own message ahead of every queued generated one.
            mo.priority = int.MaxValue;
            AddMsg(mo);
        }

        /// <summary>
        /// Masks the middle four digits of each eleven-digit run, so "13812345678" becomes
        /// "138****5678". Input with no such run is returned unchanged.
        /// </summary>
        public string ReturnPhoneNO(string phoneNo)
        {
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(\\d{3})(\\d{4})(\\d{4})", System.Text.RegularExpressions.RegexOptions.None);
            phoneNo = rx.Replace(phoneNo, "$1****$3");
            return phoneNo;
        }

        /// <summary>
        /// 获取随机红包额度
        /// </summary>
        /// <returns></returns>
        private string GetMoney()
        {
            // Weighted pick: with percents 10 and 30, fullPercent is 40 and r falls in 0..39, so r
            // below 10 picks the first row and 10..39 picks the second. When no row has a positive
            // percent, nothing matches and a random value between 1 and 10 with one decimal is
            // returned instead.
            int r = UnityEngine.Random.Range(0, fullPercent);
            int n = 0;
            for (int i = 0; i < validList.Count; i++)
            {
                n += validList[i].percent;
                if (r < n)
                {
                    Debug.Log("r  :  " + r + "  n:" + n + "  fullPercent:" + fullPercent);
                    return UITool.GetHundredStr(validList[i].money);
                }
            }
            return UnityEngine.Random.Range(1F, 10F).ToString("F1");
        }

        public void DisposeData()
        {
        }

        /// <summary>
        /// Does nothing while nextTime is zero or less. This is the state left after CreateNew when
        /// CheckTime found no entry for the hour.
        /// </summary>
        public void FrameUpdate(float deltaTime)
        {
            if (nextTime > 0)
            {
                nextTime -= deltaTime;
                if (nextTime < 0)
                {
                    CreateNew();
                }
            }
        }

        private void CreateNew()
        {
            CheckTime();
            Debug.Log("nextTime  :  " + nextTime);
            AddAutoMsg();
        }

        /// <summary>
        /// Takes the hour of the synced server time and uses the first entry whose hour bound is
        /// above it. nextTime becomes a random whole number from the entry's minimum up to one
        /// below its maximum, because both are ints; entry 8,30,60 at hour 5 gives 30 to 59
        /// seconds. If no bound exceeds the hour, nextTime is left as it was.
        /// </summary>
        private void CheckTime()
        {
            DateTime cd = TimeUtil.GetClientDateTime(TimeUtil.GetSyncEndServerTime());
            int hour = cd.Hour;
            int[] data = null;
            for (int i = 0; i < config.Count; i++)
            {
                data = config[i];
                if (hour < data[0])
                {
                    nextTime = UnityEngine.Random.Range(data[1], data[2]);
                    break;
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            if (init)
                return;
            // Default 10-second delay, kept only if CheckTime finds no entry for the current hour.
            nextTime = 10;
            init = true;
            GameFrame.Instance().AddUpdateListener(this);
            // Must come before CheckTime, which reads config.
            LoadTimeData();
            CheckTime();
        }

        /// <summary>
        /// 装载显示的时间数据
        /// </summary>
        private void LoadTimeData()
        {
            // Entries are separated by '|' and their fields by ','; a non-numeric field makes
            // int.Parse throw.
            string[] strs = PackagedParam.MARQUEE_CD().Split('|');
            int lenn = strs.Length;
            config = new List<int[]>();
            for (int i = 0; i < lenn; i++)
            {
                string[] childStrs = strs[i].Split(',');
                int[] childData = new int[DATA_LEN];
                config.Add(childData);
                for (int j = 0; j < DATA_LEN; j++)
                {
                    childData[j] = int.Parse(childStrs[j]);
                }
            }

            //约定  m_percen > 0 就可以插入队列
            validList = new List<ConfCash>();
            for (int i = 0; i < ConfCash.array.Count; i++)
            {
                ConfCash cc = ConfCash.array[i];
                if (cc.percent > 0)
                {
                    // fullPercent is only ever added to, so this relies on Init's guard to run
                    // once.
                    fullPercent += cc.percent;
                    validList.Add(cc);
                }
            }
        }

        /// <summary>
        /// 获取一个随机的号码
        /// </summary>  
        /// <returns></returns>
        private string GetWord()
        {
            // Joins a prefix, one digit 0-9, "****" and a number 1000-9999, for example 13, 5 and
            // 4821 give "135****4821".
            string word = aLib[UnityEngine.Random.Range(0, aLib.Length)] + UnityEngine.Random.Range(0, 10).ToString() + "****" + UnityEngine.Random.Range(1000, 10000);
            Debug.Log("GerWord : " + word);
            return word;
        }
    }
}
