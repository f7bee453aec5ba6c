/*
 * Collects, in static lists, the matches of a move that form a combo or a special item; these
 * lists are checked together with TutorialDataManager. Append copies a CellMatch's cells into a
 * pooled MatchInfo and files it under comboInfos or specialInfos. Clear empties both lists and
 * returns their entries to a capped pool. ShouldSendSpecialMsg and ShouldSendCombineMsg each need
 * a non-empty list and a passing tutorial check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class MatchInfoManager
    {
        public static bool specialCheckEnable = true;

        public static bool combineCheckEnable = true;

        public static List<MatchInfo> specialInfos = new List<MatchInfo>();

        public static List<MatchInfo> comboInfos = new List<MatchInfo>();

        public static Queue<MatchInfo> cachedInfos = new Queue<MatchInfo>();

        private static void ClearList(List<MatchInfo> matchInfos)
        {
            // Each entry's cells are cleared before pooling, so a reused MatchInfo starts empty.
            for (int i = 0, length = matchInfos.Count; i < length; ++i)
            {
                MatchInfo temp = matchInfos[i];
                temp.Clear();
                RecyleMatchInfo(temp);
            }
            matchInfos.Clear();
        }

        public static void Clear()
        {
            ClearList(specialInfos);
            ClearList(comboInfos);
        }

        public static void Append(CellMatch cellMatch)
        {
            // A match with both flags is filed only as a combo under comboType, because hasCombo
            // is checked first.
            if (cellMatch.hasCombo || cellMatch.hasSpecialItem)
            {
                List<MatchInfo> targetMatchInfos = specialInfos;
                MatchInfo matchInfo = GetMatchInfo();

                if (cellMatch.hasCombo)
                {
                    targetMatchInfos = comboInfos;
                    matchInfo.matchType = cellMatch.comboType;
                    List<Cell> list = cellMatch.allCells;
                    for (int i = 0, length = list.Count; i < length; ++i)
                    {
                        matchInfo.Append(list[i]);
                    }
                    targetMatchInfos.Add(matchInfo);
                }
                else
                {
                    matchInfo.matchType = cellMatch.specialItemType;
                    List<Cell> list = cellMatch.allCells;
                    for (int i = 0, length = list.Count; i < length; ++i)
                    {
                        matchInfo.Append(list[i]);
                    }
                    targetMatchInfos.Add(matchInfo);
                }
            }
        }

        private static MatchInfo GetMatchInfo()
        {
            if (cachedInfos.Count > 0)
            {
                // Reuses a pooled instance; ClearList emptied it before pooling.
                return cachedInfos.Dequeue();
            }
            else
            {
                return new MatchInfo();
            }
        }

        private static void RecyleMatchInfo(MatchInfo info)
        {
            // The pool is capped at 50, and extra instances are dropped instead of enqueued.
            if (cachedInfos.Count < 50)
            {
                cachedInfos.Enqueue(info);
            }
        }

        public static bool ShouldSendSpecialMsg()
        {
            return specialInfos.Count > 0 && TutorialDataManager.NeedCheckSpecialProp();
        }

        public static bool ShouldSendCombineMsg()
        {
            return comboInfos.Count > 0 && TutorialDataManager.NeedCheckCombineProp();
        }
    }
}
