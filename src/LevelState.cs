/*
 * Names the outcome states of a level as fixed strings that are compared by value.
 */
using UnityEngine;


namespace IxroLia
{
    public class LevelState
    {
        public const string Begin = "Begin";
        public const string Completed = "Completed";
        public const string Failed = "Failed";
        public const string Retry = "Retry";
    }
}
