/*
 * One queued banner message: its text, scroll count and priority, where higher shows first.
 */
namespace IxroLia
{
    public class MarqueeObj
    {
        public string msg;

        public int loopCount;

        public int priority;
    }
}
