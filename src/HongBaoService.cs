/*
 * Singleton that asks the server for HongBao balances and writes the reply into the Bag.
 * HongBaoGetYuERequest only builds the request, setting NotUse to 1, and returns it so callers can
 * send it themselves. SendHongBaoGetYuERequest builds and sends it and ignores its string
 * argument.
 */
using UnityEngine;
using PHongBao;
using Google.Protobuf;

namespace IxroLia
{
    public class HongBaoService : SingletonBase<HongBaoService>
    {
        public HongBaoService()
        {

        }

        public void SendHongBaoGetYuERequest(string s = null)
        {
            MsgSender.Instance.Send(HongBaoGetYuERequest());
        }

        public HongBaoGetYuERequest HongBaoGetYuERequest()
        {
            Debug.Log("--------------------------HongBaoGetYuERequest() ");
            HongBaoGetYuERequest req = new HongBaoGetYuERequest(OnHongBaoGetYuE);
            CTS_HongBao_Get_YuE_MSG msg = (CTS_HongBao_Get_YuE_MSG)req.baseMessage.MessageData;
            msg.NotUse = 1;
            return req;
        }

        private void OnHongBaoGetYuE(STC_HongBao_Get_YuE_MSG msg)
        {
            Debug.Log("--------------------------OnHongBaoGetYuE() " + msg.ErrorCode + " yuE:" + msg.AvailableBalance + " shenHe:" + msg.ProcessingAmount);
            if (msg.ErrorCode == 0)
            {
                int yueHaveOld = Bag.Inst.GetItemCount(EItemType.yuEhave);
                // marq is how far the available balance dropped: with 500 stored and 300 reported,
                // marq is 200 and a marquee message is queued; a rise or no change queues nothing.
                int marq = yueHaveOld - (int)msg.AvailableBalance;
                if (marq > 0)
                {
                    SingletonBase<MarqueeData>.instance.AddUserMsg(marq);
                }

                // The three Bag values are overwritten, not added to, so this reply replaces the
                // yuEshenHe amount that HongBaoPanel added locally after a claim.
                Bag.Inst.SetItemData(EItemType.yuEhave, (int)msg.AvailableBalance);
                Bag.Inst.SetItemData(EItemType.yuEshenHe, (int)msg.ProcessingAmount);
                Bag.Inst.SetItemData(EItemType.cunQianGuan, msg.CunQianGuan);

                Debug.Log("--------------------------Bag.Inst.GetItemCount yuE:" + Bag.Inst.GetItemCount(EItemType.yuEhave) + " shenHe:" + Bag.Inst.GetItemCount(EItemType.yuEshenHe) + " cunQianGuan:" + Bag.Inst.GetItemCount(EItemType.cunQianGuan));
            }
        }
    }
}
