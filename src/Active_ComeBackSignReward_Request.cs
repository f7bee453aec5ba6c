/*
 * Declares a single empty constructor and nothing else; it carries no data.
 */
namespace IxroLia
{
    public class Active_ComeBackSignReward_Request
    {
        public Active_ComeBackSignReward_Request()
        {
        }
    }
}
