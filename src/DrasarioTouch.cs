using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Touch state of the frame for the cameras that take input (UI clicks themselves go through
    /// the EventSystem): Update samples the touches, LateUpdate keeps them as last frame's.
    /// </summary>
    public class DrasarioTouch
    {
        private readonly List<Camera> cameras = new List<Camera>();

        public int TouchCount { get; private set; }
        public int LastTouchCount { get; private set; }
        public bool TouchBegan { get { return TouchCount > 0 && LastTouchCount == 0; } }
        public bool TouchEnded { get { return TouchCount == 0 && LastTouchCount > 0; } }

        public void AddCamera(Camera camera, bool isUICamera)
        {
            if (camera == null || cameras.Contains(camera)) return;
            cameras.Add(camera);
        }

        public void Update()
        {
            TouchCount = cameras.Count > 0 ? Input.touchCount : 0;
        }

        public void LateUpdate()
        {
            LastTouchCount = TouchCount;
        }
    }
}
