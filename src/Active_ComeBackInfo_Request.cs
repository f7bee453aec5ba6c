/*
 * Declares only an empty parameterless constructor and no fields or methods.
 */
namespace IxroLia
{
    public class Active_ComeBackInfo_Request
    {
        public Active_ComeBackInfo_Request()
        {
        }
    }
}
