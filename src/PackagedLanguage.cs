/*
 * Turns integer text IDs into display strings. Each public const names one ID, and a static method
 * with the same name plus _toString passes that same number to ConfLanguage.Get and returns the
 * desStr of the result. The class holds no fields and no state, and nothing caches a result, so
 * every call makes a fresh lookup. Callers can either pass a constant to ConfLanguage.Get
 * themselves or call the matching accessor.
 */
namespace IxroLia
{
	/// <summary>
	/// Every member is either const or static, so callers use the type name and never need an
	/// instance. Each accessor repeats its ID as a literal instead of using the constant, so a
	/// changed value must be changed in both places. Declaration order does not follow numeric
	/// order; for example, Game_LevelGuan (80001) comes after BuffInfo_NoDet-range values near
	/// 120003. Lookups go by value, so moving a line changes nothing.
	/// </summary>
	public class PackagedLanguage
	{
		/// <summary>
		/// Being const, each value is copied into the calling code at compile time. A new number
		/// here reaches other assemblies only after they are rebuilt. Checked one by one, no two
		/// constants in this class share a value, so no two accessors pass the same ID to Get.
		/// </summary>
		public const int Test = 0;
		/// <summary>
		/// The tutorial block uses seven-digit IDs from 5000101 to 5095103. Tutorial_1_01 and
		/// Tutorial_1_02 are consecutive, at 5000101 and 5000102.
		/// </summary>
		public const int Tutorial_1_01 = 5000101;
		public const int Tutorial_1_02 = 5000102;
		/// <summary>
		/// Rocket, bomb, disc and combine entries run without gaps from 5000201 to 5000208, in the
		/// order they are declared.
		/// </summary>
		public const int Tutorial_Special_Rocket_01 = 5000201;
		public const int Tutorial_Special_Rocket_02 = 5000202;
		public const int Tutorial_Special_Rocket_03 = 5000203;
		public const int Tutorial_Special_Bomb_01 = 5000204;
		public const int Tutorial_Combine_RocketBomb = 5000205;
		public const int Tutorial_Special_Disc_01 = 5000206;
		public const int Tutorial_Combine_BombDisc = 5000207;
		public const int Tutorial_Combine_DoubleDisc = 5000208;
		/// <summary>
		/// The two unlock entries sit in separate hundreds, 5000301 and 5000401, with no other
		/// members in either.
		/// </summary>
		public const int Tutorial_Unlock_Out_Rocket = 5000301;
		public const int Tutorial_Unlock_Out_Bomb = 5000401;
		/// <summary>
		/// In each element triple, the member ending _Name ends in 1, _Des ends in 2 and _Icon ends
		/// in 3, here 5000501 to 5000503. The Icon entry is also read through desStr, so it returns
		/// whatever string is stored under that ID.
		/// </summary>
		public const int Tutorial_Ele_Ball_Name = 5000501;
		public const int Tutorial_Ele_Ball_Des = 5000502;
		public const int Tutorial_Ele_Ball_Icon = 5000503;
		/// <summary>
		/// Xfunc_01 is 5000506, so no member uses 5000504 or 5000505. The two ZiBuild entries take
		/// 5000507 and 5000508, and Xfunc_02 through _05 then resume at 5000509. Because of this,
		/// Xfunc numbering cannot be computed from a single base.
		/// </summary>
		public const int Tutorial_Unlock_Xfunc_01 = 5000506;
		public const int Tutorial_ZiBuild_Des_01 = 5000507;
		public const int Tutorial_ZiBuild_Des_02 = 5000508;
		public const int Tutorial_Unlock_Xfunc_02 = 5000509;
		public const int Tutorial_Unlock_Xfunc_03 = 5000510;
		public const int Tutorial_Unlock_Xfunc_04 = 5000511;
		public const int Tutorial_Unlock_Xfunc_05 = 5000512;
		/// <summary>
		/// The guild join, create and currency entries are contiguous, 5000601 to 5000606. Join_n
		/// equals 5000600 + n for n from 1 to 3, and Create_n equals 5000603 + n.
		/// </summary>
		public const int Tutorial_Guild_Join_01 = 5000601;
		public const int Tutorial_Guild_Join_02 = 5000602;
		public const int Tutorial_Guild_Join_03 = 5000603;
		public const int Tutorial_Guild_Create_01 = 5000604;
		public const int Tutorial_Guild_Create_02 = 5000605;
		public const int Tutorial_Guild_Currency_01 = 5000606;
		/// <summary>
		/// The two hammer entries are 5000701 and 5000702, followed by the bird triples at 5000801
		/// and 5000901.
		/// </summary>
		public const int Tutorial_UnLock_Hammer_01 = 5000701;
		public const int Tutorial_UnLock_Hammer_02 = 5000702;
		public const int Tutorial_Ele_Bird_Name = 5000801;
		public const int Tutorial_Ele_Bird_Des = 5000802;
		public const int Tutorial_Ele_Bird_Icon = 5000803;
		public const int Tutorial_Ele_BigBird_Name = 5000901;
		public const int Tutorial_Ele_BigBird_Des = 5000902;
		public const int Tutorial_Ele_BigBird_Icon = 5000903;
		/// <summary>
		/// Unlock_Boss (5001401) is declared before UnLock_BoxingGlove (5001301), and the ColorBall
		/// triple (5002501 onward) comes before Anvil, Guild and Dice (5001801, 5002000, 5002001).
		/// Where a line sits has no effect on which text is returned.
		/// </summary>
		public const int Tutorial_Unlock_Boss = 5001401;
		public const int Tutorial_UnLock_BoxingGlove = 5001301;
		public const int Tutorial_Ele_ColorBall_Name = 5002501;
		public const int Tutorial_Ele_ColorBall_Des = 5002502;
		public const int Tutorial_Ele_ColorBall_Icon = 5002503;
		public const int Tutorial_UnLock_Anvil = 5001801;
		/// <summary>
		/// Unlock_Guild is 5002000 and UnLock_Dice is 5002001. These identifiers mix Unlock and
		/// UnLock, and the exact casing must be used when referring to them.
		/// </summary>
		public const int Tutorial_Unlock_Guild = 5002000;
		public const int Tutorial_UnLock_Dice = 5002001;
		public const int Tutorial_Ele_WoodBox_Name = 5001501;
		/// <summary>
		/// These two members begin with Turorial, unlike the Name member above, so a search for the
		/// Tutorial prefix will not find them or their accessors.
		/// </summary>
		public const int Turorial_Ele_WoodBox_Des = 5001502;
		public const int Turorial_Ele_WoodBox_Icon = 5001503;
		public const int Tutorial_Ele_Bunble_Name = 5002101;
		public const int Tutorial_Ele_Bunble_Des = 5002102;
		public const int Tutorial_Ele_Bunble_Icon = 5002103;
		/// <summary>
		/// From ColorPiece on, each triple has the form 50NN101, 50NN102, 50NN103. For example,
		/// ColorPiece uses 5003101 to 5003103 and LuoBo uses 5004101 to 5004103.
		/// </summary>
		public const int Tutorial_Ele_ColorPiece_Name = 5003101;
		public const int Tutorial_Ele_ColorPiece_Des = 5003102;
		public const int Tutorial_Ele_ColorPiece_Icon = 5003103;
		public const int Tutorial_Ele_LuoBo_Name = 5004101;
		public const int Tutorial_Ele_LuoBo_Des = 5004102;
		public const int Tutorial_Ele_LuoBo_Icon = 5004103;
		public const int Tutorial_Ele_PigEgg_Name = 5005101;
		public const int Tutorial_Ele_PigEgg_Des = 5005102;
		public const int Tutorial_Ele_PigEgg_Icon = 5005103;
		public const int Tutorial_Ele_TieLian_Name = 5006101;
		public const int Tutorial_Ele_TieLian_Des = 5006102;
		public const int Tutorial_Ele_TieLian_Icon = 5006103;
		public const int Tutorial_Ele_RatHoles_Name = 5007101;
		public const int Tutorial_Ele_RatHoles_Des = 5007102;
		public const int Tutorial_Ele_RatHoles_Icon = 5007103;
		/// <summary>
		/// The Pinata triple (5011101) is declared before the ColorBox (5008101) and MilkFrame
		/// (5009101) triples, so values climb and then drop again in declaration order.
		/// </summary>
		public const int Tutorial_Ele_Pinata_Name = 5011101;
		public const int Tutorial_Ele_Pinata_Des = 5011102;
		public const int Tutorial_Ele_Pinata_Icon = 5011103;
		public const int Tutorial_Ele_ColorBox_Name = 5008101;
		public const int Tutorial_Ele_ColorBox_Des = 5008102;
		public const int Tutorial_Ele_ColorBox_Icon = 5008103;
		public const int Tutorial_Ele_MilkFrame_Name = 5009101;
		public const int Tutorial_Ele_MilkFrame_Des = 5009102;
		public const int Tutorial_Ele_MilkFrame_Icon = 5009103;
		/// <summary>
		/// The base value moves in uneven steps here: Bulb 5012101, GuoDong 5014101, BigJiMu
		/// 5016101, SwimRing 5018101. To find a neighbour's ID, read the listed value instead of
		/// adding a fixed stride.
		/// </summary>
		public const int Tutorial_Ele_Bulb_Name = 5012101;
		public const int Tutorial_Ele_Bulb_Des = 5012102;
		public const int Tutorial_Ele_Bulb_Icon = 5012103;
		public const int Tutorial_Ele_GuoDong_Name = 5014101;
		public const int Tutorial_Ele_GuoDong_Des = 5014102;
		public const int Tutorial_Ele_GuoDong_Icon = 5014103;
		public const int Tutorial_Ele_BigJiMu_Name = 5016101;
		public const int Tutorial_Ele_BigJiMu_Des = 5016102;
		public const int Tutorial_Ele_BigJiMu_Icon = 5016103;
		public const int Tutorial_Ele_SwimRing_Name = 5018101;
		public const int Tutorial_Ele_SwimRing_Des = 5018102;
		public const int Tutorial_Ele_SwimRing_Icon = 5018103;
		/// <summary>
		/// From ColourDoll at 5020101 to cloud at 5095101, each triple's base is 5000 above the one
		/// before it. For example, OctopusCan is 5025101 and Stone is 5030101.
		/// </summary>
		public const int Tutorial_Ele_ColourDoll_Name = 5020101;
		public const int Tutorial_Ele_ColourDoll_Des = 5020102;
		public const int Tutorial_Ele_ColourDoll_Icon = 5020103;
		public const int Tutorial_Ele_OctopusCan_Name = 5025101;
		public const int Tutorial_Ele_OctopusCan_Des = 5025102;
		public const int Tutorial_Ele_OctopusCan_Icon = 5025103;
		public const int Tutorial_Ele_Stone_Name = 5030101;
		public const int Tutorial_Ele_Stone_Des = 5030102;
		public const int Tutorial_Ele_Stone_Icon = 5030103;
		public const int Tutorial_Ele_BlueFish_Name = 5035101;
		public const int Tutorial_Ele_BlueFish_Des = 5035102;
		public const int Tutorial_Ele_BlueFish_Icon = 5035103;
		/// <summary>
		/// These element names are lower-case (barrel, honey, mussel and the rest), and their
		/// accessors use the same casing, for example Tutorial_Ele_barrel_Name_toString.
		/// </summary>
		public const int Tutorial_Ele_barrel_Name = 5040101;
		public const int Tutorial_Ele_barrel_Des = 5040102;
		public const int Tutorial_Ele_barrel_Icon = 5040103;
		public const int Tutorial_Ele_honey_Name = 5045101;
		public const int Tutorial_Ele_honey_Des = 5045102;
		public const int Tutorial_Ele_honey_Icon = 5045103;
		public const int Tutorial_Ele_mussel_Name = 5050101;
		public const int Tutorial_Ele_mussel_Des = 5050102;
		public const int Tutorial_Ele_mussel_Icon = 5050103;
		public const int Tutorial_Ele_doll_Name = 5055101;
		public const int Tutorial_Ele_doll_Des = 5055102;
		public const int Tutorial_Ele_doll_Icon = 5055103;
		public const int Tutorial_Ele_pump_Name = 5060101;
		public const int Tutorial_Ele_pump_Des = 5060102;
		public const int Tutorial_Ele_pump_Icon = 5060103;
		public const int Tutorial_Ele_bigrocket_Name = 5065101;
		public const int Tutorial_Ele_bigrocket_Des = 5065102;
		public const int Tutorial_Ele_bigrocket_Icon = 5065103;
		public const int Tutorial_Ele_soap_Name = 5070101;
		public const int Tutorial_Ele_soap_Des = 5070102;
		public const int Tutorial_Ele_soap_Icon = 5070103;
		public const int Tutorial_Ele_bush_Name = 5075101;
		public const int Tutorial_Ele_bush_Des = 5075102;
		public const int Tutorial_Ele_bush_Icon = 5075103;
		public const int Tutorial_Ele_penguin_Name = 5080101;
		public const int Tutorial_Ele_penguin_Des = 5080102;
		public const int Tutorial_Ele_penguin_Icon = 5080103;
		public const int Tutorial_Ele_mole_Name = 5085101;
		public const int Tutorial_Ele_mole_Des = 5085102;
		public const int Tutorial_Ele_mole_Icon = 5085103;
		public const int Tutorial_Ele_goblin_Name = 5090101;
		public const int Tutorial_Ele_goblin_Des = 5090102;
		public const int Tutorial_Ele_goblin_Icon = 5090103;
		public const int Tutorial_Ele_cloud_Name = 5095101;
		public const int Tutorial_Ele_cloud_Des = 5095102;
		public const int Tutorial_Ele_cloud_Icon = 5095103;
		/// <summary>
		/// The IDs after the tutorial block are five or six digits long. Item_time_01 is 10001.
		/// </summary>
		public const int Item_time_01 = 10001;
		/// <summary>
		/// There are nine turntable entries, Turntable_n = 20000 + n for n from 1 to 9. For
		/// example, Turntable_09 is 20009.
		/// </summary>
		public const int Turntable_01 = 20001;
		public const int Turntable_02 = 20002;
		public const int Turntable_03 = 20003;
		public const int Turntable_04 = 20004;
		public const int Turntable_05 = 20005;
		public const int Turntable_06 = 20006;
		public const int Turntable_07 = 20007;
		public const int Turntable_08 = 20008;
		public const int Turntable_09 = 20009;
		/// <summary>
		/// General tip, life bottle and sign-in entries use 30001, 30002 and 40001.
		/// </summary>
		public const int GeneralTips_01 = 30001;
		public const int Tip_HighLifeBottle = 30002;
		public const int Sign7_NoData = 40001;
		/// <summary>
		/// The seven entries from 50001 to 50007 are contiguous. The first one keeps its spelling
		/// RefreshingSummderDes, and its accessor is named RefreshingSummderDes_toString.
		/// </summary>
		public const int RefreshingSummderDes = 50001;
		public const int ReSummerBigRewardDes = 50002;
		public const int ReSummerLastEnterTimeTip = 50003;
		public const int ReSummerLevelNoOpen = 50004;
		public const int ReSummerTryLevelFinished = 50005;
		public const int ReSummerEnd = 50006;
		public const int ReSummerNetUnReachable = 50007;
		/// <summary>
		/// Tutorial_CashOut_Des is 70002, next to ActivityPopDateNotMatch at 70001, not in the
		/// seven-digit tutorial block. It must be looked up by this value even though its name
		/// shares the Tutorial prefix.
		/// </summary>
		public const int ActivityPopLevelNotMatch = 60001;
		public const int ActivityPopDateNotMatch = 70001;
		public const int Tutorial_CashOut_Des = 70002;
		/// <summary>
		/// The number in an item name is not its offset: item_101_des is 100001 and item_104_des is
		/// 100004. The 100000 range continues further down with item_2_des at 100005.
		/// </summary>
		public const int item_101_des = 100001;
		public const int item_102_des = 100002;
		public const int item_103_des = 100003;
		public const int item_104_des = 100004;
		/// <summary>
		/// The entries from 110001 to 110019 form one contiguous run. The two animal_tip entries
		/// end it at 110018 and 110019.
		/// </summary>
		public const int yellow_star_not_enough = 110001;
		public const int purple_star_not_enough = 110002;
		public const int building_floor = 110003;
		public const int floorCanNotBuildTip = 110004;
		public const int floorLockTip = 110005;
		public const int waiting = 110006;
		public const int buildingAndWaiting = 110007;
		public const int unlockTitle = 110008;
		public const int unlockText = 110009;
		public const int animal_name_text = 110010;
		public const int animal_job_text = 110011;
		public const int animal_race_text = 110012;
		public const int pin_tu_text = 110013;
		public const int floor_lock_text = 110014;
		public const int rent_time = 110015;
		public const int rent_help_text = 110016;
		public const int rent_geted_text = 110017;
		public const int animal_tip_1 = 110018;
		public const int animal_tip_2 = 110019;
		/// <summary>
		/// BuffInfo_Money, BuffInfo_Life and BuffInfo_NoNet are 120001 to 120003.
		/// BuffInfo_GuildSkill is far away at 270001.
		/// </summary>
		public const int BuffInfo_Money = 120001;
		public const int BuffInfo_Life = 120002;
		public const int BuffInfo_NoNet = 120003;
		/// <summary>
		/// Game_LevelGuan is 80001 even though it is declared among six-digit IDs. It is the only
		/// member in the 80000 range.
		/// </summary>
		public const int Game_LevelGuan = 80001;
		/// <summary>
		/// This run picks up where item_104_des stopped. item_2_des is 100005, and each following
		/// entry adds one, so item_54_des lands on 100014. The suffix numbers 2 to 9 and 52 to 54
		/// play no part in the values.
		/// </summary>
		public const int item_2_des = 100005;
		public const int item_3_des = 100006;
		public const int item_4_des = 100007;
		public const int item_5_des = 100008;
		public const int item_6_des = 100009;
		public const int item_7_des = 100010;
		public const int item_9_des = 100011;
		public const int item_52_des = 100012;
		public const int item_53_des = 100013;
		public const int item_54_des = 100014;
		/// <summary>
		/// The same 100000 series continues without gaps up to StarBoxesCanRewardText at 100021.
		/// </summary>
		public const int Buff_Life_Lose_Des = 100015;
		public const int Prop_Life_Lose_Des = 100016;
		public const int StarChallenge_Info = 100017;
		public const int First_Send_InfiniteLife_Des = 100018;
		public const int StarBoxesYellowRewardText = 100019;
		public const int StarBoxesPurpleRewardText = 100020;
		public const int StarBoxesCanRewardText = 100021;
		/// <summary>
		/// These two warnings are 130001 and 130002. The second identifier is spelled
		/// WarmingLoseFruitParty, and its accessor uses the same spelling.
		/// </summary>
		public const int WarningLoseCake = 130001;
		public const int WarmingLoseFruitParty = 130002;
		public const int BAG_VERSION_NOT_MATCH_RELOGIN = 140001;
		/// <summary>
		/// The four physical-strength and over-time entries are 150001 to 150004.
		/// StarChallenge_OverTime sits here, while StarChallenge_Info is 100017, so related names
		/// do not share a range.
		/// </summary>
		public const int InfinitePhysicalStrength = 150001;
		public const int AdequatePhysicalStrength = 150002;
		public const int LoseFivePhysicalStrength = 150003;
		public const int StarChallenge_OverTime = 150004;
		/// <summary>
		/// Story names use the 200000 range and story texts use 210000. StoryText_n is 210000 + n
		/// for n from 1 to 4.
		/// </summary>
		public const int StoryName_001 = 200001;
		public const int StoryName_002 = 200002;
		public const int StoryText_001 = 210001;
		public const int StoryText_002 = 210002;
		public const int StoryText_003 = 210003;
		public const int StoryText_004 = 210004;
		/// <summary>
		/// This block covers 220001 to 220014 without gaps. LevelPass_n is 220004 + n for n from 1
		/// to 8, so LevelPass_3 is 220007. Computing an ID this way is valid only for that range,
		/// because 220013 is LevelStage.
		/// </summary>
		public const int Chinese_Valentine_Des = 220001;
		public const int Chinese_Valentine_Need_FinishAll = 220002;
		public const int Chinese_Valentine_BigReward_AlreadyGet = 220003;
		public const int Chinese_Valentine_Is_Pass = 220004;
		public const int Chinese_Valentine_LevelPass_1 = 220005;
		public const int Chinese_Valentine_LevelPass_2 = 220006;
		public const int Chinese_Valentine_LevelPass_3 = 220007;
		public const int Chinese_Valentine_LevelPass_4 = 220008;
		public const int Chinese_Valentine_LevelPass_5 = 220009;
		public const int Chinese_Valentine_LevelPass_6 = 220010;
		public const int Chinese_Valentine_LevelPass_7 = 220011;
		public const int Chinese_Valentine_LevelPass_8 = 220012;
		public const int Chinese_Valentine_LevelStage = 220013;
		public const int Chinese_Valentine_FinishLevel_Fail = 220014;
		/// <summary>
		/// The two handbook unlock entries are 230001 and 230002.
		/// </summary>
		public const int HandBook_Level_UnLock = 230001;
		public const int HandBook_Floor_UnLock = 230002;
		/// <summary>
		/// NET_BAD_PANEL_TIP is 240001, and the next declared member is GM_FORBID_SYNC_TIP at
		/// 300001. The guild battle entries then resume at 240002.
		/// </summary>
		public const int NET_BAD_PANEL_TIP = 240001;
		public const int GM_FORBID_SYNC_TIP = 300001;
		/// <summary>
		/// The guild battle and gift-box entries run without gaps from 240002 to 240007.
		/// </summary>
		public const int GUILD_BATTLE_TIP_1 = 240002;
		public const int GUILD_BATTLE_RULE_TIP = 240003;
		public const int GUILD_GIFTBOX_RULE_TIP = 240004;
		public const int GUILD_GIFTBOX_JOIN_TIP = 240005;
		public const int GUILD_GIFTBOX_COLLECT_TIP = 240006;
		public const int GUILD_GIFTBOX_PASSLEVEL_TIP = 240007;
		/// <summary>
		/// shop_bottle_tip_n is 250000 + n for n from 1 to 5, and pay_fail takes the next value,
		/// 250006.
		/// </summary>
		public const int shop_bottle_tip_1 = 250001;
		public const int shop_bottle_tip_2 = 250002;
		public const int shop_bottle_tip_3 = 250003;
		public const int shop_bottle_tip_4 = 250004;
		public const int shop_bottle_tip_5 = 250005;
		public const int pay_fail = 250006;
		/// <summary>
		/// The five share result entries run from 260001 to 260005 in declared order.
		/// </summary>
		public const int share_save_sucess = 260001;
		public const int share_save_fail = 260002;
		public const int share_sucess = 260003;
		public const int share_fail = 260004;
		public const int share_noInstall_weixin = 260005;
		public const int share_name_prefix = 22600005;
		/// <summary>
		/// There are 21 contiguous guild-skill entries, from BuffInfo_GuildSkill at 270001 to
		/// GuildSkill_Medal at 270021. Guild_NameStr_ERR (270020) sits inside this run despite its
		/// different prefix.
		/// </summary>
		public const int BuffInfo_GuildSkill = 270001;
		public const int GuildSkill_Name = 270002;
		public const int GuildSkill_Lv = 270003;
		public const int GuildSkill_Item_1 = 270004;
		public const int GuildSkill_Item_2 = 270005;
		public const int GuildSkill_Duration = 270006;
		public const int GuildSkill_CD = 270007;
		public const int GuildSkill_Cost_1 = 270008;
		public const int GuildSkill_Cost_2 = 270009;
		public const int GuildSkill_Cost_3 = 270010;
		public const int GuildSkill_Desc = 270011;
		public const int GuildSkill_Get_1 = 270012;
		public const int GuildSkill_Get_2 = 270013;
		public const int GuildSkill_HaveGuild_1 = 270014;
		public const int GuildSkill_HaveGuild_2 = 270015;
		public const int GuildSkill_NoGuild_1 = 270016;
		public const int GuildSkill_NoGuild_2 = 270017;
		public const int GuildSkill_Grade = 270018;
		public const int GuildSkill_Grade_ERR = 270019;
		public const int Guild_NameStr_ERR = 270020;
		public const int GuildSkill_Medal = 270021;
		/// <summary>
		/// XingXingGuan_Str and GetServerDataError share the 280000 range, at 280001 and 280002.
		/// </summary>
		public const int XingXingGuan_Str = 280001;
		public const int GetServerDataError = 280002;
		/// <summary>
		/// The PrepareRole and Decorate entries run from 290001 to 290009. PrepareRole_Btn_3 is
		/// 290006, right after Btn_1 at 290005, so the suffixes are not offsets.
		/// </summary>
		public const int PrepareRole_Lock = 290001;
		public const int PrepareRole_CurBuild_1 = 290002;
		public const int PrepareRole_CurBuild_2 = 290003;
		public const int PrepareRole_OverBuild = 290004;
		public const int PrepareRole_Btn_1 = 290005;
		public const int PrepareRole_Btn_3 = 290006;
		public const int Decorate_NoCoin_1 = 290007;
		public const int Decorate_NoDiamond_1 = 290008;
		public const int Decorate_NoCoin_2 = 290009;
		/// <summary>
		/// The ad entries cover 310001 to 310008. Sure (310004) and Cancle (310005) sit in the
		/// middle of this run, and their accessors are Sure_toString and Cancle_toString.
		/// </summary>
		public const int AD_Hub_CD_Tip = 310001;
		public const int AD_Hub_Play_Max = 310002;
		public const int AD_Life_Tip = 310003;
		public const int Sure = 310004;
		public const int Cancle = 310005;
		public const int AD_NoCount2AddFiveStep_Tip = 310006;
		public const int AD_err = 310007;
		public const int AD_FreeGet = 310008;
		/// <summary>
		/// Notice_StrengthFill is 320001. MonthCardDes_n is 330000 + n for n from 1 to 5.
		/// </summary>
		public const int Notice_StrengthFill = 320001;
		public const int MonthCardDes_1 = 330001;
		public const int MonthCardDes_2 = 330002;
		public const int MonthCardDes_3 = 330003;
		public const int MonthCardDes_4 = 330004;
		public const int MonthCardDes_5 = 330005;
		/// <summary>
		/// NO_OPEN_TIP is 340001. The two speed tips start at 350002, so no member here uses
		/// 350001.
		/// </summary>
		public const int NO_OPEN_TIP = 340001;
		public const int SettingSpeedTip = 350002;
		public const int SettingNormalSpeedTip = 350003;
		/// <summary>
		/// ForceUpgradeNoPermission, ti_xian_str and the HongBao entries each use a separate range:
		/// 360001, 370001 and 400001 to 400003.
		/// </summary>
		public const int ForceUpgradeNoPermission = 360001;
		public const int ti_xian_str = 370001;
		public const int HongBao_1 = 400001;
		public const int HongBao_2 = 400002;
		public const int HongBao_3 = 400003;
		/// <summary>
		/// The cash entries are 17 contiguous values, from Cash_Des1 at 410001 to Cash_Get_Success
		/// at 410017. These are the highest six-digit IDs in the class.
		/// </summary>
		public const int Cash_Des1 = 410001;
		public const int Cash_Des2 = 410002;
		public const int Cash_Help = 410003;
		public const int Cash_NotSelectMoney = 410004;
		public const int Cash_NotHaveEnoughMoney = 410005;
		public const int Cash_CashOutEvent = 410006;
		public const int Cash_CashOutNotLevel = 410007;
		public const int Cash_OverMoney = 410008;
		public const int Cash_Info = 410009;
		public const int Cash_Watch = 410010;
		public const int Cash_Gain = 410011;
		public const int Cash_Remain_Money = 410012;
		public const int Cash_CanGetInfo = 410013;
		public const int Cash_Main_CanGetInfo = 410014;
		public const int Cash_Not_Enough = 410015;
		public const int Cash_SaveMoney_Play_Help_Info = 410016;
		public const int Cash_Get_Success = 410017;
		/// <summary>
		/// Each accessor has this same shape: it passes a literal ID to ConfLanguage.Get and reads
		/// desStr from the result. Nothing sits between those two steps, so whatever Get returns
		/// for the ID decides the outcome.
		/// </summary>
		public static string Test_toString ()
		{
			return ConfLanguage.Get (0).desStr;
		}
		/// <summary>
		/// These accessors pass 5000101 and 5000102, the same numbers as Tutorial_1_01 and
		/// Tutorial_1_02. Calling ConfLanguage.Get(Tutorial_1_01).desStr directly gives the same
		/// text.
		/// </summary>
		public static string Tutorial_1_01_toString ()
		{
			return ConfLanguage.Get (5000101).desStr;
		}
		public static string Tutorial_1_02_toString ()
		{
			return ConfLanguage.Get (5000102).desStr;
		}
		/// <summary>
		/// The rocket accessors pass 5000201 to 5000203. The bomb, disc and combine accessors below
		/// continue up to 5000208.
		/// </summary>
		public static string Tutorial_Special_Rocket_01_toString ()
		{
			return ConfLanguage.Get (5000201).desStr;
		}
		public static string Tutorial_Special_Rocket_02_toString ()
		{
			return ConfLanguage.Get (5000202).desStr;
		}
		public static string Tutorial_Special_Rocket_03_toString ()
		{
			return ConfLanguage.Get (5000203).desStr;
		}
		public static string Tutorial_Special_Bomb_01_toString ()
		{
			return ConfLanguage.Get (5000204).desStr;
		}
		public static string Tutorial_Combine_RocketBomb_toString ()
		{
			return ConfLanguage.Get (5000205).desStr;
		}
		public static string Tutorial_Special_Disc_01_toString ()
		{
			return ConfLanguage.Get (5000206).desStr;
		}
		public static string Tutorial_Combine_BombDisc_toString ()
		{
			return ConfLanguage.Get (5000207).desStr;
		}
		public static string Tutorial_Combine_DoubleDisc_toString ()
		{
			return ConfLanguage.Get (5000208).desStr;
		}
		/// <summary>
		/// The unlock accessors pass 5000301 and 5000401. If either constant above changes, these
		/// literals must change with it.
		/// </summary>
		public static string Tutorial_Unlock_Out_Rocket_toString ()
		{
			return ConfLanguage.Get (5000301).desStr;
		}
		public static string Tutorial_Unlock_Out_Bomb_toString ()
		{
			return ConfLanguage.Get (5000401).desStr;
		}
		/// <summary>
		/// The Ball triple reads 5000501, 5000502 and 5000503. The Icon accessor goes through
		/// desStr like the other two.
		/// </summary>
		public static string Tutorial_Ele_Ball_Name_toString ()
		{
			return ConfLanguage.Get (5000501).desStr;
		}
		public static string Tutorial_Ele_Ball_Des_toString ()
		{
			return ConfLanguage.Get (5000502).desStr;
		}
		public static string Tutorial_Ele_Ball_Icon_toString ()
		{
			return ConfLanguage.Get (5000503).desStr;
		}
		/// <summary>
		/// Xfunc_01_toString passes 5000506. The ZiBuild accessors follow with 5000507 and 5000508,
		/// before Xfunc_02_toString resumes at 5000509.
		/// </summary>
		public static string Tutorial_Unlock_Xfunc_01_toString ()
		{
			return ConfLanguage.Get (5000506).desStr;
		}
		public static string Tutorial_ZiBuild_Des_01_toString ()
		{
			return ConfLanguage.Get (5000507).desStr;
		}
		public static string Tutorial_ZiBuild_Des_02_toString ()
		{
			return ConfLanguage.Get (5000508).desStr;
		}
		public static string Tutorial_Unlock_Xfunc_02_toString ()
		{
			return ConfLanguage.Get (5000509).desStr;
		}
		public static string Tutorial_Unlock_Xfunc_03_toString ()
		{
			return ConfLanguage.Get (5000510).desStr;
		}
		public static string Tutorial_Unlock_Xfunc_04_toString ()
		{
			return ConfLanguage.Get (5000511).desStr;
		}
		public static string Tutorial_Unlock_Xfunc_05_toString ()
		{
			return ConfLanguage.Get (5000512).desStr;
		}
		/// <summary>
		/// The guild tutorial accessors pass 5000601 to 5000606 in declared order.
		/// </summary>
		public static string Tutorial_Guild_Join_01_toString ()
		{
			return ConfLanguage.Get (5000601).desStr;
		}
		public static string Tutorial_Guild_Join_02_toString ()
		{
			return ConfLanguage.Get (5000602).desStr;
		}
		public static string Tutorial_Guild_Join_03_toString ()
		{
			return ConfLanguage.Get (5000603).desStr;
		}
		public static string Tutorial_Guild_Create_01_toString ()
		{
			return ConfLanguage.Get (5000604).desStr;
		}
		public static string Tutorial_Guild_Create_02_toString ()
		{
			return ConfLanguage.Get (5000605).desStr;
		}
		public static string Tutorial_Guild_Currency_01_toString ()
		{
			return ConfLanguage.Get (5000606).desStr;
		}
		/// <summary>
		/// The hammer accessors pass 5000701 and 5000702. The Bird and BigBird triples that follow
		/// read 5000801 to 5000803 and 5000901 to 5000903.
		/// </summary>
		public static string Tutorial_UnLock_Hammer_01_toString ()
		{
			return ConfLanguage.Get (5000701).desStr;
		}
		public static string Tutorial_UnLock_Hammer_02_toString ()
		{
			return ConfLanguage.Get (5000702).desStr;
		}
		public static string Tutorial_Ele_Bird_Name_toString ()
		{
			return ConfLanguage.Get (5000801).desStr;
		}
		public static string Tutorial_Ele_Bird_Des_toString ()
		{
			return ConfLanguage.Get (5000802).desStr;
		}
		public static string Tutorial_Ele_Bird_Icon_toString ()
		{
			return ConfLanguage.Get (5000803).desStr;
		}
		public static string Tutorial_Ele_BigBird_Name_toString ()
		{
			return ConfLanguage.Get (5000901).desStr;
		}
		public static string Tutorial_Ele_BigBird_Des_toString ()
		{
			return ConfLanguage.Get (5000902).desStr;
		}
		public static string Tutorial_Ele_BigBird_Icon_toString ()
		{
			return ConfLanguage.Get (5000903).desStr;
		}
		/// <summary>
		/// Boss_toString passes 5001401 and BoxingGlove_toString passes 5001301. They match their
		/// constants, not their position.
		/// </summary>
		public static string Tutorial_Unlock_Boss_toString ()
		{
			return ConfLanguage.Get (5001401).desStr;
		}
		public static string Tutorial_UnLock_BoxingGlove_toString ()
		{
			return ConfLanguage.Get (5001301).desStr;
		}
		public static string Tutorial_Ele_ColorBall_Name_toString ()
		{
			return ConfLanguage.Get (5002501).desStr;
		}
		public static string Tutorial_Ele_ColorBall_Des_toString ()
		{
			return ConfLanguage.Get (5002502).desStr;
		}
		public static string Tutorial_Ele_ColorBall_Icon_toString ()
		{
			return ConfLanguage.Get (5002503).desStr;
		}
		/// <summary>
		/// Anvil, Guild and Dice read 5001801, 5002000 and 5002001, in that order.
		/// </summary>
		public static string Tutorial_UnLock_Anvil_toString ()
		{
			return ConfLanguage.Get (5001801).desStr;
		}
		public static string Tutorial_Unlock_Guild_toString ()
		{
			return ConfLanguage.Get (5002000).desStr;
		}
		public static string Tutorial_UnLock_Dice_toString ()
		{
			return ConfLanguage.Get (5002001).desStr;
		}
		/// <summary>
		/// The WoodBox accessors pass 5001501 to 5001503. The Des and Icon accessors keep the
		/// Turorial prefix of their constants.
		/// </summary>
		public static string Tutorial_Ele_WoodBox_Name_toString ()
		{
			return ConfLanguage.Get (5001501).desStr;
		}
		public static string Turorial_Ele_WoodBox_Des_toString ()
		{
			return ConfLanguage.Get (5001502).desStr;
		}
		public static string Turorial_Ele_WoodBox_Icon_toString ()
		{
			return ConfLanguage.Get (5001503).desStr;
		}
		/// <summary>
		/// The Bunble and ColorPiece accessors read 5002101 to 5002103 and 5003101 to 5003103.
		/// </summary>
		public static string Tutorial_Ele_Bunble_Name_toString ()
		{
			return ConfLanguage.Get (5002101).desStr;
		}
		public static string Tutorial_Ele_Bunble_Des_toString ()
		{
			return ConfLanguage.Get (5002102).desStr;
		}
		public static string Tutorial_Ele_Bunble_Icon_toString ()
		{
			return ConfLanguage.Get (5002103).desStr;
		}
		public static string Tutorial_Ele_ColorPiece_Name_toString ()
		{
			return ConfLanguage.Get (5003101).desStr;
		}
		public static string Tutorial_Ele_ColorPiece_Des_toString ()
		{
			return ConfLanguage.Get (5003102).desStr;
		}
		public static string Tutorial_Ele_ColorPiece_Icon_toString ()
		{
			return ConfLanguage.Get (5003103).desStr;
		}
		/// <summary>
		/// The LuoBo, PigEgg, TieLian and RatHoles triples read 5004101 to 5007103, one thousand
		/// apart per triple.
		/// </summary>
		public static string Tutorial_Ele_LuoBo_Name_toString ()
		{
			return ConfLanguage.Get (5004101).desStr;
		}
		public static string Tutorial_Ele_LuoBo_Des_toString ()
		{
			return ConfLanguage.Get (5004102).desStr;
		}
		public static string Tutorial_Ele_LuoBo_Icon_toString ()
		{
			return ConfLanguage.Get (5004103).desStr;
		}
		public static string Tutorial_Ele_PigEgg_Name_toString ()
		{
			return ConfLanguage.Get (5005101).desStr;
		}
		public static string Tutorial_Ele_PigEgg_Des_toString ()
		{
			return ConfLanguage.Get (5005102).desStr;
		}
		public static string Tutorial_Ele_PigEgg_Icon_toString ()
		{
			return ConfLanguage.Get (5005103).desStr;
		}
		public static string Tutorial_Ele_TieLian_Name_toString ()
		{
			return ConfLanguage.Get (5006101).desStr;
		}
		public static string Tutorial_Ele_TieLian_Des_toString ()
		{
			return ConfLanguage.Get (5006102).desStr;
		}
		public static string Tutorial_Ele_TieLian_Icon_toString ()
		{
			return ConfLanguage.Get (5006103).desStr;
		}
		public static string Tutorial_Ele_RatHoles_Name_toString ()
		{
			return ConfLanguage.Get (5007101).desStr;
		}
		public static string Tutorial_Ele_RatHoles_Des_toString ()
		{
			return ConfLanguage.Get (5007102).desStr;
		}
		public static string Tutorial_Ele_RatHoles_Icon_toString ()
		{
			return ConfLanguage.Get (5007103).desStr;
		}
		/// <summary>
		/// The Pinata accessors pass 5011101 to 5011103 and are declared before ColorBox (5008101)
		/// and MilkFrame (5009101), as their constants are.
		/// </summary>
		public static string Tutorial_Ele_Pinata_Name_toString ()
		{
			return ConfLanguage.Get (5011101).desStr;
		}
		public static string Tutorial_Ele_Pinata_Des_toString ()
		{
			return ConfLanguage.Get (5011102).desStr;
		}
		public static string Tutorial_Ele_Pinata_Icon_toString ()
		{
			return ConfLanguage.Get (5011103).desStr;
		}
		public static string Tutorial_Ele_ColorBox_Name_toString ()
		{
			return ConfLanguage.Get (5008101).desStr;
		}
		public static string Tutorial_Ele_ColorBox_Des_toString ()
		{
			return ConfLanguage.Get (5008102).desStr;
		}
		public static string Tutorial_Ele_ColorBox_Icon_toString ()
		{
			return ConfLanguage.Get (5008103).desStr;
		}
		public static string Tutorial_Ele_MilkFrame_Name_toString ()
		{
			return ConfLanguage.Get (5009101).desStr;
		}
		public static string Tutorial_Ele_MilkFrame_Des_toString ()
		{
			return ConfLanguage.Get (5009102).desStr;
		}
		public static string Tutorial_Ele_MilkFrame_Icon_toString ()
		{
			return ConfLanguage.Get (5009103).desStr;
		}
		/// <summary>
		/// The Bulb, GuoDong, BigJiMu and SwimRing triples read bases 5012101, 5014101, 5016101 and
		/// 5018101.
		/// </summary>
		public static string Tutorial_Ele_Bulb_Name_toString ()
		{
			return ConfLanguage.Get (5012101).desStr;
		}
		public static string Tutorial_Ele_Bulb_Des_toString ()
		{
			return ConfLanguage.Get (5012102).desStr;
		}
		public static string Tutorial_Ele_Bulb_Icon_toString ()
		{
			return ConfLanguage.Get (5012103).desStr;
		}
		public static string Tutorial_Ele_GuoDong_Name_toString ()
		{
			return ConfLanguage.Get (5014101).desStr;
		}
		public static string Tutorial_Ele_GuoDong_Des_toString ()
		{
			return ConfLanguage.Get (5014102).desStr;
		}
		public static string Tutorial_Ele_GuoDong_Icon_toString ()
		{
			return ConfLanguage.Get (5014103).desStr;
		}
		public static string Tutorial_Ele_BigJiMu_Name_toString ()
		{
			return ConfLanguage.Get (5016101).desStr;
		}
		public static string Tutorial_Ele_BigJiMu_Des_toString ()
		{
			return ConfLanguage.Get (5016102).desStr;
		}
		public static string Tutorial_Ele_BigJiMu_Icon_toString ()
		{
			return ConfLanguage.Get (5016103).desStr;
		}
		public static string Tutorial_Ele_SwimRing_Name_toString ()
		{
			return ConfLanguage.Get (5018101).desStr;
		}
		public static string Tutorial_Ele_SwimRing_Des_toString ()
		{
			return ConfLanguage.Get (5018102).desStr;
		}
		public static string Tutorial_Ele_SwimRing_Icon_toString ()
		{
			return ConfLanguage.Get (5018103).desStr;
		}
		/// <summary>
		/// From here the bases step by 5000: ColourDoll 5020101, OctopusCan 5025101, Stone 5030101,
		/// BlueFish 5035101.
		/// </summary>
		public static string Tutorial_Ele_ColourDoll_Name_toString ()
		{
			return ConfLanguage.Get (5020101).desStr;
		}
		public static string Tutorial_Ele_ColourDoll_Des_toString ()
		{
			return ConfLanguage.Get (5020102).desStr;
		}
		public static string Tutorial_Ele_ColourDoll_Icon_toString ()
		{
			return ConfLanguage.Get (5020103).desStr;
		}
		public static string Tutorial_Ele_OctopusCan_Name_toString ()
		{
			return ConfLanguage.Get (5025101).desStr;
		}
		public static string Tutorial_Ele_OctopusCan_Des_toString ()
		{
			return ConfLanguage.Get (5025102).desStr;
		}
		public static string Tutorial_Ele_OctopusCan_Icon_toString ()
		{
			return ConfLanguage.Get (5025103).desStr;
		}
		public static string Tutorial_Ele_Stone_Name_toString ()
		{
			return ConfLanguage.Get (5030101).desStr;
		}
		public static string Tutorial_Ele_Stone_Des_toString ()
		{
			return ConfLanguage.Get (5030102).desStr;
		}
		public static string Tutorial_Ele_Stone_Icon_toString ()
		{
			return ConfLanguage.Get (5030103).desStr;
		}
		public static string Tutorial_Ele_BlueFish_Name_toString ()
		{
			return ConfLanguage.Get (5035101).desStr;
		}
		public static string Tutorial_Ele_BlueFish_Des_toString ()
		{
			return ConfLanguage.Get (5035102).desStr;
		}
		public static string Tutorial_Ele_BlueFish_Icon_toString ()
		{
			return ConfLanguage.Get (5035103).desStr;
		}
		/// <summary>
		/// The lower-case element accessors continue the 5000 step: barrel 5040101, honey 5045101,
		/// mussel 5050101, doll 5055101.
		/// </summary>
		public static string Tutorial_Ele_barrel_Name_toString ()
		{
			return ConfLanguage.Get (5040101).desStr;
		}
		public static string Tutorial_Ele_barrel_Des_toString ()
		{
			return ConfLanguage.Get (5040102).desStr;
		}
		public static string Tutorial_Ele_barrel_Icon_toString ()
		{
			return ConfLanguage.Get (5040103).desStr;
		}
		public static string Tutorial_Ele_honey_Name_toString ()
		{
			return ConfLanguage.Get (5045101).desStr;
		}
		public static string Tutorial_Ele_honey_Des_toString ()
		{
			return ConfLanguage.Get (5045102).desStr;
		}
		public static string Tutorial_Ele_honey_Icon_toString ()
		{
			return ConfLanguage.Get (5045103).desStr;
		}
		public static string Tutorial_Ele_mussel_Name_toString ()
		{
			return ConfLanguage.Get (5050101).desStr;
		}
		public static string Tutorial_Ele_mussel_Des_toString ()
		{
			return ConfLanguage.Get (5050102).desStr;
		}
		public static string Tutorial_Ele_mussel_Icon_toString ()
		{
			return ConfLanguage.Get (5050103).desStr;
		}
		public static string Tutorial_Ele_doll_Name_toString ()
		{
			return ConfLanguage.Get (5055101).desStr;
		}
		public static string Tutorial_Ele_doll_Des_toString ()
		{
			return ConfLanguage.Get (5055102).desStr;
		}
		public static string Tutorial_Ele_doll_Icon_toString ()
		{
			return ConfLanguage.Get (5055103).desStr;
		}
		/// <summary>
		/// The pump, bigrocket, soap and bush triples read bases 5060101, 5065101, 5070101 and
		/// 5075101.
		/// </summary>
		public static string Tutorial_Ele_pump_Name_toString ()
		{
			return ConfLanguage.Get (5060101).desStr;
		}
		public static string Tutorial_Ele_pump_Des_toString ()
		{
			return ConfLanguage.Get (5060102).desStr;
		}
		public static string Tutorial_Ele_pump_Icon_toString ()
		{
			return ConfLanguage.Get (5060103).desStr;
		}
		public static string Tutorial_Ele_bigrocket_Name_toString ()
		{
			return ConfLanguage.Get (5065101).desStr;
		}
		public static string Tutorial_Ele_bigrocket_Des_toString ()
		{
			return ConfLanguage.Get (5065102).desStr;
		}
		public static string Tutorial_Ele_bigrocket_Icon_toString ()
		{
			return ConfLanguage.Get (5065103).desStr;
		}
		public static string Tutorial_Ele_soap_Name_toString ()
		{
			return ConfLanguage.Get (5070101).desStr;
		}
		public static string Tutorial_Ele_soap_Des_toString ()
		{
			return ConfLanguage.Get (5070102).desStr;
		}
		public static string Tutorial_Ele_soap_Icon_toString ()
		{
			return ConfLanguage.Get (5070103).desStr;
		}
		public static string Tutorial_Ele_bush_Name_toString ()
		{
			return ConfLanguage.Get (5075101).desStr;
		}
		public static string Tutorial_Ele_bush_Des_toString ()
		{
			return ConfLanguage.Get (5075102).desStr;
		}
		public static string Tutorial_Ele_bush_Icon_toString ()
		{
			return ConfLanguage.Get (5075103).desStr;
		}
		/// <summary>
		/// The last four triples, penguin, mole, goblin and cloud, read bases 5080101 to 5095101.
		/// cloud_Icon at 5095103 is the highest tutorial ID.
		/// </summary>
		public static string Tutorial_Ele_penguin_Name_toString ()
		{
			return ConfLanguage.Get (5080101).desStr;
		}
		public static string Tutorial_Ele_penguin_Des_toString ()
		{
			return ConfLanguage.Get (5080102).desStr;
		}
		public static string Tutorial_Ele_penguin_Icon_toString ()
		{
			return ConfLanguage.Get (5080103).desStr;
		}
		public static string Tutorial_Ele_mole_Name_toString ()
		{
			return ConfLanguage.Get (5085101).desStr;
		}
		public static string Tutorial_Ele_mole_Des_toString ()
		{
			return ConfLanguage.Get (5085102).desStr;
		}
		public static string Tutorial_Ele_mole_Icon_toString ()
		{
			return ConfLanguage.Get (5085103).desStr;
		}
		public static string Tutorial_Ele_goblin_Name_toString ()
		{
			return ConfLanguage.Get (5090101).desStr;
		}
		public static string Tutorial_Ele_goblin_Des_toString ()
		{
			return ConfLanguage.Get (5090102).desStr;
		}
		public static string Tutorial_Ele_goblin_Icon_toString ()
		{
			return ConfLanguage.Get (5090103).desStr;
		}
		public static string Tutorial_Ele_cloud_Name_toString ()
		{
			return ConfLanguage.Get (5095101).desStr;
		}
		public static string Tutorial_Ele_cloud_Des_toString ()
		{
			return ConfLanguage.Get (5095102).desStr;
		}
		public static string Tutorial_Ele_cloud_Icon_toString ()
		{
			return ConfLanguage.Get (5095103).desStr;
		}
		/// <summary>
		/// Item_time_01_toString passes 10001, the smallest non-zero ID in the class.
		/// </summary>
		public static string Item_time_01_toString ()
		{
			return ConfLanguage.Get (10001).desStr;
		}
		/// <summary>
		/// Turntable_n_toString passes 20000 + n. For example, Turntable_05_toString reads 20005.
		/// </summary>
		public static string Turntable_01_toString ()
		{
			return ConfLanguage.Get (20001).desStr;
		}
		public static string Turntable_02_toString ()
		{
			return ConfLanguage.Get (20002).desStr;
		}
		public static string Turntable_03_toString ()
		{
			return ConfLanguage.Get (20003).desStr;
		}
		public static string Turntable_04_toString ()
		{
			return ConfLanguage.Get (20004).desStr;
		}
		public static string Turntable_05_toString ()
		{
			return ConfLanguage.Get (20005).desStr;
		}
		public static string Turntable_06_toString ()
		{
			return ConfLanguage.Get (20006).desStr;
		}
		public static string Turntable_07_toString ()
		{
			return ConfLanguage.Get (20007).desStr;
		}
		public static string Turntable_08_toString ()
		{
			return ConfLanguage.Get (20008).desStr;
		}
		public static string Turntable_09_toString ()
		{
			return ConfLanguage.Get (20009).desStr;
		}
		/// <summary>
		/// These accessors read 30001, 30002 and 40001.
		/// </summary>
		public static string GeneralTips_01_toString ()
		{
			return ConfLanguage.Get (30001).desStr;
		}
		public static string Tip_HighLifeBottle_toString ()
		{
			return ConfLanguage.Get (30002).desStr;
		}
		public static string Sign7_NoData_toString ()
		{
			return ConfLanguage.Get (40001).desStr;
		}
		/// <summary>
		/// These seven accessors pass 50001 to 50007, matching the constants from
		/// RefreshingSummderDes to ReSummerNetUnReachable.
		/// </summary>
		public static string RefreshingSummderDes_toString ()
		{
			return ConfLanguage.Get (50001).desStr;
		}
		public static string ReSummerBigRewardDes_toString ()
		{
			return ConfLanguage.Get (50002).desStr;
		}
		public static string ReSummerLastEnterTimeTip_toString ()
		{
			return ConfLanguage.Get (50003).desStr;
		}
		public static string ReSummerLevelNoOpen_toString ()
		{
			return ConfLanguage.Get (50004).desStr;
		}
		public static string ReSummerTryLevelFinished_toString ()
		{
			return ConfLanguage.Get (50005).desStr;
		}
		public static string ReSummerEnd_toString ()
		{
			return ConfLanguage.Get (50006).desStr;
		}
		public static string ReSummerNetUnReachable_toString ()
		{
			return ConfLanguage.Get (50007).desStr;
		}
		/// <summary>
		/// These accessors pass 60001, 70001 and 70002. Tutorial_CashOut_Des_toString belongs with
		/// them by value.
		/// </summary>
		public static string ActivityPopLevelNotMatch_toString ()
		{
			return ConfLanguage.Get (60001).desStr;
		}
		public static string ActivityPopDateNotMatch_toString ()
		{
			return ConfLanguage.Get (70001).desStr;
		}
		public static string Tutorial_CashOut_Des_toString ()
		{
			return ConfLanguage.Get (70002).desStr;
		}
		/// <summary>
		/// The item_10x_des accessors pass 100001 to 100004. The rest of this range is read further
		/// down, starting at item_2_des_toString.
		/// </summary>
		public static string item_101_des_toString ()
		{
			return ConfLanguage.Get (100001).desStr;
		}
		public static string item_102_des_toString ()
		{
			return ConfLanguage.Get (100002).desStr;
		}
		public static string item_103_des_toString ()
		{
			return ConfLanguage.Get (100003).desStr;
		}
		public static string item_104_des_toString ()
		{
			return ConfLanguage.Get (100004).desStr;
		}
		/// <summary>
		/// These accessors pass 110001 to 110019. For example, rent_time_toString reads 110015 and
		/// animal_tip_2_toString reads 110019.
		/// </summary>
		public static string yellow_star_not_enough_toString ()
		{
			return ConfLanguage.Get (110001).desStr;
		}
		public static string purple_star_not_enough_toString ()
		{
			return ConfLanguage.Get (110002).desStr;
		}
		public static string building_floor_toString ()
		{
			return ConfLanguage.Get (110003).desStr;
		}
		public static string floorCanNotBuildTip_toString ()
		{
			return ConfLanguage.Get (110004).desStr;
		}
		public static string floorLockTip_toString ()
		{
			return ConfLanguage.Get (110005).desStr;
		}
		public static string waiting_toString ()
		{
			return ConfLanguage.Get (110006).desStr;
		}
		public static string buildingAndWaiting_toString ()
		{
			return ConfLanguage.Get (110007).desStr;
		}
		public static string unlockTitle_toString ()
		{
			return ConfLanguage.Get (110008).desStr;
		}
		public static string unlockText_toString ()
		{
			return ConfLanguage.Get (110009).desStr;
		}
		public static string animal_name_text_toString ()
		{
			return ConfLanguage.Get (110010).desStr;
		}
		public static string animal_job_text_toString ()
		{
			return ConfLanguage.Get (110011).desStr;
		}
		public static string animal_race_text_toString ()
		{
			return ConfLanguage.Get (110012).desStr;
		}
		public static string pin_tu_text_toString ()
		{
			return ConfLanguage.Get (110013).desStr;
		}
		public static string floor_lock_text_toString ()
		{
			return ConfLanguage.Get (110014).desStr;
		}
		public static string rent_time_toString ()
		{
			return ConfLanguage.Get (110015).desStr;
		}
		public static string rent_help_text_toString ()
		{
			return ConfLanguage.Get (110016).desStr;
		}
		public static string rent_geted_text_toString ()
		{
			return ConfLanguage.Get (110017).desStr;
		}
		public static string animal_tip_1_toString ()
		{
			return ConfLanguage.Get (110018).desStr;
		}
		public static string animal_tip_2_toString ()
		{
			return ConfLanguage.Get (110019).desStr;
		}
		/// <summary>
		/// The BuffInfo accessors read 120001 to 120003. Game_LevelGuan_toString then reads 80001.
		/// </summary>
		public static string BuffInfo_Money_toString ()
		{
			return ConfLanguage.Get (120001).desStr;
		}
		public static string BuffInfo_Life_toString ()
		{
			return ConfLanguage.Get (120002).desStr;
		}
		public static string BuffInfo_NoNet_toString ()
		{
			return ConfLanguage.Get (120003).desStr;
		}
		public static string Game_LevelGuan_toString ()
		{
			return ConfLanguage.Get (80001).desStr;
		}
		/// <summary>
		/// item_2_des_toString passes 100005. Each following accessor adds one, so
		/// item_54_des_toString passes 100014.
		/// </summary>
		public static string item_2_des_toString ()
		{
			return ConfLanguage.Get (100005).desStr;
		}
		public static string item_3_des_toString ()
		{
			return ConfLanguage.Get (100006).desStr;
		}
		public static string item_4_des_toString ()
		{
			return ConfLanguage.Get (100007).desStr;
		}
		public static string item_5_des_toString ()
		{
			return ConfLanguage.Get (100008).desStr;
		}
		public static string item_6_des_toString ()
		{
			return ConfLanguage.Get (100009).desStr;
		}
		public static string item_7_des_toString ()
		{
			return ConfLanguage.Get (100010).desStr;
		}
		public static string item_9_des_toString ()
		{
			return ConfLanguage.Get (100011).desStr;
		}
		public static string item_52_des_toString ()
		{
			return ConfLanguage.Get (100012).desStr;
		}
		public static string item_53_des_toString ()
		{
			return ConfLanguage.Get (100013).desStr;
		}
		public static string item_54_des_toString ()
		{
			return ConfLanguage.Get (100014).desStr;
		}
		/// <summary>
		/// These accessors pass 100015 to 100021, ending with StarBoxesCanRewardText_toString.
		/// </summary>
		public static string Buff_Life_Lose_Des_toString ()
		{
			return ConfLanguage.Get (100015).desStr;
		}
		public static string Prop_Life_Lose_Des_toString ()
		{
			return ConfLanguage.Get (100016).desStr;
		}
		public static string StarChallenge_Info_toString ()
		{
			return ConfLanguage.Get (100017).desStr;
		}
		public static string First_Send_InfiniteLife_Des_toString ()
		{
			return ConfLanguage.Get (100018).desStr;
		}
		public static string StarBoxesYellowRewardText_toString ()
		{
			return ConfLanguage.Get (100019).desStr;
		}
		public static string StarBoxesPurpleRewardText_toString ()
		{
			return ConfLanguage.Get (100020).desStr;
		}
		public static string StarBoxesCanRewardText_toString ()
		{
			return ConfLanguage.Get (100021).desStr;
		}
		/// <summary>
		/// These accessors read 130001, 130002 and 140001. The warming spelling must be kept when
		/// calling the second one.
		/// </summary>
		public static string WarningLoseCake_toString ()
		{
			return ConfLanguage.Get (130001).desStr;
		}
		public static string WarmingLoseFruitParty_toString ()
		{
			return ConfLanguage.Get (130002).desStr;
		}
		public static string BAG_VERSION_NOT_MATCH_RELOGIN_toString ()
		{
			return ConfLanguage.Get (140001).desStr;
		}
		/// <summary>
		/// The physical-strength and over-time accessors read 150001 to 150004.
		/// </summary>
		public static string InfinitePhysicalStrength_toString ()
		{
			return ConfLanguage.Get (150001).desStr;
		}
		public static string AdequatePhysicalStrength_toString ()
		{
			return ConfLanguage.Get (150002).desStr;
		}
		public static string LoseFivePhysicalStrength_toString ()
		{
			return ConfLanguage.Get (150003).desStr;
		}
		public static string StarChallenge_OverTime_toString ()
		{
			return ConfLanguage.Get (150004).desStr;
		}
		/// <summary>
		/// The story accessors read 200001 and 200002 for names, then 210001 to 210004 for texts.
		/// </summary>
		public static string StoryName_001_toString ()
		{
			return ConfLanguage.Get (200001).desStr;
		}
		public static string StoryName_002_toString ()
		{
			return ConfLanguage.Get (200002).desStr;
		}
		public static string StoryText_001_toString ()
		{
			return ConfLanguage.Get (210001).desStr;
		}
		public static string StoryText_002_toString ()
		{
			return ConfLanguage.Get (210002).desStr;
		}
		public static string StoryText_003_toString ()
		{
			return ConfLanguage.Get (210003).desStr;
		}
		public static string StoryText_004_toString ()
		{
			return ConfLanguage.Get (210004).desStr;
		}
		/// <summary>
		/// These accessors read 220001 to 220004. LevelPass_n_toString then reads 220004 + n, so
		/// LevelPass_8_toString passes 220012.
		/// </summary>
		public static string Chinese_Valentine_Des_toString ()
		{
			return ConfLanguage.Get (220001).desStr;
		}
		public static string Chinese_Valentine_Need_FinishAll_toString ()
		{
			return ConfLanguage.Get (220002).desStr;
		}
		public static string Chinese_Valentine_BigReward_AlreadyGet_toString ()
		{
			return ConfLanguage.Get (220003).desStr;
		}
		public static string Chinese_Valentine_Is_Pass_toString ()
		{
			return ConfLanguage.Get (220004).desStr;
		}
		public static string Chinese_Valentine_LevelPass_1_toString ()
		{
			return ConfLanguage.Get (220005).desStr;
		}
		public static string Chinese_Valentine_LevelPass_2_toString ()
		{
			return ConfLanguage.Get (220006).desStr;
		}
		public static string Chinese_Valentine_LevelPass_3_toString ()
		{
			return ConfLanguage.Get (220007).desStr;
		}
		public static string Chinese_Valentine_LevelPass_4_toString ()
		{
			return ConfLanguage.Get (220008).desStr;
		}
		public static string Chinese_Valentine_LevelPass_5_toString ()
		{
			return ConfLanguage.Get (220009).desStr;
		}
		public static string Chinese_Valentine_LevelPass_6_toString ()
		{
			return ConfLanguage.Get (220010).desStr;
		}
		public static string Chinese_Valentine_LevelPass_7_toString ()
		{
			return ConfLanguage.Get (220011).desStr;
		}
		public static string Chinese_Valentine_LevelPass_8_toString ()
		{
			return ConfLanguage.Get (220012).desStr;
		}
		/// <summary>
		/// LevelStage and FinishLevel_Fail read 220013 and 220014. The handbook accessors follow
		/// with 230001 and 230002.
		/// </summary>
		public static string Chinese_Valentine_LevelStage_toString ()
		{
			return ConfLanguage.Get (220013).desStr;
		}
		public static string Chinese_Valentine_FinishLevel_Fail_toString ()
		{
			return ConfLanguage.Get (220014).desStr;
		}
		public static string HandBook_Level_UnLock_toString ()
		{
			return ConfLanguage.Get (230001).desStr;
		}
		public static string HandBook_Floor_UnLock_toString ()
		{
			return ConfLanguage.Get (230002).desStr;
		}
		/// <summary>
		/// NET_BAD_PANEL_TIP_toString reads 240001 and GM_FORBID_SYNC_TIP_toString reads 300001,
		/// followed by the guild tips at 240002 onward.
		/// </summary>
		public static string NET_BAD_PANEL_TIP_toString ()
		{
			return ConfLanguage.Get (240001).desStr;
		}
		public static string GM_FORBID_SYNC_TIP_toString ()
		{
			return ConfLanguage.Get (300001).desStr;
		}
		public static string GUILD_BATTLE_TIP_1_toString ()
		{
			return ConfLanguage.Get (240002).desStr;
		}
		public static string GUILD_BATTLE_RULE_TIP_toString ()
		{
			return ConfLanguage.Get (240003).desStr;
		}
		public static string GUILD_GIFTBOX_RULE_TIP_toString ()
		{
			return ConfLanguage.Get (240004).desStr;
		}
		public static string GUILD_GIFTBOX_JOIN_TIP_toString ()
		{
			return ConfLanguage.Get (240005).desStr;
		}
		public static string GUILD_GIFTBOX_COLLECT_TIP_toString ()
		{
			return ConfLanguage.Get (240006).desStr;
		}
		public static string GUILD_GIFTBOX_PASSLEVEL_TIP_toString ()
		{
			return ConfLanguage.Get (240007).desStr;
		}
		/// <summary>
		/// The shop bottle accessors read 250001 to 250005, and pay_fail_toString reads 250006.
		/// </summary>
		public static string shop_bottle_tip_1_toString ()
		{
			return ConfLanguage.Get (250001).desStr;
		}
		public static string shop_bottle_tip_2_toString ()
		{
			return ConfLanguage.Get (250002).desStr;
		}
		public static string shop_bottle_tip_3_toString ()
		{
			return ConfLanguage.Get (250003).desStr;
		}
		public static string shop_bottle_tip_4_toString ()
		{
			return ConfLanguage.Get (250004).desStr;
		}
		public static string shop_bottle_tip_5_toString ()
		{
			return ConfLanguage.Get (250005).desStr;
		}
		public static string pay_fail_toString ()
		{
			return ConfLanguage.Get (250006).desStr;
		}
		/// <summary>
		/// The share accessors read 260001 to 260005 in the order of their constants.
		/// </summary>
		public static string share_save_sucess_toString ()
		{
			return ConfLanguage.Get (260001).desStr;
		}
		public static string share_save_fail_toString ()
		{
			return ConfLanguage.Get (260002).desStr;
		}
		public static string share_sucess_toString ()
		{
			return ConfLanguage.Get (260003).desStr;
		}
		public static string share_fail_toString ()
		{
			return ConfLanguage.Get (260004).desStr;
		}
		public static string share_noInstall_weixin_toString ()
		{
			return ConfLanguage.Get (260005).desStr;
		}
		public static string share_name_prefix_toString ()
		{
			return ConfLanguage.Get (22600005).desStr;
		}
		/// <summary>
		/// The guild-skill accessors pass 270001 to 270021 without gaps. For example,
		/// GuildSkill_Cost_3_toString reads 270010.
		/// </summary>
		public static string BuffInfo_GuildSkill_toString ()
		{
			return ConfLanguage.Get (270001).desStr;
		}
		public static string GuildSkill_Name_toString ()
		{
			return ConfLanguage.Get (270002).desStr;
		}
		public static string GuildSkill_Lv_toString ()
		{
			return ConfLanguage.Get (270003).desStr;
		}
		public static string GuildSkill_Item_1_toString ()
		{
			return ConfLanguage.Get (270004).desStr;
		}
		public static string GuildSkill_Item_2_toString ()
		{
			return ConfLanguage.Get (270005).desStr;
		}
		public static string GuildSkill_Duration_toString ()
		{
			return ConfLanguage.Get (270006).desStr;
		}
		public static string GuildSkill_CD_toString ()
		{
			return ConfLanguage.Get (270007).desStr;
		}
		public static string GuildSkill_Cost_1_toString ()
		{
			return ConfLanguage.Get (270008).desStr;
		}
		public static string GuildSkill_Cost_2_toString ()
		{
			return ConfLanguage.Get (270009).desStr;
		}
		public static string GuildSkill_Cost_3_toString ()
		{
			return ConfLanguage.Get (270010).desStr;
		}
		public static string GuildSkill_Desc_toString ()
		{
			return ConfLanguage.Get (270011).desStr;
		}
		public static string GuildSkill_Get_1_toString ()
		{
			return ConfLanguage.Get (270012).desStr;
		}
		public static string GuildSkill_Get_2_toString ()
		{
			return ConfLanguage.Get (270013).desStr;
		}
		public static string GuildSkill_HaveGuild_1_toString ()
		{
			return ConfLanguage.Get (270014).desStr;
		}
		public static string GuildSkill_HaveGuild_2_toString ()
		{
			return ConfLanguage.Get (270015).desStr;
		}
		public static string GuildSkill_NoGuild_1_toString ()
		{
			return ConfLanguage.Get (270016).desStr;
		}
		public static string GuildSkill_NoGuild_2_toString ()
		{
			return ConfLanguage.Get (270017).desStr;
		}
		public static string GuildSkill_Grade_toString ()
		{
			return ConfLanguage.Get (270018).desStr;
		}
		public static string GuildSkill_Grade_ERR_toString ()
		{
			return ConfLanguage.Get (270019).desStr;
		}
		public static string Guild_NameStr_ERR_toString ()
		{
			return ConfLanguage.Get (270020).desStr;
		}
		public static string GuildSkill_Medal_toString ()
		{
			return ConfLanguage.Get (270021).desStr;
		}
		/// <summary>
		/// These accessors read 280001 and 280002.
		/// </summary>
		public static string XingXingGuan_Str_toString ()
		{
			return ConfLanguage.Get (280001).desStr;
		}
		public static string GetServerDataError_toString ()
		{
			return ConfLanguage.Get (280002).desStr;
		}
		/// <summary>
		/// The PrepareRole and Decorate accessors read 290001 to 290009. PrepareRole_Btn_3_toString
		/// passes 290006.
		/// </summary>
		public static string PrepareRole_Lock_toString ()
		{
			return ConfLanguage.Get (290001).desStr;
		}
		public static string PrepareRole_CurBuild_1_toString ()
		{
			return ConfLanguage.Get (290002).desStr;
		}
		public static string PrepareRole_CurBuild_2_toString ()
		{
			return ConfLanguage.Get (290003).desStr;
		}
		public static string PrepareRole_OverBuild_toString ()
		{
			return ConfLanguage.Get (290004).desStr;
		}
		public static string PrepareRole_Btn_1_toString ()
		{
			return ConfLanguage.Get (290005).desStr;
		}
		public static string PrepareRole_Btn_3_toString ()
		{
			return ConfLanguage.Get (290006).desStr;
		}
		public static string Decorate_NoCoin_1_toString ()
		{
			return ConfLanguage.Get (290007).desStr;
		}
		public static string Decorate_NoDiamond_1_toString ()
		{
			return ConfLanguage.Get (290008).desStr;
		}
		public static string Decorate_NoCoin_2_toString ()
		{
			return ConfLanguage.Get (290009).desStr;
		}
		/// <summary>
		/// The ad accessors read 310001 to 310008. Sure_toString and Cancle_toString pass 310004
		/// and 310005.
		/// </summary>
		public static string AD_Hub_CD_Tip_toString ()
		{
			return ConfLanguage.Get (310001).desStr;
		}
		public static string AD_Hub_Play_Max_toString ()
		{
			return ConfLanguage.Get (310002).desStr;
		}
		public static string AD_Life_Tip_toString ()
		{
			return ConfLanguage.Get (310003).desStr;
		}
		public static string Sure_toString ()
		{
			return ConfLanguage.Get (310004).desStr;
		}
		public static string Cancle_toString ()
		{
			return ConfLanguage.Get (310005).desStr;
		}
		public static string AD_NoCount2AddFiveStep_Tip_toString ()
		{
			return ConfLanguage.Get (310006).desStr;
		}
		public static string AD_err_toString ()
		{
			return ConfLanguage.Get (310007).desStr;
		}
		public static string AD_FreeGet_toString ()
		{
			return ConfLanguage.Get (310008).desStr;
		}
		/// <summary>
		/// These accessors read 320001, then 330001 to 330005 for MonthCardDes_1 to _5.
		/// </summary>
		public static string Notice_StrengthFill_toString ()
		{
			return ConfLanguage.Get (320001).desStr;
		}
		public static string MonthCardDes_1_toString ()
		{
			return ConfLanguage.Get (330001).desStr;
		}
		public static string MonthCardDes_2_toString ()
		{
			return ConfLanguage.Get (330002).desStr;
		}
		public static string MonthCardDes_3_toString ()
		{
			return ConfLanguage.Get (330003).desStr;
		}
		public static string MonthCardDes_4_toString ()
		{
			return ConfLanguage.Get (330004).desStr;
		}
		public static string MonthCardDes_5_toString ()
		{
			return ConfLanguage.Get (330005).desStr;
		}
		/// <summary>
		/// These accessors read 340001, 350002 and 350003.
		/// </summary>
		public static string NO_OPEN_TIP_toString ()
		{
			return ConfLanguage.Get (340001).desStr;
		}
		public static string SettingSpeedTip_toString ()
		{
			return ConfLanguage.Get (350002).desStr;
		}
		public static string SettingNormalSpeedTip_toString ()
		{
			return ConfLanguage.Get (350003).desStr;
		}
		/// <summary>
		/// These accessors read 360001, 370001 and then 400001 to 400003 for the HongBao entries.
		/// </summary>
		public static string ForceUpgradeNoPermission_toString ()
		{
			return ConfLanguage.Get (360001).desStr;
		}
		public static string ti_xian_str_toString ()
		{
			return ConfLanguage.Get (370001).desStr;
		}
		public static string HongBao_1_toString ()
		{
			return ConfLanguage.Get (400001).desStr;
		}
		public static string HongBao_2_toString ()
		{
			return ConfLanguage.Get (400002).desStr;
		}
		public static string HongBao_3_toString ()
		{
			return ConfLanguage.Get (400003).desStr;
		}
		/// <summary>
		/// The cash accessors pass 410001 to 410017 in order. For example, Cash_Info_toString reads
		/// 410009.
		/// </summary>
		public static string Cash_Des1_toString ()
		{
			return ConfLanguage.Get (410001).desStr;
		}
		public static string Cash_Des2_toString ()
		{
			return ConfLanguage.Get (410002).desStr;
		}
		public static string Cash_Help_toString ()
		{
			return ConfLanguage.Get (410003).desStr;
		}
		public static string Cash_NotSelectMoney_toString ()
		{
			return ConfLanguage.Get (410004).desStr;
		}
		public static string Cash_NotHaveEnoughMoney_toString ()
		{
			return ConfLanguage.Get (410005).desStr;
		}
		public static string Cash_CashOutEvent_toString ()
		{
			return ConfLanguage.Get (410006).desStr;
		}
		public static string Cash_CashOutNotLevel_toString ()
		{
			return ConfLanguage.Get (410007).desStr;
		}
		public static string Cash_OverMoney_toString ()
		{
			return ConfLanguage.Get (410008).desStr;
		}
		public static string Cash_Info_toString ()
		{
			return ConfLanguage.Get (410009).desStr;
		}
		public static string Cash_Watch_toString ()
		{
			return ConfLanguage.Get (410010).desStr;
		}
		public static string Cash_Gain_toString ()
		{
			return ConfLanguage.Get (410011).desStr;
		}
		public static string Cash_Remain_Money_toString ()
		{
			return ConfLanguage.Get (410012).desStr;
		}
		public static string Cash_CanGetInfo_toString ()
		{
			return ConfLanguage.Get (410013).desStr;
		}
		public static string Cash_Main_CanGetInfo_toString ()
		{
			return ConfLanguage.Get (410014).desStr;
		}
		public static string Cash_Not_Enough_toString ()
		{
			return ConfLanguage.Get (410015).desStr;
		}
		public static string Cash_SaveMoney_Play_Help_Info_toString ()
		{
			return ConfLanguage.Get (410016).desStr;
		}
		/// <summary>
		/// Cash_Get_Success_toString passes 410017, which matches the last constant declared above.
		/// </summary>
		public static string Cash_Get_Success_toString ()
		{
			return ConfLanguage.Get (410017).desStr;
		}
	}
}
