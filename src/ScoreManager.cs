/*
 * Keeps the running score of a level in a lazily created shared instance and reports every change
 * made through CurrentScore to LevelManager.OnScoreChanged.
 */
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// 分数管理类
    /// </summary>
    public class ScoreManager
    {
        private static ScoreManager _scManager;

        private int _currentScore;

        public ScoreManager()
        {
            
        }

        public static ScoreManager Instance
        {
            get
            {
                if (_scManager == null)
                {
                    _scManager = new ScoreManager();
                }
                return _scManager;
            }
        }

        public void Init()
        {
            // Writes the field directly, so this reset does not notify LevelManager.
            _currentScore = 0;
        }

        public int CurrentScore
        {
            get { return _currentScore; }
            set
            {
                _currentScore = value;
                //添加得分的处理
                LevelManager.Instance.OnScoreChanged(value);
            }
        }

        public int Score
        {
            get
            {
                if (Instance != null)
                {
                    return Instance.CurrentScore;
                }
                return -1;
            }
        }

        public void RaiseSudden(int score)
        {
            // Adds the score even when the level is cancelled, unlike RaiseScore.
            CurrentScore += score;
        }

        public void RaiseScore(int score)
        {
            // Scores arriving after LevelManager reports cancellation are dropped without any
            // notification.
            if (LevelManager.Instance.Cancelled)
            {
                return;
            }
            CurrentScore += score;
        }
    }

}
