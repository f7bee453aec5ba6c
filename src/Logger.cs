/*
 * Sends game log text to UnityEngine.Debug at info, warning or error level. Each two-argument form
 * first passes through Tagged, and every coloured form, tagged or not, goes through Colored, which
 * logs at info level only.
 */
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// The game's log facade over UnityEngine.Debug. The two-argument forms take a tag (the
    /// writer's name or topic) before the message; the coloured forms wrap the text in rich-text
    /// colour tags.
    /// </summary>
    public static class Logger
    {
        public static void Log(object msg) { Debug.Log(msg); }
        public static void Log(string tag, object msg) { Debug.Log(Tagged(tag, msg)); }
        public static void LogWarn(object msg) { Debug.LogWarning(msg); }
        public static void LogWarn(string tag, object msg) { Debug.LogWarning(Tagged(tag, msg)); }
        public static void LogError(object msg) { Debug.LogError(msg); }
        public static void LogError(string tag, object msg) { Debug.LogError(Tagged(tag, msg)); }

        public static void LogRed(object msg) { Colored("red", msg); }
        public static void LogRed(string tag, object msg) { Colored("red", Tagged(tag, msg)); }
        public static void LogGreen(object msg) { Colored("green", msg); }
        public static void LogGreen(string tag, object msg) { Colored("green", Tagged(tag, msg)); }
        public static void LogYellow(object msg) { Colored("yellow", msg); }
        public static void LogYellow(string tag, object msg) { Colored("yellow", Tagged(tag, msg)); }
        public static void LogBlue(object msg) { Colored("blue", msg); }
        public static void LogBlue(string tag, object msg) { Colored("blue", Tagged(tag, msg)); }
        public static void LogCyan(object msg) { Colored("cyan", msg); }
        public static void LogCyan(string tag, object msg) { Colored("cyan", Tagged(tag, msg)); }

        /// <summary>
        /// Builds "[tag] msg": tag "Net" with msg 5 gives "[Net] 5". A null msg leaves "[Net] ",
        /// because string concatenation turns null into an empty string.
        /// </summary>
        private static string Tagged(string tag, object msg)
        {
            return "[" + tag + "] " + msg;
        }

        /// <summary>
        /// The colour name goes unchecked into Unity's rich-text tag, so LogRed("x") logs
        /// "&lt;color=red&gt;x&lt;/color&gt;". In a tagged form the whole "[tag] msg" sits inside
        /// the colour.
        /// </summary>
        private static void Colored(string color, object msg)
        {
            Debug.Log("<color=" + color + ">" + msg + "</color>");
        }
    }
}
