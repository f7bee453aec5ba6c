/*
 * No fields or methods; the only constructor is parameterless and empty.
 */
namespace IxroLia
{
    public class Active_ComeBackQuestReward_Response
    {
        public Active_ComeBackQuestReward_Response()
        {
        }
    }
}
