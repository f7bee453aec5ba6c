/*
 * Base class for tutorials made of numbered steps. Next lazily binds the tutorial to
 * TutorialPanel's force part, increments CurrentStep and calls Process, which starts the matching
 * ExcuteStep coroutine through TaskManager. Steps 1 to 8 are dispatched, and any other step number
 * does nothing. Subclasses override the steps they need; by default step 2 removes the tutorial
 * and the others finish at once. RemoveSelf hides every overlay, detaches the tutorial from its
 * manager and runs the finish callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class TutorialEntityBase
    {
        /// <summary>
        /// Starts at 0, so the first Next runs step 1.
        /// </summary>
        private int currentStep;
        public ConfTutorials config;
        public CellEntity clickedCell;
        protected Vector3 dialogPos;
        public TutorialForcePart tutorialManager;
        protected Action finishedCallBack;
        /// <summary>
        /// Level captured at Init and used in the step logs; it does not follow later level
        /// changes.
        /// </summary>
        public int userLevel;

        public  TutorialEntityBase()
        {
        }

        public int CurrentStep
        {
            get { return currentStep; }
            set { currentStep = value; }
        }

        public virtual void Init(TutorialForcePart tutorialManager)
        {
            this.tutorialManager = tutorialManager;
            userLevel = Bag.Inst.GetItemCount(EItemType.Level);
        }

        /// <summary>
        /// clickedCell is passed to Process and stored; forced is not read here.
        /// </summary>
        public virtual void Next(CellEntity clickedCell = null, bool forced = false)
        {
            if (tutorialManager == null)
            {
                Init(TutorialPanel.Instance.tutorialForcePart);
            }
            CurrentStep++;
            Process(clickedCell);
        }

        /// <summary>
        /// Calling Process directly runs the current step again without advancing it.
        /// </summary>
        public virtual void Process(CellEntity clickedCell)
        {
            this.clickedCell = clickedCell;
            switch (CurrentStep)
            {
                case 1:
                    TaskManager.Instance.CreateTask(ExcuteStep01());
                    break;
                case 2:
                    TaskManager.Instance.CreateTask(ExcuteStep02());
                    break;
                case 3:
                    TaskManager.Instance.CreateTask(ExcuteStep03());
                    break;
                case 4:
                    TaskManager.Instance.CreateTask(ExcuteStep04());
                    break;
                case 5:
                    TaskManager.Instance.CreateTask(ExcuteStep05());
                    break;
                case 6:
                    TaskManager.Instance.CreateTask(ExcuteStep06());
                    break;
                case 7:
                    TaskManager.Instance.CreateTask(ExcuteStep07());
                    break;
                case 8:
                    TaskManager.Instance.CreateTask(ExcuteStep08());
                    break;
            }
        }

        protected virtual IEnumerator ExcuteStep01()
        {
            yield break;
        }

        protected virtual IEnumerator ExcuteStep02()
        {
            RemoveSelf();
            yield return null;
        }

        protected virtual IEnumerator ExcuteStep03()
        {
            yield break;
        }

        protected virtual IEnumerator ExcuteStep04()
        {
            yield break;
        }

        protected virtual IEnumerator ExcuteStep05()
        {
            yield break;
        }

        protected virtual IEnumerator ExcuteStep06()
        {
            yield break;
        }

        protected virtual IEnumerator ExcuteStep07()
        {
            yield break;
        }

        protected virtual IEnumerator ExcuteStep08()
        {
            yield break;
        }

        /// <summary>
        /// Sorts the given list in place, keeps every cell that shares the largest X, and returns
        /// the one of those with the smallest Y. Example: (1,5), (3,2), (3,0) sort to (3,2), (3,0),
        /// (1,5), so the candidates are (3,2) and (3,0), and (3,0) is returned. An empty list
        /// throws at cellsList[0], and a non-empty one never yields null.
        /// </summary>
        public Cell GetFingerPosByCells(List<Cell> cellsList)
        {
            cellsList.Sort(SortByXPos);
            List<Cell> allX = new List<Cell>();
            allX.Add(cellsList[0]);
            for (int i = 1;i<cellsList.Count;i++)
            {
                if (cellsList[i].X == cellsList[0].X)
                {
                    allX.Add(cellsList[i]);
                }
            }
            allX.Sort(SortByYPos);
            return allX.Count > 0 ? allX[0] : null;
        }

        /// <summary>
        /// Orders by X descending and returns 0 for equal values, so List.Sort sees a
        /// consistent comparer.
        /// </summary>
        private int SortByXPos(Cell a,Cell b)
        {
            return a.X > b.X ? -1 : (a.X < b.X ? 1 : 0);
        }

        /// <summary>
        /// Sorts by ascending Y, so the candidate with the smallest Y comes first.
        /// </summary>
        private int SortByYPos(Cell a,Cell b)
        {
            return a.Y > b.Y ? 1 : -1;
        }

        /// <summary>
        /// A later call replaces the stored callback; RemoveSelf runs it at most once and then
        /// clears it.
        /// </summary>
        public void SetFinishCallBack(Action callback)
        {
            finishedCallBack = callback;
        }

        /// <summary>
        /// Hides the goal mask, cell highlight, plain overlay, dialog, finger and infinite-life
        /// prefab, and asks the manager to remove the current tutorial before the finish callback
        /// runs.
        /// </summary>
        public virtual void RemoveSelf()
        {
            tutorialManager.HideBlackWithGoal();
            tutorialManager.HideBlackWithCells();
            tutorialManager.HideBlackWithNone();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideInfiniteLifePrefab();
            tutorialManager.RemoveCurrentTutorial();
            if (finishedCallBack != null)
            {
                finishedCallBack();
                // Cleared after the call, so a second RemoveSelf only hides the overlays again.
                finishedCallBack = null;
            }
        }
    }
}
