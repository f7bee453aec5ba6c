/*
 * Keeps the red-gift counts the server sends for each stage and decides when to open the red-gift
 * UI panels. OnRequestEnterStage clears the state and asks the server for the stage's counts.
 * EnterStageCallBack stores them and clears m_SendMsg, so OnCheckStageCanThrowItemRedGift only
 * opens placement once that reply has arrived. TryFirstPutRedGiftToItem then marks random board
 * items, ReadyDisRedGift and OnDisItemFinish handle the random discard gift, and
 * TryShowADWhenPassLevel handles the level-clear gift. All of them end in OnRequestGetRedGift,
 * which picks the panel and whether an ad is needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PDef;
using POthers;
using System;
using PHongBao;
using static IxroLia.UICollection;

namespace IxroLia
{
    public class RedGiftManager
    {
        private static RedGiftManager m_Instance = null;
        /// <summary>
        /// Built on first access, and OnInit runs then, so the discard rate is read from
        /// PackagedParam only once.
        /// </summary>
        public static RedGiftManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new RedGiftManager();
                    m_Instance.OnInit();
                }
                return m_Instance;
            }
        }

        public RedGiftManager()
        {

        }


       
        /// <summary>
        /// Gifts still to place on board items; TryFirstPutRedGiftToItem spends one for each item
        /// it marks.
        /// </summary>
        private int m_NormalRedGiftCount;
        /// <summary>
        /// Discard gifts left for the stage; each winning roll in ReadyDisRedGift spends one.
        /// </summary>
        private int m_DisRedGiftCount;
        /// <summary>
        /// Only ever compared with zero here and never decremented.
        /// </summary>
        private int m_SuccessPassRedGiftCount;
        /// <summary>
        /// True from the enter-stage request until its callback runs.
        /// </summary>
        private bool m_SendMsg;
        private bool m_CanThrowRedGift;
        /// <summary>
        /// Chance from 0 to 1 of a discard gift on each ReadyDisRedGift call.
        /// </summary>
        private float m_DisRedGiftRate;
        private bool m_DisRunning;
        /// <summary>
        /// On this level, placement is forced onto the item at redGiftTutorialPos, read as (x, y).
        /// </summary>
        private int redGiftTutorialLevel = 2;
        private int[] redGiftTutorialPos = GameConst.redGiftTutorialPos;
        /// <summary>
        /// Set when a normal-element request comes in during a running discard, so OnDisItemFinish
        /// shows that panel instead.
        /// </summary>
        private bool m_DisDesNormalGiftItem;

        /// <summary>
        /// ResetData sets this to 999, which keeps the level-1 and level-2 no-ad rules off until a
        /// server reply lowers it.
        /// </summary>
        private int m_ServerStatus;

        public void OnInit()
        {
            ResetData();
            // The packaged value is scaled by 0.0001, so 2500 gives 0.25, about one win in four
            // rolls.
            m_DisRedGiftRate = PackagedParam.HONG_BAO_DISS_QIU_RATION()*0.0001f;
        }
        
        
        public void OnRequestEnterStage()
        {
            // Reset before sending, so a stage whose reply fails keeps zero counts rather than the
            // previous stage's.
            ResetData();
            int levelId = LevelManager.Instance.CurLevel;
            HongBaoEnterStageRequest req = new HongBaoEnterStageRequest(EnterStageCallBack);
            ((CTS_HongBao_Enter_Stage_MSG)req.baseMessage.MessageData).StageId = levelId;
            MsgSender.Instance.Send(req, false);
            m_SendMsg = true;
            m_CanThrowRedGift = false;
        }

        void EnterStageCallBack(STC_HongBao_Enter_Stage_MSG msg)
        {
            // Cleared even when msg is null, so a failed reply still allows placement, with every
            // count left at zero.
            m_SendMsg = false;
            if (msg != null)
            {
                Logger.LogGreen(string.Format("STC_HongBao_Enter_Stage_MSG:{0},Dis:{1},TongGuanAmount:{2},MoRenTeShuHongBao:{3}",msg.YuanSuAmount,msg.DissQiuAmount,msg.TongGuanAmount,msg.MoRenTeShuHongBao));
                m_NormalRedGiftCount = msg.YuanSuAmount;
                m_DisRedGiftCount = msg.DissQiuAmount;
                m_SuccessPassRedGiftCount = msg.TongGuanAmount;
                m_ServerStatus = msg.MoRenTeShuHongBao;
            }
           
        }

        public void OnCheckStageCanThrowItemRedGift()
        {
            // Placement opens only if the reply has already arrived; if it is still pending,
            // placement stays off until this is called again.
            m_CanThrowRedGift = m_SendMsg == false;
        }
        
        public void OnRequestGetRedGift(EADType index, HongBaoType type, List<int> paramList)
        {
            Logger.LogGreen("请求红包:"+type+"m_ServerStatus:"+m_ServerStatus);
            // StageYuanSu requests are delayed 0.5 s through a TaskManager coroutine and always
            // open panel 706.
            if (type == HongBaoType.StageYuanSu)
            {
                TaskManager.Instance.CreateTask(DelayShowRedGift(index,type,paramList,0.5f));
    
                return;
            }
            
            HongBaoParam param=new HongBaoParam(index,type,paramList);
            // A server status below 1 on level 1 skips the ad.
            if (m_ServerStatus < 1 && LevelManager.Instance.CurLevel == 1)
            {
                param.needAd = false;
            }
            // Level-clear and quest gifts use panel 704, and every other type uses 706.
            if (type == HongBaoType.TongGuan||type == HongBaoType.Quest)
            {
                StageManager.getInstance().CurrentStage.UIManager.ShowUI(704,param, EUIParentType.UICanvas);  
            }
            else
            {
                StageManager.getInstance().CurrentStage.UIManager.ShowUI(706,param, EUIParentType.UICanvas);  
            }
        }
        
        private IEnumerator DelayShowRedGift(EADType index, HongBaoType type, List<int> paramList,float delay)
        {
            yield return TaskManager.Instance.GetWaitForSecond(delay);
            HongBaoParam param=new HongBaoParam(index,type,paramList);
            // The same rule as level 1, but for level 2 with a threshold of 2. It is checked after
            // the delay, so it sees the state at display time.
            if (m_ServerStatus < 2 && LevelManager.Instance.CurLevel == 2)
            {
                param.needAd = false;
            }
            StageManager.getInstance().CurrentStage.UIManager.ShowUI(706,param, EUIParentType.UICanvas);  
        }

        public void TryFirstPutRedGiftToItem(Cell[][] cells)
        {
            Logger.LogRed("TryFirstPutRedGiftToItem:"+m_CanThrowRedGift+", Yuansu:"+m_NormalRedGiftCount+",Level:"+LevelManager.Instance.CurLevel);
            // Collects the candidates: existing cells holding a SolidColorItem that is not a
            // RandomSolidItem. On level 4, cells with X and Y both from 3 to 5 are left out.
            if (m_CanThrowRedGift)
            {
                List<SolidColorItem> tempItems = new List<SolidColorItem>();
                for (int i = 0; i < cells.Length; i++)
                {
                    for (int j = 0; j < cells[i].Length; j++)
                    {
                        Cell tempcell = cells[i][j];
                        if (tempcell != null && tempcell.Exists && tempcell.HasItem)
                        {
                            if (tempcell.curItem is RandomSolidItem)
                            {
                                continue;
                            }
                            else if (
                                LevelManager.Instance.CurLevel == 4 && 
                                        tempcell.X > 2 &&
                                        tempcell.X < 6 &&
                                        tempcell.Y > 2 &&
                                        tempcell.Y < 6)
                            {
                            }
                            else if (tempcell.curItem is SolidColorItem)
                            {
                                SolidColorItem solidColorItem = (SolidColorItem) tempcell.curItem;
                                tempItems.Add(solidColorItem);
                            }   
                        }
                    }
                }

                // Each pass marks one distinct item. It stops when the count reaches zero or the
                // candidates run out, and any leftover count is kept. Example: count 3 with 2
                // candidates marks 2 and leaves 1.
                while (m_NormalRedGiftCount > 0)
                {
                    if (tempItems.Count > 0)
                    {
                        m_NormalRedGiftCount--;
                        int randomIndex = UnityEngine.Random.Range(0, tempItems.Count);
                        SolidColorItem chooseItem = tempItems[randomIndex];
                        if (LevelManager.Instance.CurLevel == redGiftTutorialLevel)
                        {
                            // The cast requires the tutorial cell to hold a SolidColorItem.
                            chooseItem =
                                (SolidColorItem) LevelEntityManager.Instance
                                    .GetCellEntityByPos(redGiftTutorialPos[0],
                                        redGiftTutorialPos[1]).curCell.curItem;
                        }

                        chooseItem.SetRedGift(true);
                        tempItems.Remove(chooseItem);
                    }
                    else
                    {
                        break;
                    }
                }
                
            }
        }

        public void ReadyDisRedGift()
        {
            if (m_CanThrowRedGift && m_DisRedGiftCount > 0)
            {
                // Example: with a rate of 0.25, a roll of 0.2 spends a gift and starts a discard,
                // while 0.3 does nothing.
                bool canDisGift = UnityEngine.Random.Range(0f, 1f) <= m_DisRedGiftRate;
                if (canDisGift)
                {
                    m_DisRedGiftCount--;
                    m_DisRunning = true;
                    Logger.LogYellow("CurDisLeftGift:"+m_DisRedGiftCount);
                }
            }
        }


        public void OnDisItemFinish()
        {
            // Runs when the discard finishes and uses up the running flag, so it acts once per
            // discard.
            if (m_DisRunning)
            {
                //找钻头
                if (m_DisDesNormalGiftItem)
                {
                    // A normal-element request that arrived during the discard takes this turn,
                    // and the discard gift panel is not shown.
                    int index= (int) EADType.GameAdnorElement;
                    int type= (int) HongBaoType.StageYuanSu;
                    List<int> paramList=new List<int>();
                    paramList.Add(LevelManager.Instance.CurLevel);
                    OnRequestGetRedGift((EADType)index,(HongBaoType)type,paramList);
                }
                //找普通红包
                else
                {
                    int index= (int) EADType.GameAddis;
                    int type= (int) HongBaoType.DissQiu;
                    List<int> paramList=new List<int>();
                    paramList.Add(LevelManager.Instance.CurLevel);
                    OnRequestGetRedGift((EADType)index,(HongBaoType)type,paramList);
                }
                // Both flags are cleared so the next discard starts clean.
                m_DisRunning = false;
                m_DisDesNormalGiftItem = false;
            }
        }


        public void ShowADByNormal()
        {
            // Requests are dropped unless the level is running, paused or in tutorial.
            if (LevelManager.Instance.GetLevelState() == Level_State.RUNNING ||
                LevelManager.Instance.GetLevelState() == Level_State.PAUSE ||
                LevelManager.Instance.GetLevelState() == Level_State.Tutorial)
            {
                //如果存在播放中的丢弃红包动画找爆炸钻头，就要转成普通的
                if (m_DisRunning)
                {
                    // Deferred so that only one panel opens; OnDisItemFinish sends it when the
                    // discard ends.
                    m_DisDesNormalGiftItem = true;
                }
                else
                {
                    int index= (int) EADType.GameAdnorElement;
                    int type= (int) HongBaoType.StageYuanSu;
                    List<int> paramList=new List<int>();
                    paramList.Add(LevelManager.Instance.CurLevel);
                    OnRequestGetRedGift((EADType)index,(HongBaoType)type,paramList);    
                }
                
            }
            
        }

        public void TryShowADWhenPassLevel()
        {
            if (m_SuccessPassRedGiftCount > 0)
            {
                int index= (int) EADType.GameAdpass;
                int type = (int) HongBaoType.TongGuan;
                List<int> paramList = new List<int>();
                paramList.Add(LevelManager.Instance.CurLevel);
                OnRequestGetRedGift((EADType) index, (HongBaoType) type, paramList);
            }
        }

        public bool CheckPassLevel()
        {
            return m_SuccessPassRedGiftCount > 0;
        }


        /// <summary>
        /// Leaves m_SendMsg, m_CanThrowRedGift and the discard rate as they are.
        /// </summary>
        public void ResetData()
        {
            m_NormalRedGiftCount = 0;
            m_DisRedGiftCount = 0;
            m_SuccessPassRedGiftCount = 0;
            m_DisDesNormalGiftItem = false;
            m_DisRunning = false;
            m_ServerStatus = 999;
        }
        
    }

   
}
