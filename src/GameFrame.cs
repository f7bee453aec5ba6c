using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>Ticked once a frame by GameFrame.</summary>
    public interface IUpdateListener
    {
        void FrameUpdate(float deltaTime);
    }

    /// <summary>Also gets the engine's late/fixed updates and pause notices.</summary>
    public interface IHighUpdateListener
    {
        void LateUpdate();
        void FixedUpdate();
        void OnApplicationPause(bool isPause);
    }

    public interface IDisposeData
    {
        void DisposeData();
    }

    public interface ILifeCycle
    {
        void Startup();
        void Terminate();
    }

    /// <summary>
    /// The game's entry component on the boot scene's root object: starts MainGameScript and runs
    /// the update listeners every frame.
    /// </summary>
    public class GameFrame : MonoBehaviour
    {
        public static int MFFrameRate = 30;

        private static GameFrame instance;
        private readonly List<IUpdateListener> listeners = new List<IUpdateListener>();
        private readonly List<IUpdateListener> running = new List<IUpdateListener>();
        private MainGameScript mainGame;

        public static GameFrame Instance()
        {
            return instance;
        }

        public void AddUpdateListener(IUpdateListener listener)
        {
            if (listener != null && !listeners.Contains(listener))
                listeners.Add(listener);
        }

        public void RemoveUpdateListener(IUpdateListener listener)
        {
            listeners.Remove(listener);
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            mainGame = new MainGameScript();
            mainGame.Startup();
        }

        void Update()
        {
            // A snapshot keeps the loop safe when listeners add or remove themselves; one removed
            // during the loop is not called afterwards.
            running.Clear();
            running.AddRange(listeners);
            float delta = Time.deltaTime;
            for (int i = 0; i < running.Count; i++)
            {
                if (listeners.Contains(running[i]))
                    running[i].FrameUpdate(delta);
            }
        }

        void LateUpdate()
        {
            if (mainGame != null) mainGame.LateUpdate();
        }

        void FixedUpdate()
        {
            if (mainGame != null) mainGame.FixedUpdate();
        }

        void OnApplicationPause(bool isPause)
        {
            if (mainGame != null) mainGame.OnApplicationPause(isPause);
        }

        void OnApplicationQuit()
        {
            if (mainGame != null) mainGame.Terminate();
        }
    }
}
