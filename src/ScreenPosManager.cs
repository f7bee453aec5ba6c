/*
 * Holds shared anchor transforms for UI effects, such as goal slots, the move counter, prop slots,
 * the boss hit point and the score bar, and turns the current screen aspect into scale factors and
 * a vertical extent. The Init methods create empty GameObjects, and GetGoalPos, GetBossSkillPos
 * and StarBarPos then read their local positions, so the matching Init must run before those
 * getters. The fixed constants describe a 750 by 1334 layout whose half extents are 375 and 667.
 */
using UnityEngine;

namespace IxroLia
{
    public class ScreenPosManager
    {
        private static ScreenPosManager _sfManager;

        public const float BaseScreenPre = 0.5622189f;

        public Transform[] gameGoalPos = new Transform[4];
        public Transform movePos;
        public Transform[] gamePropPos = new Transform[4];

        public Transform bossTrans;

        public Transform scoreTrans;   //进度条的位置

        public const int ScreenLeft = -375;
        public const int ScreenRight = 375;
        public const int ScreenUp = 667;
        public const int ScreenDown = -667;

        public const int ScreenLeft2 = -535;
        public const int ScreenRight2 = 535;
        public const int ScreenUp2 = 827;
        public const int ScreenDown2 = -827;

        public const int ScreenWidth = 750;
        public const int ScreenHeight = 1334;

        public ScreenPosManager()
        {
            
        }

        public static ScreenPosManager Instance
        {
            get
            {
                if (_sfManager == null)
                {
                    _sfManager = new ScreenPosManager();
                }
                return _sfManager;
            }
        }

        public void InitGoalPos(GameTopPanel topPanel)
        {
            for (int i = 0; i < 4; i++)
            {
                // Creates four goal anchors named "goal 1" to "goal 4" on the UIEFFECT layer,
                // reset to zero position and unit scale before the top panel is called.
                GameObject go = new GameObject("goal " +(i+1));
                LayerManager.Instance.ChangeLayer(go.transform, GameLayer.UIEFFECT);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                gameGoalPos[i] = go.transform;
            }

            GameObject goMove = new GameObject("movePos");
            LayerManager.Instance.ChangeLayer(goMove.transform, GameLayer.UIEFFECT);
            goMove.transform.localPosition = Vector3.zero;
            goMove.transform.localScale = Vector3.one;
            movePos = goMove.transform;
            topPanel.InitGoalPos();
        }

        public void InitBossHurtPos(Transform bossPos)
        {
            GameObject go = new GameObject("bossPos");
            bossTrans = go.transform;
            LayerManager.Instance.ChangeLayer(bossTrans, GameLayer.UIEFFECT);
            // Copies the boss world position first, then shifts in local space: 100 right, 120 up
            // and z set to -300.
            bossTrans.position = bossPos.position;
            Vector3 pos = bossTrans.localPosition;
            pos.z = -300;
            pos.x += 100;
            pos.y += 120;
            bossTrans.localPosition = pos;
        }

        public void InitPropPos(GameBottomPanel gameBottomPanel)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject go = new GameObject();
                LayerManager.Instance.ChangeLayer(go.transform, GameLayer.UIEFFECT);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                gamePropPos[i] = go.transform;
            }
            gameBottomPanel.InitPropPos();
        }

        public void InitStarPos(Transform starFlag)
        {
            GameObject go = new GameObject("scoreTrans");
            scoreTrans = go.transform;
            // Uses the EFFECT layer, unlike the other anchors, which use UIEFFECT.
            LayerManager.Instance.ChangeLayer(scoreTrans, GameLayer.EFFECT);
            GameTools.Init(scoreTrans);
        }

        public void SetStarPos(Transform starFlag)
        {
            scoreTrans.position = starFlag.position;
        }

        public Vector3 GetGoalPos(int index)
        {
            // On boss levels the index is ignored and the goal point is the boss anchor jittered
            // by up to 50 units in x and y.
            if (LevelManager.Instance.IsBossLevel())
            {
                //BOSS 关卡开关卡是在Boss出现技能的地方
                Vector3 pos = bossTrans.localPosition;
                pos.x += Random.Range(-50f, 50f);
                pos.y += Random.Range(-50f, 50f);
                return pos;
            }
            else
            {
                return gameGoalPos[index].localPosition;
            }
        }

        public Vector3 GetBossSkillPos()
        {
            Vector3 pos = bossTrans.localPosition;
            pos.y -= 150;
            return pos;
        }

        //当前界面宽高比
        public float GetCurScreenPre()
        {
            int width = Screen.width;
            int height = Screen.height;

            return width * 1.0f / height;
        }

        //当前界面与正常界面的宽高比
        public float GetScreenScale()
        {
            // Example: a 1125 by 2436 screen gives a ratio of about 0.4618, so this returns about
            // 0.5622 / 0.4618 ≈ 1.217; GetScreenScaleTow returns the reciprocal.
            return BaseScreenPre / GetCurScreenPre();
        }

        public float GetScreenScaleTow()
        {
            return GetCurScreenPre() / BaseScreenPre;
        }

        public int GetFixedScreenUP()
        {
            //通过宽高比反推 UP 长度的坐标系数值
            float pre = Screen.height * 1.0f / Screen.width;
            // Example: 1080 by 1920 gives 1.7778 * 375 = 666.67, truncated to 666; 1125 by 2436
            // gives 812.
            float f = 375 * pre;

            return (int)f;
        }

        public int GetFixedScreenDown()
        {
            return -GetFixedScreenUP();
        }

        public Vector3 StarBarPos
        {
            get { return scoreTrans.localPosition; }
        }
    }

}
