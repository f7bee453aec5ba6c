/*
 * Holds one shared static two-slot object array, returned by reference.
 */
namespace IxroLia
{
    public class GlobalObjectParam
    {
        public static object[] _params = new object[2];
        public static object[] GetGlobalObjectParam()
        {
            return _params;
        }
    }
}
