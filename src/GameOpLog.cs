
/*
 * Plain record of one operation: sequence number, type and three numeric parameters.
 */
namespace IxroLia
{
    public class GameOpLog
    {
        public long Seq = 0;
        public int OpType = 0;
        public long Param1 = 0;
        public long Param2 = 0;
        public long Param3 = 0;
    }
}
