/*
 * Empty class whose one constructor takes no arguments and does nothing.
 */
namespace IxroLia
{
    public class Active_ComeBackInfo_Response
    {
        public Active_ComeBackInfo_Response()
        {
        }
    }
}
