/*
 * Gives StageManager.LOADING_STAGE under the name StageDefine.LOADING_STAGE_ID.
 */
namespace IxroLia
{
    public static class StageDefine
    {
        public const short LOADING_STAGE_ID = StageManager.LOADING_STAGE;
    }
}
