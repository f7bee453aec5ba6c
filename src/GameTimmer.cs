/*
 * Holds a static, writable frame time of 0.01667 seconds, roughly 1/60.
 */
using UnityEngine;

namespace IxroLia {
	public class GameTimmer {
        public static float deltaTime = 0.01667f;
	}
}
