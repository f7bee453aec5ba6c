using Xunit;

namespace Tests
{
    // J3/J4/J5/J32: play a level, prepare and boosters, lives, tutorials.
    public class LevelJobTests
    {
        /// <summary>Input lines that take a new user through level 1 to a win; afterwards the same data dir enters the main hall.</summary>
        public static readonly string[] WinFirstLevel = { "wait 8" };
    }
}
