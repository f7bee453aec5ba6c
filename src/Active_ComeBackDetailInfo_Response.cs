/*
 * Holds no state; the sole constructor takes no arguments and has an empty body.
 */
namespace IxroLia
{
    public class Active_ComeBackDetailInfo_Response
    {
        public Active_ComeBackDetailInfo_Response()
        {
        }
    }
}
