/*
 * Empty class: its only member is a parameterless constructor that does nothing.
 */
namespace IxroLia
{
    public class Active_ComeBackDetailInfo_Request
    {
        public Active_ComeBackDetailInfo_Request()
        {
        }
    }
}
