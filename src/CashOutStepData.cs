/*
 * Holds one withdrawal tier built by CashOutPanel from the server list: id, the level that unlocks
 * it, the amount in hundredths, and a flag that shows the novice mark. All values are set through
 * SetData.
 */
namespace IxroLia
{
    public class CashOutStepData
    {
        public CashOutStepData()
        {

        }

        public int id { get; private set; }         //ID
        public int stageOpen { get; private set; }  //开启关卡
        public int money { get; private set; }      //兑换金额
        public bool isNew { get; private set; }     //首次可兑换

        public void SetData(int id,int stageopen,int money,bool isnew)
        {
            this.id = id;
            stageOpen = stageopen;
            this.money = money;
            isNew = isnew;
        }
    }
}
