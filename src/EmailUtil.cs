/*
 * Keeps a client-side cache of mail items in the static mailList and drives the server requests
 * that fill and change it. Each Do…Request method builds a request, sets its message fields and
 * sends it through MsgSender. The matching private callback checks BackReason and ErrorCode and
 * shows a tip on failure. On success it rewrites mailList through AddMailItem, UpdateMailItem or
 * RmMailItem, and listeners learn of the change through Singleton events such as MailUpdateList
 * and MailRedPoint. reqType is shared between DoMailListRequest and its callback so that the same
 * list request is not sent twice while one is pending.
 */
using GEngine.Message;
using PMail;
using System;
using System.Collections.Generic;

namespace IxroLia
{
    public class EmailUtil
    {
        /// <summary>
        /// Holds the arg of the list request in flight, or 0 when none is pending.
        /// DoMailListRequest sets it, and OnMailListCallback clears it on every outcome, after
        /// passing it to the MailUpdateList event.
        /// </summary>
        private static int reqType = 0;

        /// <summary>
        /// Cached mail list read by the UI. MailId stays unique here because AddMailItem skips ids
        /// already present. The full-list and one-key callbacks rebuild it from scratch.
        /// </summary>
        public static List<MailItem> mailList = new List<MailItem>();

        /// <summary>
        /// Linear search by MailId that returns the first match or null; GetMailReward treats null
        /// as a missing mail.
        /// </summary>
        private static MailItem GetMailItem(string mailId)
        {
            foreach (var item in mailList)
            {
                if (item.MailId == mailId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the cached entry whose MailId matches with the new object and raises
        /// MailUpdateList with 2. When no entry matches, nothing is added and no event fires. The
        /// list is not re-sorted here, so callers needing display order call SortMailItem
        /// afterwards.
        /// </summary>
        public static void UpdateMailItem(MailItem item, bool isPickUp = false)
        {
            for (int i = 0; i < mailList.Count; i++)
            {
                if (item.MailId == mailList[i].MailId)
                {
                    mailList[i] = item;
                    Singleton.Instance.TriggerHandler<int>(UIEventDefine.MailUpdateList, 2);
                    break;
                }
            }
        }

        /// <summary>
        /// Appends only when no cached mail has the same MailId, so with duplicate ids in a server
        /// response the first one wins. Unlike UpdateMailItem and RmMailItem it raises no event;
        /// the callbacks fire their events after the whole batch.
        /// </summary>
        public static void AddMailItem(MailItem item)
        {
            for (int i = 0; i < mailList.Count; i++)
            {
                if (item.MailId == mailList[i].MailId)
                {
                    return;
                }
            }
            mailList.Add(item);
        }

        /// <summary>
        /// Removes the first entry with this MailId and raises MailUpdateList with 2, while an
        /// unknown id changes nothing and fires nothing. The break ends the loop right after
        /// RemoveAt, so the shifted indices are never walked.
        /// </summary>
        public static void RmMailItem(string mailId)
        {
            for (int i = 0; i < mailList.Count; i++)
            {
                if (mailId == mailList[i].MailId)
                {
                    mailList.RemoveAt(i);
                    Singleton.Instance.TriggerHandler<int>(UIEventDefine.MailUpdateList, 2);
                    break;
                }
            }
        }

        public static void SortMailItem()
        {
            // Display order: mails with unpicked attachments come first, then all others, and each
            // group is ordered newest first by SendTime.
            mailList.Sort((a, b) =>
            {
                // Attachment rules can decide only when at least one side has items; otherwise the
                // comparison falls straight through to SendTime.
                if (a.Items.Count + b.Items.Count > 0)
                {
                    if (a.Items.Count > 0 && b.Items.Count > 0)
                    {
                        // Both have attachments, so the unpicked one sorts first. For example, a
                        // picked and b not gives 1, which puts b ahead.
                        if (a.Pick != b.Pick)
                        {
                            return (a.Pick) ? 1 : -1;
                        }
                        else
                        {
                            // Same pick state, so comparing b to a puts the larger SendTime, the
                            // newer mail, first.
                            return b.SendTime.CompareTo(a.SendTime);
                        }
                    }

                    // Exactly one side has items at this point. If it is unpicked, that side
                    // leads; if it is picked, neither branch returns and SendTime decides.
                    // Example: a with unpicked items sent at 100 and b without items sent at 200
                    // gives -1, so a leads although it is older.
                    if (a.Items.Count > 0 && !a.Pick)
                    {
                        return -1;
                    }

                    if (b.Items.Count > 0 && !b.Pick)
                    {
                        return 1;
                    }
                }
                // Fallback for every pair not decided above: descending SendTime, with 0 for equal
                // times.
                if (a.SendTime < b.SendTime)
                {
                    return 1;
                }
                else if (a.SendTime > b.SendTime)
                {
                    return -1;
                }
                return 0;
            });
        }

        /// <summary>
        /// Counts mails that need attention: every unread mail, plus read mails whose attachments
        /// are not yet picked. Example: one unread mail, one read mail with picked items and one
        /// read mail with unpicked items give 2.
        /// </summary>
        public static int GetRedPointMailCount()
        {
            int count = 0;
            foreach (var item in mailList)
            {
                if (item.Read == false)
                {
                    count++;
                }
                else if (item.Items.Count > 0 && !item.Pick)
                {
                    count++;
                }
            }
            return count;
        }

        //***********************网络数据发送和回调

        public static void DoMailListRequest(int arg)
        {
            // A call whose arg equals the pending reqType sends nothing, so repeats with the same
            // arg are dropped while a request is in flight. Because reqType is 0 when idle, an arg
            // of 0 never sends.
            if (reqType == arg)
            {
                return;
            }
            reqType = arg;
            MailListRequest request = new MailListRequest(OnMailListCallback);
            CTS_MailList_MSG msg = request.baseMessage.MessageData as CTS_MailList_MSG;
            msg.NotNull = 1;
            MsgSender.Instance.Send(request);
        }

        private static void OnMailListCallback(STC_MailList_MSG msg, BackReason reason)
        {
            // On transport failure reqType is reset, so a later call with the same arg can send
            // again; the cached list is left as it was.
            if (reason != BackReason.OnSuccess)
            {
                reqType = 0;
                return;
            }
            // The list is rebuilt from the response rather than merged, so mails the server no
            // longer returns drop out of the cache.
            mailList.Clear();
            foreach (var item in msg.Items)
            {
                AddMailItem(item);
                // ReSetFlagReadMail runs once for each mail that is unread or unpicked, so it can
                // run several times for one response.
                if (!item.Read || !item.Pick)
                {
                    EmailPanel.ReSetFlagReadMail();
                }
            }
            // Sorting happens before the events so that listeners see display order. reqType is
            // the event argument, so it is cleared only after the event has read it.
            SortMailItem();
            Singleton.Instance.TriggerHandler<int>(UIEventDefine.MailUpdateList, reqType);
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint);
            reqType = 0;
        }

        public static void DoMailOneKeyRequest()
        {
            // Nothing is sent while the cache is empty, so one-key pick needs a loaded list first.
            if (mailList.Count <= 0)
            {
                return;
            }
            MailOneKeyRequest request = new MailOneKeyRequest(OnMailOneKeyCallback);
            CTS_Mail_Onekey_MSG msg = request.baseMessage.MessageData as CTS_Mail_Onekey_MSG;
            msg.Notnull = 1;
            MsgSender.Instance.Send(request);
        }

        private static void OnMailOneKeyCallback(STC_Mail_Onekey_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.GET_EMAIL_REWARD_BAD_SERVER_toString());
                return;
            }
            if (msg.ErrorCode != 0)
            {
                ConfErrorCode cfgErrorCode = ConfErrorCode.Get(msg.ErrorCode);
                SimpleTipPanel.Show(cfgErrorCode.clientStr);
                return;
            }
            // On success the cache is replaced by msg.Mails in the order given; SortMailItem is
            // not called on this path.
            mailList.Clear();
            foreach (var item in msg.Mails)
            {
                AddMailItem(item);
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint);

            // MailUpdateList fires only when rewards came back. With no Updates only the no-reward
            // tip shows, though mailList has still been replaced above.
            if (msg.Updates.Count > 0)
            {
                OpenRewardPanel.ShowOpenRewardPanel(msg.Updates, "邮件");
                Singleton.Instance.TriggerHandler<int>(UIEventDefine.MailUpdateList, 2);
            }
            else
            {
                SimpleTipPanel.Show(PackagedErrorCode.EMAIL_NO_REWARD_toString());
            }
        }

        public static void DoMailReadRequest(string mailId)
        {
            MailReadRequest request = new MailReadRequest(OnMailReadCallback);
            CTS_Mail_Read_MSG msg = request.baseMessage.MessageData as CTS_Mail_Read_MSG;
            msg.MailId = mailId;
            MsgSender.Instance.Send(request);
        }

        private static void OnMailReadCallback(STC_Mail_Read_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.READ_EAMIL_BAD_SERVER_toString());
                return;
            }
            if (msg.ErrorCode != 0)
            {
                ConfErrorCode cfgErrorCode = ConfErrorCode.Get(msg.ErrorCode);
                SimpleTipPanel.Show(cfgErrorCode.clientStr);
                return;
            }
            // Swaps in the server's updated copy of the mail by id, then refreshes the red-point
            // count, which depends on Read.
            EmailUtil.UpdateMailItem(msg.Mail);
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint);
        }

        public static void DoMailPickRequest(MailItem data)
        {
            MailPickRequest request = new MailPickRequest(OnMailPickCallback);
            CTS_Mail_Pick_MSG msg = request.baseMessage.MessageData as CTS_Mail_Pick_MSG;
            // Only the MailId of data is sent; the reply's Mail later replaces or removes the
            // cached entry.
            msg.MailId = data.MailId;
            MsgSender.Instance.Send(request);
        }

        private static void OnMailPickCallback(STC_Mail_Pick_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.GET_EMAIL_REWARD_BAD_SERVER_toString());
                return;
            }
            if (msg.ErrorCode != 0)
            {
                ConfErrorCode cfgErrorCode = ConfErrorCode.Get(msg.ErrorCode);
                SimpleTipPanel.Show(cfgErrorCode.clientStr);
                return;
            }
            // Updates or removes the cached mail according to msg.Remove and re-sorts, all before
            // the reward panel and the events.
            GetMailReward(msg.Mail, msg.Remove);
            OpenRewardPanel.ShowOpenRewardPanel(msg.Updates, "邮件");
            Singleton.Instance.TriggerHandler(UIEventDefine.MailPickSucc);
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRedPoint);
        }

        public static void DoMailRemoveRequest(string mailId)
        {
            MailRemoveRequest request = new MailRemoveRequest(OnRemoveCallback);
            CTS_Mail_Remove_MSG msg = request.baseMessage.MessageData as CTS_Mail_Remove_MSG;
            msg.MailId = mailId;
            MsgSender.Instance.Send(request);
        }

        private static void OnRemoveCallback(STC_Mail_Remove_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.DEL_EMAIL_BAD_SERVER_toString());
                return;
            }
            if (msg.ErrorCode != 0)
            {
                ConfErrorCode cfgErrorCode = ConfErrorCode.Get(msg.ErrorCode);
                SimpleTipPanel.Show(cfgErrorCode.clientStr);
                return;
            }
            // The reply's MailId, not the id sent, selects which cached entry is removed.
            EmailUtil.RmMailItem(msg.MailId);
            Singleton.Instance.TriggerHandler(UIEventDefine.MailRmSucc);
        }

        /// <summary>
        /// Formats the time left until stamp in whole days, hours or minutes. stamp is divided by
        /// 1000 before server time is subtracted, so stamp is in milliseconds and GetServerTime in
        /// seconds.
        /// </summary>
        public static string GetLimitDayStr(long stamp)
        {
            // 准备删除的信件
            long curStamp = TimeUtil.GetServerTime();
            int addSec = (int)(stamp / 1000 - curStamp);
            // A stamp already passed reports zero minutes instead of a negative value.
            if (addSec < 0)
            {
                return string.Format("剩余0分");
            }
            // Hours are truncated. For example, 90000 s gives 25 h, shown as 1 day because 25 / 24
            // is 1; 5400 s gives 1 h, shown in hours.
            int addHourFloat = (int)(addSec * 1f / 60f / 60f);
            if (addHourFloat >= 24)
            {
                return string.Format("剩余{0}天", addHourFloat / 24);
            }
            else if (addHourFloat >= 1)
            {
                return string.Format("剩余{0}时", addHourFloat);
            }
            else
            {
                // Under an hour here, so the result stays in 0..59. For example, 1800 s gives 30
                // minutes and 59 s gives 0 minutes.
                int addMin = (int)(addSec * 1f / 60f) % 60;
                return string.Format("剩余{0}分", addMin);
            }
        }

        /// <summary>
        /// Applies a pick reply to the cache. The original entry must already exist by MailId;
        /// otherwise an error is logged and nothing changes. With remove the cached entry is
        /// dropped, else newMail replaces it. Either helper raises MailUpdateList, and then the
        /// list is re-sorted.
        /// </summary>
        public static void GetMailReward(MailItem newMail, bool remove)
        {
            var item = GetMailItem(newMail.MailId);
            if (item == null)
            {
                Logger.LogError("找不到原来的邮件 : " + newMail.MailId);
                return;
            }

            if (remove)
            {
                EmailUtil.RmMailItem(item.MailId);
            }
            else
            {
                EmailUtil.UpdateMailItem(newMail);
            }

            SortMailItem();
        }

        public static void GetOneKeyMailReward(STC_Mail_Onekey_MSG msg)
        {
            // A nonzero ErrorCode shows the configured client text; with a zero code the method
            // returns without changing anything.
            if (msg.ErrorCode != 0)
            {
                ConfErrorCode cfgErrorCode = ConfErrorCode.Get(msg.ErrorCode);
                SimpleTipPanel.Show(cfgErrorCode.clientStr);
                return;
            }
        }
    }
}
