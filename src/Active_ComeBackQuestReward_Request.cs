/*
 * Contains just a parameterless constructor with an empty body; no other members.
 */
namespace IxroLia
{
    public class Active_ComeBackQuestReward_Request
    {
        public Active_ComeBackQuestReward_Request()
        {
        }
    }
}
