/*
 * Only an empty parameterless constructor is declared; the class holds nothing.
 */
namespace IxroLia
{
    public class Active_ComeBackSignReward_Response
    {
        public Active_ComeBackSignReward_Response()
        {
        }
    }
}
