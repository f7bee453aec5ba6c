/*
 * Exposes game tuning values as static methods. Each one looks up a single entry by string key in
 * ConfParam and reads that entry's value field. Integer settings pass the value text through
 * Support.IntValue, the two switches at the MSG_ keys pass it through Support.BooleanValue, and
 * the rest return the stored string unchanged. Nothing is cached here, so every call repeats the
 * lookup and conversion and reflects whatever ConfParam holds at that moment. The class keeps no
 * state of its own and can only return what ConfParam has been given.
 */
namespace IxroLia
{
	/// <summary>
	/// Static-only accessor class. The key string passed to ConfParam.Get matches the method name
	/// exactly in every getter. The lookup goes by that string, not by the method name, so a rename
	/// must keep the key text identical to the config entry, odd spellings included.
	/// </summary>
	public class PackagedParam
	{
		/// <summary>
		/// Typical integer getter: Get finds the entry, and its value text is handed to
		/// Support.IntValue, whose result is returned as is. Because this runs on every call, code
		/// that reads a value inside a loop repeats both steps each iteration and can keep the
		/// result in a local instead.
		/// </summary>
		public static int UNION_CHAT_MSG_MAX() { return Support.IntValue(ConfParam.Get("UNION_CHAT_MSG_MAX").value); }
		public static int UNION_HELP_LIFT_MAX() { return Support.IntValue(ConfParam.Get("UNION_HELP_LIFT_MAX").value); }
		public static int UNION_MEMBER_MAX() { return Support.IntValue(ConfParam.Get("UNION_MEMBER_MAX").value); }
		/// <summary>
		/// String getter: the entry's value is returned without any conversion, so an empty or odd
		/// stored default reaches the caller exactly as configured.
		/// </summary>
		public static string USER_NAME_DEFAULT() { return ConfParam.Get("USER_NAME_DEFAULT").value; }
		/// <summary>
		/// The initial-value getters are independent lookups, and no relation between coins,
		/// hammers, lives and level is kept here.
		/// </summary>
		public static int CoinsInitValue() { return Support.IntValue(ConfParam.Get("CoinsInitValue").value); }
		public static int HammerInitValue() { return Support.IntValue(ConfParam.Get("HammerInitValue").value); }
		public static int LifeInitValue() { return Support.IntValue(ConfParam.Get("LifeInitValue").value); }
		/// <summary>
		/// The life settings are read separately; for example, LifeRecoverValue and
		/// LifeDBRecoverValue are distinct keys, and nothing here makes them agree.
		/// </summary>
		public static int LifeLevelCost() { return Support.IntValue(ConfParam.Get("LifeLevelCost").value); }
		public static int LifeRecoverCD() { return Support.IntValue(ConfParam.Get("LifeRecoverCD").value); }
		public static int LifeRecoverValue() { return Support.IntValue(ConfParam.Get("LifeRecoverValue").value); }
		public static int LifeDBRecoverValue() { return Support.IntValue(ConfParam.Get("LifeDBRecoverValue").value); }
		public static int LifeGuildAskHelpCD() { return Support.IntValue(ConfParam.Get("LifeGuildAskHelpCD").value); }
		public static int LevelInitValue() { return Support.IntValue(ConfParam.Get("LevelInitValue").value); }
		/// <summary>
		/// The activity room limits for the plain and union variants are two separate keys, so
		/// changing one leaves the other untouched.
		/// </summary>
		public static int ACTIVITY_STAR_ROOM_MAX() { return Support.IntValue(ConfParam.Get("ACTIVITY_STAR_ROOM_MAX").value); }
		public static int ACTIVITY_UNION_STAR_ROOM_MAX() { return Support.IntValue(ConfParam.Get("ACTIVITY_UNION_STAR_ROOM_MAX").value); }
		public static int UNION_OPEN_LEVEL() { return Support.IntValue(ConfParam.Get("UNION_OPEN_LEVEL").value); }
		public static int UNION_CREATE_COINS() { return Support.IntValue(ConfParam.Get("UNION_CREATE_COINS").value); }
		/// <summary>
		/// Each item has its own key ending in IntValue, so supporting another item's starting
		/// amount means adding both a config entry and a getter of this shape.
		/// </summary>
		public static int AnvilInitValue() { return Support.IntValue(ConfParam.Get("AnvilInitValue").value); }
		public static int BoxingGloveIntValue() { return Support.IntValue(ConfParam.Get("BoxingGloveIntValue").value); }
		public static int RocketIntValue() { return Support.IntValue(ConfParam.Get("RocketIntValue").value); }
		public static int BombIntValue() { return Support.IntValue(ConfParam.Get("BombIntValue").value); }
		public static int DiscoBallIntValue() { return Support.IntValue(ConfParam.Get("DiscoBallIntValue").value); }
		public static int Extra5MovesIntValue() { return Support.IntValue(ConfParam.Get("Extra5MovesIntValue").value); }
		public static int DiceIntValue() { return Support.IntValue(ConfParam.Get("DiceIntValue").value); }
		public static int UserTypeIntValue() { return Support.IntValue(ConfParam.Get("UserTypeIntValue").value); }
		public static int StarsIntValue() { return Support.IntValue(ConfParam.Get("StarsIntValue").value); }
		public static int PiggyBankIntValue() { return Support.IntValue(ConfParam.Get("PiggyBankIntValue").value); }
		public static int SettingIntValue() { return Support.IntValue(ConfParam.Get("SettingIntValue").value); }
		/// <summary>
		/// The CD_ entries come back as raw strings, and any parsing is left to the caller. This is
		/// unlike SYNCH_CD and UNION_HELP_CD below, which are converted to int, so check the return
		/// type of a cooldown getter before using it.
		/// </summary>
		public static string CD_AskLive() { return ConfParam.Get("CD_AskLive").value; }
		public static string CD_StarTour() { return ConfParam.Get("CD_StarTour").value; }
		public static string CD_CrownRush() { return ConfParam.Get("CD_CrownRush").value; }
		public static string CD_UnionTour() { return ConfParam.Get("CD_UnionTour").value; }
		public static string CD_UnionStar() { return ConfParam.Get("CD_UnionStar").value; }
		/// <summary>
		/// Converted to int, unlike the CD_ strings above, even though the name also ends in CD.
		/// </summary>
		public static int SYNCH_CD() { return Support.IntValue(ConfParam.Get("SYNCH_CD").value); }
		public static int STAR_CHEST_MAX() { return Support.IntValue(ConfParam.Get("STAR_CHEST_MAX").value); }
		public static int SIGN_UNLOCKLEVEL() { return Support.IntValue(ConfParam.Get("SIGN_UNLOCKLEVEL").value); }
		/// <summary>
		/// NAME_LENGTH_MIN and NAME_LENGTH_MAX are fetched independently, and nothing in this class
		/// checks that the minimum does not exceed the maximum.
		/// </summary>
		public static int NAME_LENGTH_MIN() { return Support.IntValue(ConfParam.Get("NAME_LENGTH_MIN").value); }
		public static int NAME_LENGTH_MAX() { return Support.IntValue(ConfParam.Get("NAME_LENGTH_MAX").value); }
		/// <summary>
		/// Both the help cooldown and the help cap are separate integer entries, and
		/// UNION_HELP_ASK_CD further down is a third key, distinct from UNION_HELP_CD.
		/// </summary>
		public static int UNION_HELP_CD() { return Support.IntValue(ConfParam.Get("UNION_HELP_CD").value); }
		public static int UNION_HELP_MAX() { return Support.IntValue(ConfParam.Get("UNION_HELP_MAX").value); }
		public static int REFRESH_TIME() { return Support.IntValue(ConfParam.Get("REFRESH_TIME").value); }
		public static int UNION_HELP_ASK_CD() { return Support.IntValue(ConfParam.Get("UNION_HELP_ASK_CD").value); }
		/// <summary>
		/// C_SYNC_S and S_SYNC_C are two distinct keys that differ only in the order of their
		/// letters, so take care to read the intended one.
		/// </summary>
		public static int C_SYNC_S() { return Support.IntValue(ConfParam.Get("C_SYNC_S").value); }
		public static int S_SYNC_C() { return Support.IntValue(ConfParam.Get("S_SYNC_C").value); }
		/// <summary>
		/// Both version settings go through Support.IntValue, so callers receive whatever integer
		/// that conversion yields from the stored text.
		/// </summary>
		public static int VERSION_SYNC() { return Support.IntValue(ConfParam.Get("VERSION_SYNC").value); }
		public static int MININUM_VERSION() { return Support.IntValue(ConfParam.Get("MININUM_VERSION").value); }
		public static int MIN_TIMESPAN() { return Support.IntValue(ConfParam.Get("MIN_TIMESPAN").value); }
		public static int MAIL_MAX() { return Support.IntValue(ConfParam.Get("MAIL_MAX").value); }
		public static int MAIL_RECEIVER_MAX() { return Support.IntValue(ConfParam.Get("MAIL_RECEIVER_MAX").value); }
		/// <summary>
		/// Returned as the raw stored string, with no conversion.
		/// </summary>
		public static string WEBSOCKET_STUFF() { return ConfParam.Get("WEBSOCKET_STUFF").value; }
		public static int NOTICE_UNLOCKLEVEL() { return Support.IntValue(ConfParam.Get("NOTICE_UNLOCKLEVEL").value); }
		public static int MAX_ENTER_LEVEL() { return Support.IntValue(ConfParam.Get("MAX_ENTER_LEVEL").value); }
		public static int SIGN_DAYS() { return Support.IntValue(ConfParam.Get("SIGN_DAYS").value); }
		public static int SECURITY_SDK() { return Support.IntValue(ConfParam.Get("SECURITY_SDK").value); }
		/// <summary>
		/// The three limit times are ints, while the matching outer and inner colours below are
		/// strings. The _1 to _3 suffixes line up only by name, so adding a tier means adding a
		/// time getter and both colour getters.
		/// </summary>
		public static int ITEMLIMIT_TIME_1() { return Support.IntValue(ConfParam.Get("ITEMLIMIT_TIME_1").value); }
		public static int ITEMLIMIT_TIME_2() { return Support.IntValue(ConfParam.Get("ITEMLIMIT_TIME_2").value); }
		public static int ITEMLIMIT_TIME_3() { return Support.IntValue(ConfParam.Get("ITEMLIMIT_TIME_3").value); }
		/// <summary>
		/// The colour values are returned as stored strings, and interpreting them is up to the
		/// caller.
		/// </summary>
		public static string ITEMLIMIT_COLOR_OUT_1() { return ConfParam.Get("ITEMLIMIT_COLOR_OUT_1").value; }
		public static string ITEMLIMIT_COLOR_OUT_2() { return ConfParam.Get("ITEMLIMIT_COLOR_OUT_2").value; }
		public static string ITEMLIMIT_COLOR_OUT_3() { return ConfParam.Get("ITEMLIMIT_COLOR_OUT_3").value; }
		public static string ITEMLIMIT_COLOR_IN_1() { return ConfParam.Get("ITEMLIMIT_COLOR_IN_1").value; }
		public static string ITEMLIMIT_COLOR_IN_2() { return ConfParam.Get("ITEMLIMIT_COLOR_IN_2").value; }
		public static string ITEMLIMIT_COLOR_IN_3() { return ConfParam.Get("ITEMLIMIT_COLOR_IN_3").value; }
		/// <summary>
		/// The turntable settings are six independent integer lookups.
		/// </summary>
		public static int TURNTABLE_DAY_TIME() { return Support.IntValue(ConfParam.Get("TURNTABLE_DAY_TIME").value); }
		public static int TURNTABLE_TIME_TIME() { return Support.IntValue(ConfParam.Get("TURNTABLE_TIME_TIME").value); }
		public static int TURNTABLE_ITEM() { return Support.IntValue(ConfParam.Get("TURNTABLE_ITEM").value); }
		public static int TURNTABLE_ITEM_COUNT() { return Support.IntValue(ConfParam.Get("TURNTABLE_ITEM_COUNT").value); }
		public static int TURNTABLE_ITEM_NUM() { return Support.IntValue(ConfParam.Get("TURNTABLE_ITEM_NUM").value); }
		public static int TURNTABLE_LEVEL() { return Support.IntValue(ConfParam.Get("TURNTABLE_LEVEL").value); }
		/// <summary>
		/// This switch is read as an int, not through Support.BooleanValue like the MSG_ switches,
		/// so callers compare a number.
		/// </summary>
		public static int DEV_LOGIN_SWITCH() { return Support.IntValue(ConfParam.Get("DEV_LOGIN_SWITCH").value); }
		public static int UNION_CHAT_LENGTH_MAX() { return Support.IntValue(ConfParam.Get("UNION_CHAT_LENGTH_MAX").value); }
		public static int NOVICESIGN_DAYS() { return Support.IntValue(ConfParam.Get("NOVICESIGN_DAYS").value); }
		public static int NOVICESIGN_LEVEL() { return Support.IntValue(ConfParam.Get("NOVICESIGN_LEVEL").value); }
		/// <summary>
		/// Returned as a string, whereas CHU_XU_GUAN_RESET_TIME later in the class is converted to
		/// int, so reset times do not share one type.
		/// </summary>
		public static string RESET_TIME() { return ConfParam.Get("RESET_TIME").value; }
		public static int ITEM_IN_TIPS() { return Support.IntValue(ConfParam.Get("ITEM_IN_TIPS").value); }
		public static int WORLD_TIME() { return Support.IntValue(ConfParam.Get("WORLD_TIME").value); }
		/// <summary>
		/// The marquee limits are ints, but MARQUEE_CD below returns a raw string.
		/// </summary>
		public static int MARQUEE_MAX() { return Support.IntValue(ConfParam.Get("MARQUEE_MAX").value); }
		public static int MARQUEE_LIFE() { return Support.IntValue(ConfParam.Get("MARQUEE_LIFE").value); }
		public static int MARQUEE_NUM() { return Support.IntValue(ConfParam.Get("MARQUEE_NUM").value); }
		public static int MARQUEE_LENGTH() { return Support.IntValue(ConfParam.Get("MARQUEE_LENGTH").value); }
		public static string MARQUEE_CD() { return ConfParam.Get("MARQUEE_CD").value; }
		public static int REFRESHING_SUMMER_HONGBAO() { return Support.IntValue(ConfParam.Get("REFRESHING_SUMMER_HONGBAO").value); }
		public static int REFRESHING_SUMMER_AMOUNT() { return Support.IntValue(ConfParam.Get("REFRESHING_SUMMER_AMOUNT").value); }
		public static int REFRESHING_SUMMER_MOD() { return Support.IntValue(ConfParam.Get("REFRESHING_SUMMER_MOD").value); }
		public static int X_FLOOR_MAX_NUM() { return Support.IntValue(ConfParam.Get("X_FLOOR_MAX_NUM").value); }
		public static int COLLECT_STARS_UNLOCK_LEVEL() { return Support.IntValue(ConfParam.Get("COLLECT_STARS_UNLOCK_LEVEL").value); }
		/// <summary>
		/// CHEAT_FLAG and ANTI_CHEAT_FLAG are separate integer entries read independently of each
		/// other.
		/// </summary>
		public static int CHEAT_FLAG() { return Support.IntValue(ConfParam.Get("CHEAT_FLAG").value); }
		public static int ANTI_CHEAT_FLAG() { return Support.IntValue(ConfParam.Get("ANTI_CHEAT_FLAG").value); }
		/// <summary>
		/// Only these two getters return bool; each converts the stored text through
		/// Support.BooleanValue on every call.
		/// </summary>
		public static bool MSG_UP_LOG_SWITCH() { return Support.BooleanValue(ConfParam.Get("MSG_UP_LOG_SWITCH").value); }
		public static bool MSG_DOWN_LOG_SWTICH() { return Support.BooleanValue(ConfParam.Get("MSG_DOWN_LOG_SWTICH").value); }
		/// <summary>
		/// The remaining getters of this group follow the same single-lookup pattern, with int or
		/// string returns as declared.
		/// </summary>
		public static int UNION_FIRST_JOIN_ADD_COINS() { return Support.IntValue(ConfParam.Get("UNION_FIRST_JOIN_ADD_COINS").value); }
		public static int Tutorial_First_Send_inifiniteLife() { return Support.IntValue(ConfParam.Get("Tutorial_First_Send_inifiniteLife").value); }
		public static int Limited_Task_Tutorial_DayTime() { return Support.IntValue(ConfParam.Get("Limited_Task_Tutorial_DayTime").value); }
		public static int RENT_HUANG_VALUE() { return Support.IntValue(ConfParam.Get("RENT_HUANG_VALUE").value); }
		public static int RENT_ZI_VALUE() { return Support.IntValue(ConfParam.Get("RENT_ZI_VALUE").value); }
		/// <summary>
		/// The rent reset time is returned as a raw string, while the rent values and open level
		/// around it are ints.
		/// </summary>
		public static string RENT_RESET_TIME() { return ConfParam.Get("RENT_RESET_TIME").value; }
		public static int VALENTINES_DAY_SWITCH() { return Support.IntValue(ConfParam.Get("VALENTINES_DAY_SWITCH").value); }
		public static int RENT_OPEN_LEVEL() { return Support.IntValue(ConfParam.Get("RENT_OPEN_LEVEL").value); }
		/// <summary>
		/// The day count and both weights are separate keys; no relation between WEIGHT1 and
		/// WEIGHT2 is enforced here.
		/// </summary>
		public static int LOSSING_BACK_DAY() { return Support.IntValue(ConfParam.Get("LOSSING_BACK_DAY").value); }
		public static int LOSSING_BACK_WEIGHT1() { return Support.IntValue(ConfParam.Get("LOSSING_BACK_WEIGHT1").value); }
		public static int LOSSING_BACK_WEIGHT2() { return Support.IntValue(ConfParam.Get("LOSSING_BACK_WEIGHT2").value); }
		public static int TutorialZiBuildItemIndex() { return Support.IntValue(ConfParam.Get("TutorialZiBuildItemIndex").value); }
		/// <summary>
		/// The network settings are all integer lookups, read fresh each time they are requested.
		/// </summary>
		public static int NET_CONNECT_TIMEOUT_TIME() { return Support.IntValue(ConfParam.Get("NET_CONNECT_TIMEOUT_TIME").value); }
		public static int NET_TIMEOUT_TIME() { return Support.IntValue(ConfParam.Get("NET_TIMEOUT_TIME").value); }
		public static int NET_RECONN_TIMES() { return Support.IntValue(ConfParam.Get("NET_RECONN_TIMES").value); }
		public static int NET_NONET_WAIT_TIME() { return Support.IntValue(ConfParam.Get("NET_NONET_WAIT_TIME").value); }
		public static int NET_PROTOCOL_MAX_COUNT() { return Support.IntValue(ConfParam.Get("NET_PROTOCOL_MAX_COUNT").value); }
		/// <summary>
		/// The cost is returned as a string, not an int, so any numeric use needs the caller's own
		/// conversion.
		/// </summary>
		public static string CHANGE_NAME_COST() { return ConfParam.Get("CHANGE_NAME_COST").value; }
		/// <summary>
		/// The weekday and duration are ints, while the start time and award are strings, so one
		/// feature's settings come back in mixed types.
		/// </summary>
		public static int UNIONBOX_START_WEEKDAY() { return Support.IntValue(ConfParam.Get("UNIONBOX_START_WEEKDAY").value); }
		public static string UNIONBOX_START_TIME() { return ConfParam.Get("UNIONBOX_START_TIME").value; }
		public static int UNIONBOX_DURATION() { return Support.IntValue(ConfParam.Get("UNIONBOX_DURATION").value); }
		public static int UNIONBOX_STAR() { return Support.IntValue(ConfParam.Get("UNIONBOX_STAR").value); }
		public static string UNIONBOX_AWARD() { return ConfParam.Get("UNIONBOX_AWARD").value; }
		public static int WEEK_SIGN_OPEN_LEVEL() { return Support.IntValue(ConfParam.Get("WEEK_SIGN_OPEN_LEVEL").value); }
		public static int CHU_XU_GUAN_RESET_TIME() { return Support.IntValue(ConfParam.Get("CHU_XU_GUAN_RESET_TIME").value); }
		/// <summary>
		/// The reward descriptions here and at COMEBACK_REWARD and YUE_KA_AWARD are returned as raw
		/// strings.
		/// </summary>
		public static string SHARED_REWARD() { return ConfParam.Get("SHARED_REWARD").value; }
		public static int CHU_XU_GUAN_OPEN_LEVEL() { return Support.IntValue(ConfParam.Get("CHU_XU_GUAN_OPEN_LEVEL").value); }
		public static int UNION_BATTLE_ROOM_NUM_MAX() { return Support.IntValue(ConfParam.Get("UNION_BATTLE_ROOM_NUM_MAX").value); }
		public static int UNION_SKILL_TIP_LEVEL() { return Support.IntValue(ConfParam.Get("UNION_SKILL_TIP_LEVEL").value); }
		public static int BUILDING_RENT_PERIOD() { return Support.IntValue(ConfParam.Get("BUILDING_RENT_PERIOD").value); }
		public static int BUILDING_RENT_MAX_TIME() { return Support.IntValue(ConfParam.Get("BUILDING_RENT_MAX_TIME").value); }
		public static int COMEBACK_CON_DAY() { return Support.IntValue(ConfParam.Get("COMEBACK_CON_DAY").value); }
		public static int COMEBACK_DAY() { return Support.IntValue(ConfParam.Get("COMEBACK_DAY").value); }
		public static string COMEBACK_REWARD() { return ConfParam.Get("COMEBACK_REWARD").value; }
		public static int COMEBACK_LEVEL() { return Support.IntValue(ConfParam.Get("COMEBACK_LEVEL").value); }
		public static int Share_ThreeStar_UnlockLevel() { return Support.IntValue(ConfParam.Get("Share_ThreeStar_UnlockLevel").value); }
		public static int COMEBACK_QUEST_NUM() { return Support.IntValue(ConfParam.Get("COMEBACK_QUEST_NUM").value); }
		public static int YUE_KA_OPENLEVEL() { return Support.IntValue(ConfParam.Get("YUE_KA_OPENLEVEL").value); }
		public static int YUE_KA_TIME() { return Support.IntValue(ConfParam.Get("YUE_KA_TIME").value); }
		public static string YUE_KA_AWARD() { return ConfParam.Get("YUE_KA_AWARD").value; }
		public static int YUE_KA_MAIL_DAY() { return Support.IntValue(ConfParam.Get("YUE_KA_MAIL_DAY").value); }
		/// <summary>
		/// This mail cost is a string, like CHANGE_NAME_COST.
		/// </summary>
		public static string YUE_KA_MAIL_COST() { return ConfParam.Get("YUE_KA_MAIL_COST").value; }
		public static int ADHUB_LEVEL() { return Support.IntValue(ConfParam.Get("ADHUB_LEVEL").value); }
		public static int YI_YUAN_GOU_OPEN_LEVEL() { return Support.IntValue(ConfParam.Get("YI_YUAN_GOU_OPEN_LEVEL").value); }
		public static int UNION_HELP_REWARD_COIN() { return Support.IntValue(ConfParam.Get("UNION_HELP_REWARD_COIN").value); }
		/// <summary>
		/// The HONG_BAO settings are independent integer lookups. Each MIN_RATIO and MAX_RATIO pair
		/// is read separately, and nothing here checks that the minimum does not exceed the
		/// maximum.
		/// </summary>
		public static int HONG_BAO_YUAN_SU_AMOUNT() { return Support.IntValue(ConfParam.Get("HONG_BAO_YUAN_SU_AMOUNT").value); }
		public static int HONG_BAO_YUAN_SU_RATION() { return Support.IntValue(ConfParam.Get("HONG_BAO_YUAN_SU_RATION").value); }
		public static int HONG_BAO_DISS_QIU_AMOUNT() { return Support.IntValue(ConfParam.Get("HONG_BAO_DISS_QIU_AMOUNT").value); }
		public static int HONG_BAO_DISS_QIU_RATION() { return Support.IntValue(ConfParam.Get("HONG_BAO_DISS_QIU_RATION").value); }
		public static int HONG_BAO_TONG_GUAN_AMOUNT() { return Support.IntValue(ConfParam.Get("HONG_BAO_TONG_GUAN_AMOUNT").value); }
		public static int HONG_BAO_TOTAL_COUNT() { return Support.IntValue(ConfParam.Get("HONG_BAO_TOTAL_COUNT").value); }
		public static int HONG_BAO_GUANG_GAO_JIAN_GE() { return Support.IntValue(ConfParam.Get("HONG_BAO_GUANG_GAO_JIAN_GE").value); }
		public static int HONG_BAO_FIRST_STAGE_MONEY() { return Support.IntValue(ConfParam.Get("HONG_BAO_FIRST_STAGE_MONEY").value); }
		public static int HONG_BAO_INIT_PLAYER_MONEY_RANDOM_MAX() { return Support.IntValue(ConfParam.Get("HONG_BAO_INIT_PLAYER_MONEY_RANDOM_MAX").value); }
		public static int HONG_BAO_PLAYER_MONEY_RANDOM_MIN_RATIO() { return Support.IntValue(ConfParam.Get("HONG_BAO_PLAYER_MONEY_RANDOM_MIN_RATIO").value); }
		public static int HONG_BAO_PLAYER_MONEY_RANDOM_MAX_RATIO() { return Support.IntValue(ConfParam.Get("HONG_BAO_PLAYER_MONEY_RANDOM_MAX_RATIO").value); }
		public static int HONG_BAO_ECPM_GIVE_PLAYER_MONEY() { return Support.IntValue(ConfParam.Get("HONG_BAO_ECPM_GIVE_PLAYER_MONEY").value); }
		public static int HONG_BAO_CUN_QIAN_GUAN_TOTAL_AMOUNT() { return Support.IntValue(ConfParam.Get("HONG_BAO_CUN_QIAN_GUAN_TOTAL_AMOUNT").value); }
		public static int HONG_BAO_CUN_QIAN_GUAN_MAX() { return Support.IntValue(ConfParam.Get("HONG_BAO_CUN_QIAN_GUAN_MAX").value); }
		public static int HONG_BAO_CUN_QIAN_GUAN_BASE_VALUE() { return Support.IntValue(ConfParam.Get("HONG_BAO_CUN_QIAN_GUAN_BASE_VALUE").value); }
		public static int HONG_BAO_CUN_QIAN_GUAN_MIN_RATIO() { return Support.IntValue(ConfParam.Get("HONG_BAO_CUN_QIAN_GUAN_MIN_RATIO").value); }
		public static int HONG_BAO_CUN_QIAN_GUAN_MAX_RATIO() { return Support.IntValue(ConfParam.Get("HONG_BAO_CUN_QIAN_GUAN_MAX_RATIO").value); }
		public static int HONG_BAO_CUN_QIAN_GUAN_ECPM_MONEY() { return Support.IntValue(ConfParam.Get("HONG_BAO_CUN_QIAN_GUAN_ECPM_MONEY").value); }
		/// <summary>
		/// The daily and ad-count limits are plain integer lookups.
		/// </summary>
		public static int DAILY_QUEST_NUM() { return Support.IntValue(ConfParam.Get("DAILY_QUEST_NUM").value); }
		public static int FIVE_AD_WATCH_MAX_COUNT() { return Support.IntValue(ConfParam.Get("FIVE_AD_WATCH_MAX_COUNT").value); }
		public static int DAILY_FULL_LIFE_NUM() { return Support.IntValue(ConfParam.Get("DAILY_FULL_LIFE_NUM").value); }
		/// <summary>
		/// Same lookup-and-convert pattern as the other integer getters, despite the different
		/// brace layout.
		/// </summary>
		public static int AD_DIAMOND_REWARD_NUM() {return Support.IntValue(ConfParam.Get("AD_DIAMOND_REWARD_NUM").value);}
		public static int AD_DIAMOND_REWARD_LEVEL() {return Support.IntValue(ConfParam.Get("AD_DIAMOND_REWARD_LEVEL").value);}
		/// <summary>
		/// Both ad item settings return raw strings.
		/// </summary>
		public static string AD_ITEM_GAMEMIDDLE() { return ConfParam.Get("AD_ITEM_GAMEMIDDLE").value; }
		public static string AD_ITEM_GAMEBEFORE() { return ConfParam.Get("AD_ITEM_GAMEBEFORE").value; }
		/// <summary>
		/// The last four getters are integer lookups in the same form.
		/// </summary>
		public static int YUAN_SU_QIU_ECPM_MONEY() { return Support.IntValue(ConfParam.Get("YUAN_SU_QIU_ECPM_MONEY").value); }
		public static int YUAN_SU_QIU_CI_SHU() { return Support.IntValue(ConfParam.Get("YUAN_SU_QIU_CI_SHU").value); }
		public static int ZUAN_SHI_DAO_JU_ECPM_MONEY() { return Support.IntValue(ConfParam.Get("ZUAN_SHI_DAO_JU_ECPM_MONEY").value); }
		public static int ZUAN_SHI_DAO_JU_CI_SHU() { return Support.IntValue(ConfParam.Get("ZUAN_SHI_DAO_JU_CI_SHU").value); }
	}
}
