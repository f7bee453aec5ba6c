/*
 * Loads every configuration table from one asset bundle. LoadAll asks AssetBundleManager for the
 * bundle named "data" asynchronously, and when it arrives LoadDataAssetOver passes the same
 * AssetBundleData to each table's Load in turn.
 */
using Utils;

namespace IxroLia
{
internal class ConfFact
{
    private static System.Action<AssetBundleData> my;
    public static void LoadAll()
    {
		// Returns before the data is ready; the tables fill only when the callback runs.
		AssetBundleManager.GetInstance().loadAssetBunleAsyncByName("data", LoadDataAssetOver);
    }

    
    static void LoadDataAssetOver(AssetBundleData data)
    {
        // Tables such as ConfErrorCode and ConfItem read their own text asset into their own
        // static fields and need no other table loaded first.
        IxroLia.ConfActivity.Load(data);
        IxroLia.ConfActReward.Load(data);
		IxroLia.ConfGuildReward.Load(data);
		IxroLia.ConfChannel.Load(data);
		IxroLia.ConfDifficulty.Load(data);
		IxroLia.ConfErrorCode.Load(data);
		IxroLia.ConfItem.Load(data);
		IxroLia.ConfLanguage.Load(data);
		IxroLia.ConfLevelInfo.Load(data);
        IxroLia.ConfLevelShow.Load(data);
		IxroLia.ConfLimiteActivity.Load(data);
		IxroLia.ConfLimitedQuest.Load(data);
		IxroLia.ConfParam.Load(data);
		IxroLia.ConfStageStarWorth.Load(data);
		IxroLia.ConfTutorials.Load(data);
		IxroLia.ConfUILocalization.Load(data);
		IxroLia.ConfUnlockBg.Load(data);
		IxroLia.ConfBuildingFloor.Load(data);
		IxroLia.ConfBuildingHuang.Load(data);
		IxroLia.ConfBuildingZi.Load(data);
		IxroLia.ConfAnimal.Load(data);
		IxroLia.Conflose.Load(data);
		IxroLia.ConfStageFullStarAward.Load(data);
		IxroLia.ConfStageStarAward.Load(data);
		IxroLia.ConfSoundType.Load(data);
		IxroLia.ConfStoryDrama.Load(data);
		IxroLia.Confhandbook.Load(data);
		IxroLia.ConfWeekLeiJiSign.Load(data);
		IxroLia.ConfStarJam.Load(data);
		IxroLia.ConfShare.Load(data);
		IxroLia.ConfCity.Load(data);
		IxroLia.ConfProvince.Load(data);
		IxroLia.ConfActivityShowOrClose.Load(data);
        IxroLia.ConfCash.Load(data);
    }
}
}
