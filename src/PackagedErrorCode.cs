/*
 * Gives names to numeric result codes and turns each code into display text. Every int constant
 * names one code, and a static method named after that constant with a "_toString" suffix passes
 * the code to ConfErrorCode.Get and returns the clientStr of the record it gets back. The class
 * keeps no state of its own: the text lives wherever ConfErrorCode holds it, the constants only
 * decide which record is read, and the methods only forward that lookup. Callers compare an
 * incoming int against the constants to branch on it, and call the matching method when they need
 * the text for it.
 */
namespace IxroLia
{
    /// <summary>
    /// Every member is const or static, so callers reach all of it through the class name and never
    /// need an instance. The values run 0–13, 100–101, 1001–1243, 1300–1303 and 1400–1404, rising
    /// by exactly one inside each block, so no two constants share a value. Keep it that way when
    /// adding one: a duplicate value still compiles, but two names would then read the same record.
    /// </summary>
    public class PackagedErrorCode
    {
        /// <summary>
        /// These are C# const fields, so the compiler copies each value into every caller at build
        /// time. Changing a number here without rebuilding the code that uses it leaves that code
        /// on the old number. Being compile-time constants, they can also serve directly as case
        /// labels in a switch over a received code. SUCCESS is the only code with value 0.
        /// </summary>
        public const int SUCCESS = 0;
        public const int UNDER_MAINTENANCE = 1;
        public const int NO_SUCH_USER = 2;
        /// <summary>
        /// Tokens, sync and parsing share the 0–13 block with the other low codes. Every value in
        /// that block is one more than the one above it, so the name on a line fixes its value:
        /// INVALID_TOKEN is 3 because it is the fourth entry counted from 0.
        /// </summary>
        public const int INVALID_TOKEN = 3;
        public const int OUT_OF_SYNC = 4;
        public const int PARSER_ERROR = 5;
        public const int NET_NOT_CONNECTED = 6;
        public const int LOCK_NOT_GET = 7;
        public const int DISPATCH_ERROR = 8;
        public const int MSG_SEQ_ERROR = 9;
        /// <summary>
        /// OLD_VERSION is 10 and is a different code from RES_VERSION_LOW (1100) and
        /// SHOP_VERSION_ERROR (1242). Each of the three reads its own record, so changing the text
        /// for one leaves the other two untouched.
        /// </summary>
        public const int OLD_VERSION = 10;
        public const int CONF_ERROR = 11;
        public const int LEVEL_NOT_FIT = 12;
        /// <summary>
        /// SLOGIN_ERROR at 13 closes the first block, and the next value in the class is 100. No
        /// constant here has a value from 14 to 99, so a code in that span has no name or _toString
        /// method in this class. Such a code can only be resolved by calling ConfErrorCode.Get
        /// directly.
        /// </summary>
        public const int SLOGIN_ERROR = 13;
        /// <summary>
        /// ILLEGAL_CHARACTER (100) and SYNC_TOO_MANY (101) form a block of two. Nothing is declared
        /// from 102 to 1000, so the next constant after these jumps straight to 1001.
        /// </summary>
        public const int ILLEGAL_CHARACTER = 100;
        public const int SYNC_TOO_MANY = 101;
        /// <summary>
        /// CURRENCY_NOT_ENGOUGH opens the longest block, which runs without a gap from 1001 to 1243
        /// (SHOP_PLATFORM_ERROR). Each line in this block is one more than the line above. To add a
        /// code, give it an unused number rather than renumbering existing ones, because
        /// renumbering changes which record every later _toString method reads.
        /// </summary>
        public const int CURRENCY_NOT_ENGOUGH = 1001;
        public const int ACCOUNT_PWD_NOT_MATCH = 1002;
        /// <summary>
        /// LOGIN_ERROR_1 to LOGIN_ERROR_5 are 1003 to 1007, but LOGIN_ERROR_6 is 1203 and not 1008,
        /// which belongs to BIND_ERROR_1. The numeric suffix in a name does not predict the value,
        /// so always use the constant rather than computing a code from a suffix.
        /// </summary>
        public const int LOGIN_ERROR_1 = 1003;
        public const int LOGIN_ERROR_2 = 1004;
        public const int LOGIN_ERROR_3 = 1005;
        public const int LOGIN_ERROR_4 = 1006;
        public const int LOGIN_ERROR_5 = 1007;
        /// <summary>
        /// BIND_ERROR_1 to BIND_ERROR_3 take 1008–1010. Each is a separate lookup key with no
        /// shared handling in this class, so each needs its own record for its text.
        /// </summary>
        public const int BIND_ERROR_1 = 1008;
        public const int BIND_ERROR_2 = 1009;
        public const int BIND_ERROR_3 = 1010;
        /// <summary>
        /// BAG_ITEM_CHANGE_1 and BAG_ITEM_CHANGE_2 (1011, 1012) are separate keys. OLD_BAG_VERSION
        /// (1054), UNCOMPLETE_BAG_VERSION (1055) and LAST_SYNC_BAG_FINISHED (1187) also carry BAG
        /// in their names but sit elsewhere in the numbering.
        /// </summary>
        public const int BAG_ITEM_CHANGE_1 = 1011;
        public const int BAG_ITEM_CHANGE_2 = 1012;
        /// <summary>
        /// The UNION_ codes from here to 1033 are not the only ones. More appear at 1045–1047,
        /// 1060, 1111, 1127, 1183–1184, 1206, 1209, 1211–1212, 1214, 1219, 1225–1229 and 1241. A
        /// range test such as code between 1013 and 1033 therefore misses most of the codes with
        /// that prefix.
        /// </summary>
        public const int UNION_JOIN_FAIL_DISBAND = 1013;
        public const int UNION_NOT_EXISTS = 1014;
        public const int UNION_KICK_ERROR2 = 1015;
        public const int UNION_NAME_ILLAGL = 1016;
        public const int UNION_USER_HAS = 1017;
        public const int UNION_NOT_LEADER = 1018;
        public const int UNION_HELP_MAX = 1019;
        public const int UNION_LOOP_UP_STOP = 1020;
        public const int UNION_NOT_OPEN = 1021;
        public const int UNION_LEVEL_LIMIT = 1022;
        /// <summary>
        /// UNION_CREATED_FAIL_ covers 1023–1027 here. Two more codes with the same prefix,
        /// _NAME_NUMBER (1209) and _NAME_SPACE (1219), were placed near the end of the block. A
        /// check that wants every one of them has to list all seven values.
        /// </summary>
        public const int UNION_CREATED_FAIL_NOT_ENGOUGH_COINS = 1023;
        public const int UNION_CREATED_FAIL_NAME_NULL = 1024;
        public const int UNION_CREATED_FAIL_NAME_ILLEGAL = 1025;
        public const int UNION_CREATED_FAIL_DESC_NULL = 1026;
        public const int UNION_CREATED_FAIL_DESC_ILLEGAL = 1027;
        /// <summary>
        /// FAIL_NAME_LEN_ILLEGAL (1028) sits between UNION_ codes but carries no prefix. Where a
        /// constant sits in this list is not a grouping the code enforces; only its value matters
        /// to the lookup.
        /// </summary>
        public const int FAIL_NAME_LEN_ILLEGAL = 1028;
        public const int UNION_QUERY_EMPTY = 1029;
        public const int UNION_ALREDAY_DELETE = 1030;
        public const int UNION_MEMBER_FULL = 1031;
        public const int UNION_ALREADY_IN = 1032;
        public const int UNION_ALREDAY_HAS = 1033;
        /// <summary>
        /// ACTIVITY_NOT_OPEN, ACTIVITY_LIMIT_LEVEL and ACTIVITY_GATE_OVER are 1034–1036.
        /// LIMITED_ACTIVITY_NOT_OPEN (1048) and LIMITED_ACTIVITY_LIMIT_LEVEL (1049) are separate
        /// values, so the similar names still point to separate records.
        /// </summary>
        public const int ACTIVITY_NOT_OPEN = 1034;
        public const int ACTIVITY_LIMIT_LEVEL = 1035;
        public const int ACTIVITY_GATE_OVER = 1036;
        /// <summary>
        /// The sign codes are SIGN_NOTOPEN 1037, SIGN_FAIL 1038, AREADE_SIGN 1039 and
        /// SIGN_UNLOCKLEVEL 1041, with ACTIVITY_FAIL_NOT_CONN (1040) between them. SIGN_BAD_SERVER
        /// is 1071, and the NOVICESIGN_ codes are 1131, 1132 and 1140.
        /// </summary>
        public const int SIGN_NOTOPEN = 1037;
        public const int SIGN_FAIL = 1038;
        public const int AREADE_SIGN = 1039;
        public const int ACTIVITY_FAIL_NOT_CONN = 1040;
        public const int SIGN_UNLOCKLEVEL = 1041;
        public const int ACTIVITY_REWARD_TIME_OVER = 1042;
        public const int ACTIVITY_REWARD_ALREADY_GET = 1043;
        /// <summary>
        /// NAME_ILLEGAL (1044), UNION_NAME_ILLAGL (1016), UNION_CREATED_FAIL_NAME_ILLEGAL (1025)
        /// and CREATE_NAME_ILLEGAL (1188) are four distinct values. Each reads its own record, so
        /// the same kind of check can show four different texts depending on which constant the
        /// caller passes.
        /// </summary>
        public const int NAME_ILLEGAL = 1044;
        public const int UNION_HELP_ERROR = 1045;
        public const int UNION_HELP_ALREADY = 1046;
        public const int UNION_ASKLIVE_ALREADY = 1047;
        /// <summary>
        /// LIMITED_ACTIVITY_ takes four consecutive values, 1048–1051. The fourth,
        /// LIMITED_ACTIVITY_QUEST_CONFIG_ERROR, is unrelated by value to QUEST_CONFIG_ERROR (1303).
        /// </summary>
        public const int LIMITED_ACTIVITY_NOT_OPEN = 1048;
        public const int LIMITED_ACTIVITY_LIMIT_LEVEL = 1049;
        public const int LIMITED_ACTIVITY_REPEAT_GET = 1050;
        public const int LIMITED_ACTIVITY_QUEST_CONFIG_ERROR = 1051;
        public const int VISITOR_SWITCH_NEW = 1052;
        public const int USER_SWITCH_NEW = 1053;
        public const int OLD_BAG_VERSION = 1054;
        public const int UNCOMPLETE_BAG_VERSION = 1055;
        /// <summary>
        /// MAIL_ codes are 1056–1059. The EMAIL_ names use different values: OPEN_EMAIL_BAD_SERVER
        /// through EMAIL_NO_REWARD are 1093–1097, and EMAIL_TIME_OVER is 1107. Nothing here links
        /// the two sets.
        /// </summary>
        public const int MAIL_EXIST_ERROR = 1056;
        public const int MAIL_REMOVE_UNREAD_ERROR = 1057;
        public const int MAIL_REMOVE_UNPICK_ERROR = 1058;
        public const int MAIL_PICK_ATTA_ERROR = 1059;
        public const int UNION_HELP_ERROR_MYSELF = 1060;
        /// <summary>
        /// HAMMER_DES, ANVIL_DES, SHOES_DES and DICE_DES are 1061–1064. Their _2 counterparts are
        /// 1118–1121, exactly 57 higher each; for example, DICE_DES 1064 + 57 = 1121 = DICE_DES_2.
        /// That offset is just where they fall in the sequence; the class never computes one value
        /// from the other.
        /// </summary>
        public const int HAMMER_DES = 1061;
        public const int ANVIL_DES = 1062;
        public const int SHOES_DES = 1063;
        public const int DICE_DES = 1064;
        /// <summary>
        /// GETSIGN_NO_NET (1065), CHANGENAME_NO_NET (1068), SWITCH_ACC_NO_NET (1070) and
        /// LOGIN_NO_NET (1088) are four separate codes. Each has its own _toString method, so a
        /// caller must pick the one matching its situation.
        /// </summary>
        public const int GETSIGN_NO_NET = 1065;
        public const int GUILD_DES_NULL = 1066;
        public const int GUILD_NAME_NULL = 1067;
        public const int CHANGENAME_NO_NET = 1068;
        public const int LIVE_NO_ENOUGH = 1069;
        public const int SWITCH_ACC_NO_NET = 1070;
        public const int SIGN_BAD_SERVER = 1071;
        public const int CHANGE_NAME_REPEAT = 1072;
        public const int HAD_INFINITE_LIVE = 1073;
        public const int LIVE_FULL = 1074;
        /// <summary>
        /// CHANGE_NAME_SUCC (1075), GUILD_EDIT_SUCC (1081) and KICK_SUCC (1109) are looked up
        /// exactly like every other code. Only SUCCESS has value 0, and nothing in this class marks
        /// any other code as success or failure, so a caller cannot tell one from the other by a
        /// test like code != SUCCESS.
        /// </summary>
        public const int CHANGE_NAME_SUCC = 1075;
        public const int COIN_NO_ENOUGH = 1076;
        public const int CHANGE_NAME_BAD_SERVER = 1077;
        public const int OPEN_STAR_BAD_SERVER = 1078;
        public const int SWITCH_ACC_FAIL = 1079;
        public const int SWITCH_ACC_IS_CUR = 1080;
        public const int GUILD_EDIT_SUCC = 1081;
        public const int INFINITE_LIVE_FULL = 1082;
        public const int JOINED_GUILD = 1083;
        public const int LIVE_FULL_GET = 1084;
        public const int LIMIT_TASK_GETED = 1085;
        public const int LIMIT_TASK_CANTGET = 1086;
        /// <summary>
        /// ACC_BE_LOGIN (1087), LOGIN_NO_NET (1088) and LOGIN_BAD_SERVER (1089) are consecutive.
        /// SDK_LOGIN_FAIL is 1122 and SLOGIN_ERROR is 13, so these login-named codes span three
        /// blocks.
        /// </summary>
        public const int ACC_BE_LOGIN = 1087;
        public const int LOGIN_NO_NET = 1088;
        public const int LOGIN_BAD_SERVER = 1089;
        public const int CHANGE_ERR_TIME = 1090;
        /// <summary>
        /// WAITING_TEXT is 1091 and takes its text from the same lookup as the error names. Its
        /// name carries no special meaning in this class; the record it reads is chosen only by the
        /// number.
        /// </summary>
        public const int WAITING_TEXT = 1091;
        public const int NO_CHARGE_WAY = 1092;
        public const int OPEN_EMAIL_BAD_SERVER = 1093;
        public const int GET_EMAIL_REWARD_BAD_SERVER = 1094;
        public const int READ_EAMIL_BAD_SERVER = 1095;
        public const int DEL_EMAIL_BAD_SERVER = 1096;
        public const int EMAIL_NO_REWARD = 1097;
        public const int SELF_INFO_VERSION = 1098;
        public const int SELF_INFO_ACCID = 1099;
        /// <summary>
        /// RES_VERSION_LOW (1100) falls in the 1001–1243 block, while OLD_VERSION is 10 in the
        /// first block. A caller testing only one of them does not react to the other.
        /// </summary>
        public const int RES_VERSION_LOW = 1100;
        public const int CHANGE_NAME_NULL = 1101;
        public const int CHANGE_NAME_LIMIT = 1102;
        public const int GUILD_NAME_LIMIT = 1103;
        public const int TOON_CHEST_TIP = 1104;
        public const int GUILD_EDIT_LEVEL = 1105;
        public const int CHAT_TEXT_LIMIT = 1106;
        public const int EMAIL_TIME_OVER = 1107;
        public const int STAR_CHEST_TIP = 1108;
        public const int KICK_SUCC = 1109;
        public const int GUILD_CONN_BAD_SERVER = 1110;
        public const int UNION_BE_KICKED = 1111;
        /// <summary>
        /// COIN_DES through DISCOBALL_DES take 1112–1117. Their neighbours HAMMER_DES_2 to
        /// DICE_DES_2 continue at 1118–1121, so the _DES names span two runs: 1061–1064 and
        /// 1112–1121.
        /// </summary>
        public const int COIN_DES = 1112;
        public const int ROCKET_DES = 1113;
        public const int BOMB_DES = 1114;
        public const int LIFE_DES = 1115;
        public const int INFINITE_LIFE_DES = 1116;
        public const int DISCOBALL_DES = 1117;
        public const int HAMMER_DES_2 = 1118;
        public const int ANVIL_DES_2 = 1119;
        public const int SHOES_DES_2 = 1120;
        public const int DICE_DES_2 = 1121;
        public const int SDK_LOGIN_FAIL = 1122;
        public const int NOTICE_UNLOCKLEVEL = 1123;
        public const int NO_HAVE_LEVEL = 1124;
        public const int OPEN_REWARD_NOLEVEL = 1125;
        public const int TOON_CHEST_INGAME_TIP = 1126;
        /// <summary>
        /// UNION_CHAT_OFTEN_ERROR is 1127. The other chat-named union codes,
        /// UNION_CHAT_FORBID_FOREVER and UNION_CHAT_FORBID_TIME, are 1183 and 1184, and
        /// CHAT_TEXT_LIMIT is 1106.
        /// </summary>
        public const int UNION_CHAT_OFTEN_ERROR = 1127;
        /// <summary>
        /// TURNTABLE_SHORTAGE, TURNTABLE_LOWLEVEL and TURNTABLE_COOLING are 1128–1130.
        /// TURNTABLE_LEVEL_ERROR is a separate code at 1173.
        /// </summary>
        public const int TURNTABLE_SHORTAGE = 1128;
        public const int TURNTABLE_LOWLEVEL = 1129;
        public const int TURNTABLE_COOLING = 1130;
        public const int NOVICESIGN_LEVEL = 1131;
        public const int NOVICESIGN_END = 1132;
        /// <summary>
        /// RESUPGRADE_CODE_n equals 1133 + n for n from 0 to 6. For example, RESUPGRADE_CODE_4 is
        /// 1133 + 4 = 1137. This is the one run where the suffix does predict the value, and it
        /// ends at 1139 because NOVICESIGN_SIGNFAIL takes 1140.
        /// </summary>
        public const int RESUPGRADE_CODE_0 = 1133;
        public const int RESUPGRADE_CODE_1 = 1134;
        public const int RESUPGRADE_CODE_2 = 1135;
        public const int RESUPGRADE_CODE_3 = 1136;
        public const int RESUPGRADE_CODE_4 = 1137;
        public const int RESUPGRADE_CODE_5 = 1138;
        public const int RESUPGRADE_CODE_6 = 1139;
        public const int NOVICESIGN_SIGNFAIL = 1140;
        /// <summary>
        /// MARQUEE_ codes are 1141–1143 and BUFF_ACTIVITY_ codes follow at 1144–1146. The two
        /// groups are adjacent only by value.
        /// </summary>
        public const int MARQUEE_CONTENT_EMPTY_ERROR = 1141;
        public const int MARQUEE_CONTENT_LENGTH_ERROR = 1142;
        public const int MARQUEE_LOOPTIMES_ERROR = 1143;
        public const int BUFF_ACTIVITY_EMPTY_ERROR = 1144;
        public const int BUFF_ACTIVITY_ALL_EXPIRED_ERROR = 1145;
        public const int BUFF_ACTIVITY_BUFFID_NOTEXIST_ERROR = 1146;
        /// <summary>
        /// REFRESH_SUMMER_ takes fifteen consecutive values, 1147 through 1161. Its last entry is
        /// REFRESH_SUMMER_ENTER_LEVEL_TIME_PASSED_ERROR (1161), and ANTI_CHEATING_WARN continues
        /// the sequence at 1162.
        /// </summary>
        public const int REFRESH_SUMMER_NO_ACT_ERROR = 1147;
        public const int REFRESH_SUMMER_LEVEL_LIMITED_ERROR = 1148;
        public const int REFRESH_SUMMER_LEVELID_NOT_EXIST_ERROR = 1149;
        public const int REFRESH_SUMMER_LEVEL_DAY_LIMITED_ERROR = 1150;
        public const int REFRESH_SUMMER_LEVEL_PASSED_ERROR = 1151;
        public const int REFRESH_SUMMER_NORMAL_REWARD_CONF_ERROR = 1152;
        public const int REFRESH_SUMMER_SERIOUS_ERROR = 1153;
        public const int REFRESH_SUMMER_HONGBAO_REWARD_CONF_ERROR = 1154;
        public const int REFRESH_SUMMER_PARAM_HONG_BAO_ERROR = 1155;
        public const int REFRESH_SUMMER_PARAM_AMOUNT_ERROR = 1156;
        public const int REFRESH_SUMMER_PARAM_MOD_ERROR = 1157;
        public const int REFRESH_SUMMER_NOT_IN_REWARD_TIME_ERROR = 1158;
        public const int REFRESH_SUMMER_HONG_BAO_NOT_ENOUTH_ERROR = 1159;
        public const int REFRESH_SUMMER_HONG_BAO_NOT_PASS_ALL_ERROR = 1160;
        public const int REFRESH_SUMMER_ENTER_LEVEL_TIME_PASSED_ERROR = 1161;
        public const int ANTI_CHEATING_WARN = 1162;
        public const int STAGE_AWARD_MAX = 1163;
        /// <summary>
        /// Building-named codes are split across 1164–1166, 1168, 1175–1177, 1189 and 1230–1231.
        /// DIMOND_NOT_ENOUCH (1167) sits among them by value.
        /// </summary>
        public const int BUILDING_STAR_NOT_ENOUGH = 1164;
        public const int BUILDING_HUANG_NOT_LIAN_XU = 1165;
        public const int BUILDING_FLOOR_NOT_OPEN = 1166;
        public const int DIMOND_NOT_ENOUCH = 1167;
        public const int BUILDING_ZI_ALREADY_OPEN = 1168;
        /// <summary>
        /// CROWN_NO_ACT_ERROR is 1169 and CROWNV2_NO_ACT_ERROR is 1205. They are separate keys,
        /// each with its own _toString method.
        /// </summary>
        public const int CROWN_NO_ACT_ERROR = 1169;
        public const int STAGE_PHASE_AWARD_ERROR = 1170;
        public const int STAGE_PHASE_AWARD_ALREADY_GOT_ERROR = 1171;
        public const int ACTIVITY_STAR_NUM_ERROR = 1172;
        public const int TURNTABLE_LEVEL_ERROR = 1173;
        public const int STAGE_AWARD_NOT_ENOUGH = 1174;
        public const int BUILDING_PIN_TU_AWARD_NOT_COLLECT_ALL = 1175;
        public const int BUILDING_PIN_TU_AWARD_ALREADY_GOT = 1176;
        public const int BUILDING_PET_SAME_FLOOR = 1177;
        public const int SWITCH_ACCOUNT = 1178;
        /// <summary>
        /// GM_ codes are scattered: 1179–1182, 1185, 1190–1192 and 1204. GM_ERROR4 is therefore
        /// 1204 and not 1193, because 1193 is VALENTINES_DAY_NO_ACT_ERROR. Use the constant and
        /// never its suffix.
        /// </summary>
        public const int GM_USER_ERROR = 1179;
        public const int GM_PARAM_ERROR = 1180;
        public const int GM_SCRIPT_FAILURE = 1181;
        public const int GM_FORBID_SYNC = 1182;
        public const int UNION_CHAT_FORBID_FOREVER = 1183;
        public const int UNION_CHAT_FORBID_TIME = 1184;
        public const int GM_TIMEOUT = 1185;
        public const int PLUSE_FREQUENTLY = 1186;
        public const int LAST_SYNC_BAG_FINISHED = 1187;
        public const int CREATE_NAME_ILLEGAL = 1188;
        public const int BUILDING_RENT_GET_FAIL = 1189;
        public const int GM_ERROR1 = 1190;
        public const int GM_ERROR2 = 1191;
        public const int GM_ERROR3 = 1192;
        /// <summary>
        /// VALENTINES_DAY_ takes ten consecutive values, 1193–1202. LOGIN_ERROR_6 picks up the
        /// sequence at 1203.
        /// </summary>
        public const int VALENTINES_DAY_NO_ACT_ERROR = 1193;
        public const int VALENTINES_DAY_LEVEL_REWARD_CONF_ERROR = 1194;
        public const int VALENTINES_DAY_BIG_REWARD_CONF_ERROR = 1195;
        public const int VALENTINES_DAY_LEVEL_LIMITED_ERROR = 1196;
        public const int VALENTINES_DAY_LEVELID_NOT_EXIST_ERROR = 1197;
        public const int VALENTINES_DAY_ENTER_LEVEL_TIME_PASSED_ERROR = 1198;
        public const int VALENTINES_DAY_LEVEL_DAY_LIMITED_ERROR = 1199;
        public const int VALENTINES_DAY_LEVEL_PASSED_ERROR = 1200;
        public const int VALENTINES_DAY_NOT_IN_REWARD_TIME_ERROR = 1201;
        public const int VALENTINES_DAY_NOT_PASS_ALL_ERROR = 1202;
        public const int LOGIN_ERROR_6 = 1203;
        public const int GM_ERROR4 = 1204;
        public const int CROWNV2_NO_ACT_ERROR = 1205;
        public const int UNION_LOAD_SERVERID_ERROR = 1206;
        public const int ACTION_ERROR = 1207;
        public const int NAME_CHANGE_TIMES_ERROR = 1208;
        public const int UNION_CREATED_FAIL_NAME_NUMBER = 1209;
        public const int USER_LIFE_NOT_EXISTS = 1210;
        public const int UNION_BATTLE_ERROR_1 = 1211;
        public const int UNION_BATTLE_ERROR_2 = 1212;
        public const int QUEST_NOT_FINISH = 1213;
        public const int UNION_BOX_NOT_START = 1214;
        /// <summary>
        /// WEEK_LEI_JI_SIGN_ codes are 1215–1217. SHARED_FIRST_HAVE_REWARD_OFDAY at 1218 follows
        /// them only by position.
        /// </summary>
        public const int WEEK_LEI_JI_SIGN_NOVICE_SIGN_NOT_FINISH = 1215;
        public const int WEEK_LEI_JI_SIGN_NEED_REFRESH = 1216;
        public const int WEEK_LEI_JI_SIGN_AWARD_ALREADY_GOT = 1217;
        public const int SHARED_FIRST_HAVE_REWARD_OFDAY = 1218;
        public const int UNION_CREATED_FAIL_NAME_SPACE = 1219;
        /// <summary>
        /// SHOP_ codes are 1220–1224, then SHOP_VERSION_ERROR at 1242 and SHOP_PLATFORM_ERROR at
        /// 1243. The last two close the 1001–1243 block.
        /// </summary>
        public const int SHOP_CONF_ERROR = 1220;
        public const int SHOP_NOT_ON_SELL_ERROR = 1221;
        public const int SHOP_NOT_ON_SELL_TIME_ERROR = 1222;
        public const int SHOP_LIMIT_TIMES_ERROR = 1223;
        public const int SHOP_LIMIT_TIMES_NOT_FINISH_ERROR = 1224;
        public const int UNION_SKILL_UP_RIGHT_ERROR = 1225;
        public const int UNION_SKILL_UP_MAX_ERROR = 1226;
        public const int UNION_SKILL_UP_CURRENCY_ERROR = 1227;
        public const int UNION_SKILL_CONFIG_ERROR = 1228;
        public const int UNION_SKILL_CD_ERROR = 1229;
        public const int BUILDINIG_RENT_LEVEL_ERROR = 1230;
        public const int BUILDINIG_RENT_TIME_ERROR = 1231;
        /// <summary>
        /// COMEBACK_ codes take 1232–1237. YUEKA_END and YUEKA_ALREADY_GOT follow at 1238 and 1239.
        /// </summary>
        public const int COMEBACK_REWARD_TIME_ERROR = 1232;
        public const int COMEBACK_REWARD_REGET_ERROR = 1233;
        public const int COMEBACK_QUEST_EXITEX_ERROR = 1234;
        public const int COMEBACK_REWARD_EXIXT_ERROR = 1235;
        public const int COMEBACK_ACTIVITY_ERROR = 1236;
        public const int COMEBACK_ACTIVITY_ERROR1 = 1237;
        public const int YUEKA_END = 1238;
        public const int YUEKA_ALREADY_GOT = 1239;
        public const int AD_LEVEL_LIMIT = 1240;
        public const int UNION_EXIXT_ERROR = 1241;
        public const int SHOP_VERSION_ERROR = 1242;
        public const int SHOP_PLATFORM_ERROR = 1243;
        /// <summary>
        /// ITEM_OVERTIME_ERROR jumps to 1300. No constant here has a value from 1244 to 1299, so a
        /// code in that range has no name or method in this class.
        /// </summary>
        public const int ITEM_OVERTIME_ERROR = 1300;
        public const int QUEST_ACCEPT_ERORR = 1301;
        public const int QUEST_COMPLETE_ERORR = 1302;
        public const int QUEST_CONFIG_ERROR = 1303;
        /// <summary>
        /// FIVE_OVER_WATCH_AD_ERROR opens the last block at 1400. The block ends at
        /// AD_ITEM_NUM_ERROR (1404), the highest value declared here. Any code above 1404, or in
        /// 1304–1399, has no constant in this class.
        /// </summary>
        public const int FIVE_OVER_WATCH_AD_ERROR = 1400;
        public const int AD_DIAMOND_NUM_ERROR = 1401;
        public const int AD_DIAMOND_LEVEL_ERROR = 1402;
        public const int AD_TILI_NUM_ERROR = 1403;
        public const int AD_ITEM_NUM_ERROR = 1404;

        /// <summary>
        /// The method lines below follow the constants in the same order, one per constant. Each
        /// body is a single expression: look up the code with ConfErrorCode.Get, then read
        /// clientStr from the result. Even SUCCESS goes through the lookup rather than returning a
        /// fixed string, so its text comes from the same source as every other code.
        /// </summary>
        public static string SUCCESS_toString() { return ConfErrorCode.Get(SUCCESS).clientStr; }
        /// <summary>
        /// Each method refers to its constant by name rather than repeating the number.
        /// UNDER_MAINTENANCE_toString passes 1 today and would pass whatever value
        /// UNDER_MAINTENANCE is given, so a renumbering is picked up here automatically.
        /// </summary>
        public static string UNDER_MAINTENANCE_toString() { return ConfErrorCode.Get(UNDER_MAINTENANCE).clientStr; }
        /// <summary>
        /// These are static methods with a different name and casing from object.ToString, so they
        /// override nothing. Calling ToString() on an instance of this class gives the default
        /// type-name text, not any of these strings.
        /// </summary>
        public static string NO_SUCH_USER_toString() { return ConfErrorCode.Get(NO_SUCH_USER).clientStr; }
        /// <summary>
        /// Nothing in this class stores the string it returns. Every call goes through
        /// ConfErrorCode.Get again, so the result is whatever that lookup yields at the moment of
        /// the call.
        /// </summary>
        public static string INVALID_TOKEN_toString() { return ConfErrorCode.Get(INVALID_TOKEN).clientStr; }
        public static string OUT_OF_SYNC_toString() { return ConfErrorCode.Get(OUT_OF_SYNC).clientStr; }
        public static string PARSER_ERROR_toString() { return ConfErrorCode.Get(PARSER_ERROR).clientStr; }
        public static string NET_NOT_CONNECTED_toString() { return ConfErrorCode.Get(NET_NOT_CONNECTED).clientStr; }
        public static string LOCK_NOT_GET_toString() { return ConfErrorCode.Get(LOCK_NOT_GET).clientStr; }
        /// <summary>
        /// If ConfErrorCode.Get returns null for a code, reading clientStr throws
        /// NullReferenceException inside the method. No method here catches it or substitutes a
        /// default, so the failure reaches the caller.
        /// </summary>
        public static string DISPATCH_ERROR_toString() { return ConfErrorCode.Get(DISPATCH_ERROR).clientStr; }
        public static string MSG_SEQ_ERROR_toString() { return ConfErrorCode.Get(MSG_SEQ_ERROR).clientStr; }
        public static string OLD_VERSION_toString() { return ConfErrorCode.Get(OLD_VERSION).clientStr; }
        public static string CONF_ERROR_toString() { return ConfErrorCode.Get(CONF_ERROR).clientStr; }
        public static string LEVEL_NOT_FIT_toString() { return ConfErrorCode.Get(LEVEL_NOT_FIT).clientStr; }
        public static string SLOGIN_ERROR_toString() { return ConfErrorCode.Get(SLOGIN_ERROR).clientStr; }
        public static string ILLEGAL_CHARACTER_toString() { return ConfErrorCode.Get(ILLEGAL_CHARACTER).clientStr; }
        public static string SYNC_TOO_MANY_toString() { return ConfErrorCode.Get(SYNC_TOO_MANY).clientStr; }
        /// <summary>
        /// CURRENCY_NOT_ENGOUGH_toString is the first method for the 1001 block. It calls
        /// ConfErrorCode.Get(1001) and returns that record's clientStr.
        /// </summary>
        public static string CURRENCY_NOT_ENGOUGH_toString() { return ConfErrorCode.Get(CURRENCY_NOT_ENGOUGH).clientStr; }
        public static string ACCOUNT_PWD_NOT_MATCH_toString() { return ConfErrorCode.Get(ACCOUNT_PWD_NOT_MATCH).clientStr; }
        /// <summary>
        /// Worked example: LOGIN_ERROR_1_toString passes 1003. LOGIN_ERROR_6_toString, further
        /// down, passes 1203, not 1008.
        /// </summary>
        public static string LOGIN_ERROR_1_toString() { return ConfErrorCode.Get(LOGIN_ERROR_1).clientStr; }
        public static string LOGIN_ERROR_2_toString() { return ConfErrorCode.Get(LOGIN_ERROR_2).clientStr; }
        public static string LOGIN_ERROR_3_toString() { return ConfErrorCode.Get(LOGIN_ERROR_3).clientStr; }
        public static string LOGIN_ERROR_4_toString() { return ConfErrorCode.Get(LOGIN_ERROR_4).clientStr; }
        public static string LOGIN_ERROR_5_toString() { return ConfErrorCode.Get(LOGIN_ERROR_5).clientStr; }
        public static string BIND_ERROR_1_toString() { return ConfErrorCode.Get(BIND_ERROR_1).clientStr; }
        public static string BIND_ERROR_2_toString() { return ConfErrorCode.Get(BIND_ERROR_2).clientStr; }
        public static string BIND_ERROR_3_toString() { return ConfErrorCode.Get(BIND_ERROR_3).clientStr; }
        public static string BAG_ITEM_CHANGE_1_toString() { return ConfErrorCode.Get(BAG_ITEM_CHANGE_1).clientStr; }
        public static string BAG_ITEM_CHANGE_2_toString() { return ConfErrorCode.Get(BAG_ITEM_CHANGE_2).clientStr; }
        /// <summary>
        /// UNION_JOIN_FAIL_DISBAND_toString passes 1013, the first UNION_ value. Union-named
        /// methods continue well past the 1033 of UNION_ALREDAY_HAS_toString.
        /// </summary>
        public static string UNION_JOIN_FAIL_DISBAND_toString() { return ConfErrorCode.Get(UNION_JOIN_FAIL_DISBAND).clientStr; }
        public static string UNION_NOT_EXISTS_toString() { return ConfErrorCode.Get(UNION_NOT_EXISTS).clientStr; }
        public static string UNION_KICK_ERROR2_toString() { return ConfErrorCode.Get(UNION_KICK_ERROR2).clientStr; }
        public static string UNION_NAME_ILLAGL_toString() { return ConfErrorCode.Get(UNION_NAME_ILLAGL).clientStr; }
        public static string UNION_USER_HAS_toString() { return ConfErrorCode.Get(UNION_USER_HAS).clientStr; }
        public static string UNION_NOT_LEADER_toString() { return ConfErrorCode.Get(UNION_NOT_LEADER).clientStr; }
        public static string UNION_HELP_MAX_toString() { return ConfErrorCode.Get(UNION_HELP_MAX).clientStr; }
        public static string UNION_LOOP_UP_STOP_toString() { return ConfErrorCode.Get(UNION_LOOP_UP_STOP).clientStr; }
        public static string UNION_NOT_OPEN_toString() { return ConfErrorCode.Get(UNION_NOT_OPEN).clientStr; }
        public static string UNION_LEVEL_LIMIT_toString() { return ConfErrorCode.Get(UNION_LEVEL_LIMIT).clientStr; }
        public static string UNION_CREATED_FAIL_NOT_ENGOUGH_COINS_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_NOT_ENGOUGH_COINS).clientStr; }
        public static string UNION_CREATED_FAIL_NAME_NULL_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_NAME_NULL).clientStr; }
        public static string UNION_CREATED_FAIL_NAME_ILLEGAL_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_NAME_ILLEGAL).clientStr; }
        public static string UNION_CREATED_FAIL_DESC_NULL_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_DESC_NULL).clientStr; }
        public static string UNION_CREATED_FAIL_DESC_ILLEGAL_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_DESC_ILLEGAL).clientStr; }
        public static string FAIL_NAME_LEN_ILLEGAL_toString() { return ConfErrorCode.Get(FAIL_NAME_LEN_ILLEGAL).clientStr; }
        public static string UNION_QUERY_EMPTY_toString() { return ConfErrorCode.Get(UNION_QUERY_EMPTY).clientStr; }
        public static string UNION_ALREDAY_DELETE_toString() { return ConfErrorCode.Get(UNION_ALREDAY_DELETE).clientStr; }
        public static string UNION_MEMBER_FULL_toString() { return ConfErrorCode.Get(UNION_MEMBER_FULL).clientStr; }
        public static string UNION_ALREADY_IN_toString() { return ConfErrorCode.Get(UNION_ALREADY_IN).clientStr; }
        public static string UNION_ALREDAY_HAS_toString() { return ConfErrorCode.Get(UNION_ALREDAY_HAS).clientStr; }
        public static string ACTIVITY_NOT_OPEN_toString() { return ConfErrorCode.Get(ACTIVITY_NOT_OPEN).clientStr; }
        public static string ACTIVITY_LIMIT_LEVEL_toString() { return ConfErrorCode.Get(ACTIVITY_LIMIT_LEVEL).clientStr; }
        public static string ACTIVITY_GATE_OVER_toString() { return ConfErrorCode.Get(ACTIVITY_GATE_OVER).clientStr; }
        public static string SIGN_NOTOPEN_toString() { return ConfErrorCode.Get(SIGN_NOTOPEN).clientStr; }
        public static string SIGN_FAIL_toString() { return ConfErrorCode.Get(SIGN_FAIL).clientStr; }
        public static string AREADE_SIGN_toString() { return ConfErrorCode.Get(AREADE_SIGN).clientStr; }
        public static string ACTIVITY_FAIL_NOT_CONN_toString() { return ConfErrorCode.Get(ACTIVITY_FAIL_NOT_CONN).clientStr; }
        public static string SIGN_UNLOCKLEVEL_toString() { return ConfErrorCode.Get(SIGN_UNLOCKLEVEL).clientStr; }
        public static string ACTIVITY_REWARD_TIME_OVER_toString() { return ConfErrorCode.Get(ACTIVITY_REWARD_TIME_OVER).clientStr; }
        public static string ACTIVITY_REWARD_ALREADY_GET_toString() { return ConfErrorCode.Get(ACTIVITY_REWARD_ALREADY_GET).clientStr; }
        /// <summary>
        /// NAME_ILLEGAL_toString reads record 1044. It does not share text with
        /// UNION_NAME_ILLAGL_toString (1016) or CREATE_NAME_ILLEGAL_toString (1188); each passes
        /// its own key.
        /// </summary>
        public static string NAME_ILLEGAL_toString() { return ConfErrorCode.Get(NAME_ILLEGAL).clientStr; }
        public static string UNION_HELP_ERROR_toString() { return ConfErrorCode.Get(UNION_HELP_ERROR).clientStr; }
        public static string UNION_HELP_ALREADY_toString() { return ConfErrorCode.Get(UNION_HELP_ALREADY).clientStr; }
        public static string UNION_ASKLIVE_ALREADY_toString() { return ConfErrorCode.Get(UNION_ASKLIVE_ALREADY).clientStr; }
        public static string LIMITED_ACTIVITY_NOT_OPEN_toString() { return ConfErrorCode.Get(LIMITED_ACTIVITY_NOT_OPEN).clientStr; }
        public static string LIMITED_ACTIVITY_LIMIT_LEVEL_toString() { return ConfErrorCode.Get(LIMITED_ACTIVITY_LIMIT_LEVEL).clientStr; }
        public static string LIMITED_ACTIVITY_REPEAT_GET_toString() { return ConfErrorCode.Get(LIMITED_ACTIVITY_REPEAT_GET).clientStr; }
        public static string LIMITED_ACTIVITY_QUEST_CONFIG_ERROR_toString() { return ConfErrorCode.Get(LIMITED_ACTIVITY_QUEST_CONFIG_ERROR).clientStr; }
        public static string VISITOR_SWITCH_NEW_toString() { return ConfErrorCode.Get(VISITOR_SWITCH_NEW).clientStr; }
        public static string USER_SWITCH_NEW_toString() { return ConfErrorCode.Get(USER_SWITCH_NEW).clientStr; }
        public static string OLD_BAG_VERSION_toString() { return ConfErrorCode.Get(OLD_BAG_VERSION).clientStr; }
        public static string UNCOMPLETE_BAG_VERSION_toString() { return ConfErrorCode.Get(UNCOMPLETE_BAG_VERSION).clientStr; }
        /// <summary>
        /// MAIL_EXIST_ERROR_toString through MAIL_PICK_ATTA_ERROR_toString read 1056–1059. The
        /// EMAIL_ methods further down read 1093–1097 and 1107.
        /// </summary>
        public static string MAIL_EXIST_ERROR_toString() { return ConfErrorCode.Get(MAIL_EXIST_ERROR).clientStr; }
        public static string MAIL_REMOVE_UNREAD_ERROR_toString() { return ConfErrorCode.Get(MAIL_REMOVE_UNREAD_ERROR).clientStr; }
        public static string MAIL_REMOVE_UNPICK_ERROR_toString() { return ConfErrorCode.Get(MAIL_REMOVE_UNPICK_ERROR).clientStr; }
        public static string MAIL_PICK_ATTA_ERROR_toString() { return ConfErrorCode.Get(MAIL_PICK_ATTA_ERROR).clientStr; }
        public static string UNION_HELP_ERROR_MYSELF_toString() { return ConfErrorCode.Get(UNION_HELP_ERROR_MYSELF).clientStr; }
        /// <summary>
        /// HAMMER_DES_toString reads 1061, while HAMMER_DES_2_toString reads 1118. Editing the text
        /// of one record changes only the method that passes that key.
        /// </summary>
        public static string HAMMER_DES_toString() { return ConfErrorCode.Get(HAMMER_DES).clientStr; }
        public static string ANVIL_DES_toString() { return ConfErrorCode.Get(ANVIL_DES).clientStr; }
        public static string SHOES_DES_toString() { return ConfErrorCode.Get(SHOES_DES).clientStr; }
        public static string DICE_DES_toString() { return ConfErrorCode.Get(DICE_DES).clientStr; }
        public static string GETSIGN_NO_NET_toString() { return ConfErrorCode.Get(GETSIGN_NO_NET).clientStr; }
        public static string GUILD_DES_NULL_toString() { return ConfErrorCode.Get(GUILD_DES_NULL).clientStr; }
        public static string GUILD_NAME_NULL_toString() { return ConfErrorCode.Get(GUILD_NAME_NULL).clientStr; }
        public static string CHANGENAME_NO_NET_toString() { return ConfErrorCode.Get(CHANGENAME_NO_NET).clientStr; }
        public static string LIVE_NO_ENOUGH_toString() { return ConfErrorCode.Get(LIVE_NO_ENOUGH).clientStr; }
        public static string SWITCH_ACC_NO_NET_toString() { return ConfErrorCode.Get(SWITCH_ACC_NO_NET).clientStr; }
        public static string SIGN_BAD_SERVER_toString() { return ConfErrorCode.Get(SIGN_BAD_SERVER).clientStr; }
        public static string CHANGE_NAME_REPEAT_toString() { return ConfErrorCode.Get(CHANGE_NAME_REPEAT).clientStr; }
        public static string HAD_INFINITE_LIVE_toString() { return ConfErrorCode.Get(HAD_INFINITE_LIVE).clientStr; }
        public static string LIVE_FULL_toString() { return ConfErrorCode.Get(LIVE_FULL).clientStr; }
        /// <summary>
        /// CHANGE_NAME_SUCC_toString works exactly like the error methods around it. The class
        /// gives no method a different path based on what its name suggests.
        /// </summary>
        public static string CHANGE_NAME_SUCC_toString() { return ConfErrorCode.Get(CHANGE_NAME_SUCC).clientStr; }
        public static string COIN_NO_ENOUGH_toString() { return ConfErrorCode.Get(COIN_NO_ENOUGH).clientStr; }
        public static string CHANGE_NAME_BAD_SERVER_toString() { return ConfErrorCode.Get(CHANGE_NAME_BAD_SERVER).clientStr; }
        public static string OPEN_STAR_BAD_SERVER_toString() { return ConfErrorCode.Get(OPEN_STAR_BAD_SERVER).clientStr; }
        public static string SWITCH_ACC_FAIL_toString() { return ConfErrorCode.Get(SWITCH_ACC_FAIL).clientStr; }
        public static string SWITCH_ACC_IS_CUR_toString() { return ConfErrorCode.Get(SWITCH_ACC_IS_CUR).clientStr; }
        public static string GUILD_EDIT_SUCC_toString() { return ConfErrorCode.Get(GUILD_EDIT_SUCC).clientStr; }
        public static string INFINITE_LIVE_FULL_toString() { return ConfErrorCode.Get(INFINITE_LIVE_FULL).clientStr; }
        public static string JOINED_GUILD_toString() { return ConfErrorCode.Get(JOINED_GUILD).clientStr; }
        public static string LIVE_FULL_GET_toString() { return ConfErrorCode.Get(LIVE_FULL_GET).clientStr; }
        public static string LIMIT_TASK_GETED_toString() { return ConfErrorCode.Get(LIMIT_TASK_GETED).clientStr; }
        public static string LIMIT_TASK_CANTGET_toString() { return ConfErrorCode.Get(LIMIT_TASK_CANTGET).clientStr; }
        public static string ACC_BE_LOGIN_toString() { return ConfErrorCode.Get(ACC_BE_LOGIN).clientStr; }
        public static string LOGIN_NO_NET_toString() { return ConfErrorCode.Get(LOGIN_NO_NET).clientStr; }
        public static string LOGIN_BAD_SERVER_toString() { return ConfErrorCode.Get(LOGIN_BAD_SERVER).clientStr; }
        public static string CHANGE_ERR_TIME_toString() { return ConfErrorCode.Get(CHANGE_ERR_TIME).clientStr; }
        /// <summary>
        /// WAITING_TEXT_toString passes 1091 and returns whatever text that record holds. The
        /// lookup path is identical to every other method here.
        /// </summary>
        public static string WAITING_TEXT_toString() { return ConfErrorCode.Get(WAITING_TEXT).clientStr; }
        public static string NO_CHARGE_WAY_toString() { return ConfErrorCode.Get(NO_CHARGE_WAY).clientStr; }
        public static string OPEN_EMAIL_BAD_SERVER_toString() { return ConfErrorCode.Get(OPEN_EMAIL_BAD_SERVER).clientStr; }
        public static string GET_EMAIL_REWARD_BAD_SERVER_toString() { return ConfErrorCode.Get(GET_EMAIL_REWARD_BAD_SERVER).clientStr; }
        public static string READ_EAMIL_BAD_SERVER_toString() { return ConfErrorCode.Get(READ_EAMIL_BAD_SERVER).clientStr; }
        public static string DEL_EMAIL_BAD_SERVER_toString() { return ConfErrorCode.Get(DEL_EMAIL_BAD_SERVER).clientStr; }
        public static string EMAIL_NO_REWARD_toString() { return ConfErrorCode.Get(EMAIL_NO_REWARD).clientStr; }
        public static string SELF_INFO_VERSION_toString() { return ConfErrorCode.Get(SELF_INFO_VERSION).clientStr; }
        public static string SELF_INFO_ACCID_toString() { return ConfErrorCode.Get(SELF_INFO_ACCID).clientStr; }
        /// <summary>
        /// RES_VERSION_LOW_toString passes 1100. OLD_VERSION_toString, near the top, passes 10 and
        /// reads a different record.
        /// </summary>
        public static string RES_VERSION_LOW_toString() { return ConfErrorCode.Get(RES_VERSION_LOW).clientStr; }
        public static string CHANGE_NAME_NULL_toString() { return ConfErrorCode.Get(CHANGE_NAME_NULL).clientStr; }
        public static string CHANGE_NAME_LIMIT_toString() { return ConfErrorCode.Get(CHANGE_NAME_LIMIT).clientStr; }
        public static string GUILD_NAME_LIMIT_toString() { return ConfErrorCode.Get(GUILD_NAME_LIMIT).clientStr; }
        public static string TOON_CHEST_TIP_toString() { return ConfErrorCode.Get(TOON_CHEST_TIP).clientStr; }
        public static string GUILD_EDIT_LEVEL_toString() { return ConfErrorCode.Get(GUILD_EDIT_LEVEL).clientStr; }
        public static string CHAT_TEXT_LIMIT_toString() { return ConfErrorCode.Get(CHAT_TEXT_LIMIT).clientStr; }
        public static string EMAIL_TIME_OVER_toString() { return ConfErrorCode.Get(EMAIL_TIME_OVER).clientStr; }
        public static string STAR_CHEST_TIP_toString() { return ConfErrorCode.Get(STAR_CHEST_TIP).clientStr; }
        public static string KICK_SUCC_toString() { return ConfErrorCode.Get(KICK_SUCC).clientStr; }
        public static string GUILD_CONN_BAD_SERVER_toString() { return ConfErrorCode.Get(GUILD_CONN_BAD_SERVER).clientStr; }
        public static string UNION_BE_KICKED_toString() { return ConfErrorCode.Get(UNION_BE_KICKED).clientStr; }
        /// <summary>
        /// COIN_DES_toString through DISCOBALL_DES_toString read 1112–1117, in the same order as
        /// their constants.
        /// </summary>
        public static string COIN_DES_toString() { return ConfErrorCode.Get(COIN_DES).clientStr; }
        public static string ROCKET_DES_toString() { return ConfErrorCode.Get(ROCKET_DES).clientStr; }
        public static string BOMB_DES_toString() { return ConfErrorCode.Get(BOMB_DES).clientStr; }
        public static string LIFE_DES_toString() { return ConfErrorCode.Get(LIFE_DES).clientStr; }
        public static string INFINITE_LIFE_DES_toString() { return ConfErrorCode.Get(INFINITE_LIFE_DES).clientStr; }
        public static string DISCOBALL_DES_toString() { return ConfErrorCode.Get(DISCOBALL_DES).clientStr; }
        /// <summary>
        /// HAMMER_DES_2_toString passes 1118, which is HAMMER_DES (1061) plus 57. The method reads
        /// that value from the constant and does not compute it.
        /// </summary>
        public static string HAMMER_DES_2_toString() { return ConfErrorCode.Get(HAMMER_DES_2).clientStr; }
        public static string ANVIL_DES_2_toString() { return ConfErrorCode.Get(ANVIL_DES_2).clientStr; }
        public static string SHOES_DES_2_toString() { return ConfErrorCode.Get(SHOES_DES_2).clientStr; }
        public static string DICE_DES_2_toString() { return ConfErrorCode.Get(DICE_DES_2).clientStr; }
        public static string SDK_LOGIN_FAIL_toString() { return ConfErrorCode.Get(SDK_LOGIN_FAIL).clientStr; }
        public static string NOTICE_UNLOCKLEVEL_toString() { return ConfErrorCode.Get(NOTICE_UNLOCKLEVEL).clientStr; }
        public static string NO_HAVE_LEVEL_toString() { return ConfErrorCode.Get(NO_HAVE_LEVEL).clientStr; }
        public static string OPEN_REWARD_NOLEVEL_toString() { return ConfErrorCode.Get(OPEN_REWARD_NOLEVEL).clientStr; }
        public static string TOON_CHEST_INGAME_TIP_toString() { return ConfErrorCode.Get(TOON_CHEST_INGAME_TIP).clientStr; }
        public static string UNION_CHAT_OFTEN_ERROR_toString() { return ConfErrorCode.Get(UNION_CHAT_OFTEN_ERROR).clientStr; }
        public static string TURNTABLE_SHORTAGE_toString() { return ConfErrorCode.Get(TURNTABLE_SHORTAGE).clientStr; }
        public static string TURNTABLE_LOWLEVEL_toString() { return ConfErrorCode.Get(TURNTABLE_LOWLEVEL).clientStr; }
        public static string TURNTABLE_COOLING_toString() { return ConfErrorCode.Get(TURNTABLE_COOLING).clientStr; }
        public static string NOVICESIGN_LEVEL_toString() { return ConfErrorCode.Get(NOVICESIGN_LEVEL).clientStr; }
        public static string NOVICESIGN_END_toString() { return ConfErrorCode.Get(NOVICESIGN_END).clientStr; }
        /// <summary>
        /// RESUPGRADE_CODE_0_toString through RESUPGRADE_CODE_6_toString pass 1133 through 1139.
        /// For example, RESUPGRADE_CODE_2_toString asks ConfErrorCode.Get for 1135.
        /// </summary>
        public static string RESUPGRADE_CODE_0_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_0).clientStr; }
        public static string RESUPGRADE_CODE_1_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_1).clientStr; }
        public static string RESUPGRADE_CODE_2_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_2).clientStr; }
        public static string RESUPGRADE_CODE_3_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_3).clientStr; }
        public static string RESUPGRADE_CODE_4_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_4).clientStr; }
        public static string RESUPGRADE_CODE_5_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_5).clientStr; }
        public static string RESUPGRADE_CODE_6_toString() { return ConfErrorCode.Get(RESUPGRADE_CODE_6).clientStr; }
        public static string NOVICESIGN_SIGNFAIL_toString() { return ConfErrorCode.Get(NOVICESIGN_SIGNFAIL).clientStr; }
        public static string MARQUEE_CONTENT_EMPTY_ERROR_toString() { return ConfErrorCode.Get(MARQUEE_CONTENT_EMPTY_ERROR).clientStr; }
        public static string MARQUEE_CONTENT_LENGTH_ERROR_toString() { return ConfErrorCode.Get(MARQUEE_CONTENT_LENGTH_ERROR).clientStr; }
        public static string MARQUEE_LOOPTIMES_ERROR_toString() { return ConfErrorCode.Get(MARQUEE_LOOPTIMES_ERROR).clientStr; }
        public static string BUFF_ACTIVITY_EMPTY_ERROR_toString() { return ConfErrorCode.Get(BUFF_ACTIVITY_EMPTY_ERROR).clientStr; }
        public static string BUFF_ACTIVITY_ALL_EXPIRED_ERROR_toString() { return ConfErrorCode.Get(BUFF_ACTIVITY_ALL_EXPIRED_ERROR).clientStr; }
        public static string BUFF_ACTIVITY_BUFFID_NOTEXIST_ERROR_toString() { return ConfErrorCode.Get(BUFF_ACTIVITY_BUFFID_NOTEXIST_ERROR).clientStr; }
        /// <summary>
        /// The REFRESH_SUMMER_ methods pass fifteen consecutive keys, from 1147 here to 1161 in
        /// REFRESH_SUMMER_ENTER_LEVEL_TIME_PASSED_ERROR_toString.
        /// </summary>
        public static string REFRESH_SUMMER_NO_ACT_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_NO_ACT_ERROR).clientStr; }
        public static string REFRESH_SUMMER_LEVEL_LIMITED_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_LEVEL_LIMITED_ERROR).clientStr; }
        public static string REFRESH_SUMMER_LEVELID_NOT_EXIST_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_LEVELID_NOT_EXIST_ERROR).clientStr; }
        public static string REFRESH_SUMMER_LEVEL_DAY_LIMITED_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_LEVEL_DAY_LIMITED_ERROR).clientStr; }
        public static string REFRESH_SUMMER_LEVEL_PASSED_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_LEVEL_PASSED_ERROR).clientStr; }
        public static string REFRESH_SUMMER_NORMAL_REWARD_CONF_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_NORMAL_REWARD_CONF_ERROR).clientStr; }
        public static string REFRESH_SUMMER_SERIOUS_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_SERIOUS_ERROR).clientStr; }
        public static string REFRESH_SUMMER_HONGBAO_REWARD_CONF_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_HONGBAO_REWARD_CONF_ERROR).clientStr; }
        public static string REFRESH_SUMMER_PARAM_HONG_BAO_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_PARAM_HONG_BAO_ERROR).clientStr; }
        public static string REFRESH_SUMMER_PARAM_AMOUNT_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_PARAM_AMOUNT_ERROR).clientStr; }
        public static string REFRESH_SUMMER_PARAM_MOD_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_PARAM_MOD_ERROR).clientStr; }
        public static string REFRESH_SUMMER_NOT_IN_REWARD_TIME_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_NOT_IN_REWARD_TIME_ERROR).clientStr; }
        public static string REFRESH_SUMMER_HONG_BAO_NOT_ENOUTH_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_HONG_BAO_NOT_ENOUTH_ERROR).clientStr; }
        public static string REFRESH_SUMMER_HONG_BAO_NOT_PASS_ALL_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_HONG_BAO_NOT_PASS_ALL_ERROR).clientStr; }
        public static string REFRESH_SUMMER_ENTER_LEVEL_TIME_PASSED_ERROR_toString() { return ConfErrorCode.Get(REFRESH_SUMMER_ENTER_LEVEL_TIME_PASSED_ERROR).clientStr; }
        public static string ANTI_CHEATING_WARN_toString() { return ConfErrorCode.Get(ANTI_CHEATING_WARN).clientStr; }
        public static string STAGE_AWARD_MAX_toString() { return ConfErrorCode.Get(STAGE_AWARD_MAX).clientStr; }
        public static string BUILDING_STAR_NOT_ENOUGH_toString() { return ConfErrorCode.Get(BUILDING_STAR_NOT_ENOUGH).clientStr; }
        public static string BUILDING_HUANG_NOT_LIAN_XU_toString() { return ConfErrorCode.Get(BUILDING_HUANG_NOT_LIAN_XU).clientStr; }
        public static string BUILDING_FLOOR_NOT_OPEN_toString() { return ConfErrorCode.Get(BUILDING_FLOOR_NOT_OPEN).clientStr; }
        public static string DIMOND_NOT_ENOUCH_toString() { return ConfErrorCode.Get(DIMOND_NOT_ENOUCH).clientStr; }
        public static string BUILDING_ZI_ALREADY_OPEN_toString() { return ConfErrorCode.Get(BUILDING_ZI_ALREADY_OPEN).clientStr; }
        public static string CROWN_NO_ACT_ERROR_toString() { return ConfErrorCode.Get(CROWN_NO_ACT_ERROR).clientStr; }
        public static string STAGE_PHASE_AWARD_ERROR_toString() { return ConfErrorCode.Get(STAGE_PHASE_AWARD_ERROR).clientStr; }
        public static string STAGE_PHASE_AWARD_ALREADY_GOT_ERROR_toString() { return ConfErrorCode.Get(STAGE_PHASE_AWARD_ALREADY_GOT_ERROR).clientStr; }
        public static string ACTIVITY_STAR_NUM_ERROR_toString() { return ConfErrorCode.Get(ACTIVITY_STAR_NUM_ERROR).clientStr; }
        public static string TURNTABLE_LEVEL_ERROR_toString() { return ConfErrorCode.Get(TURNTABLE_LEVEL_ERROR).clientStr; }
        public static string STAGE_AWARD_NOT_ENOUGH_toString() { return ConfErrorCode.Get(STAGE_AWARD_NOT_ENOUGH).clientStr; }
        public static string BUILDING_PIN_TU_AWARD_NOT_COLLECT_ALL_toString() { return ConfErrorCode.Get(BUILDING_PIN_TU_AWARD_NOT_COLLECT_ALL).clientStr; }
        public static string BUILDING_PIN_TU_AWARD_ALREADY_GOT_toString() { return ConfErrorCode.Get(BUILDING_PIN_TU_AWARD_ALREADY_GOT).clientStr; }
        public static string BUILDING_PET_SAME_FLOOR_toString() { return ConfErrorCode.Get(BUILDING_PET_SAME_FLOOR).clientStr; }
        public static string SWITCH_ACCOUNT_toString() { return ConfErrorCode.Get(SWITCH_ACCOUNT).clientStr; }
        /// <summary>
        /// GM_USER_ERROR_toString passes 1179. The other GM_ methods pass 1180–1182, 1185,
        /// 1190–1192 and 1204, so their keys are not one contiguous range.
        /// </summary>
        public static string GM_USER_ERROR_toString() { return ConfErrorCode.Get(GM_USER_ERROR).clientStr; }
        public static string GM_PARAM_ERROR_toString() { return ConfErrorCode.Get(GM_PARAM_ERROR).clientStr; }
        public static string GM_SCRIPT_FAILURE_toString() { return ConfErrorCode.Get(GM_SCRIPT_FAILURE).clientStr; }
        public static string GM_FORBID_SYNC_toString() { return ConfErrorCode.Get(GM_FORBID_SYNC).clientStr; }
        public static string UNION_CHAT_FORBID_FOREVER_toString() { return ConfErrorCode.Get(UNION_CHAT_FORBID_FOREVER).clientStr; }
        public static string UNION_CHAT_FORBID_TIME_toString() { return ConfErrorCode.Get(UNION_CHAT_FORBID_TIME).clientStr; }
        public static string GM_TIMEOUT_toString() { return ConfErrorCode.Get(GM_TIMEOUT).clientStr; }
        public static string PLUSE_FREQUENTLY_toString() { return ConfErrorCode.Get(PLUSE_FREQUENTLY).clientStr; }
        public static string LAST_SYNC_BAG_FINISHED_toString() { return ConfErrorCode.Get(LAST_SYNC_BAG_FINISHED).clientStr; }
        public static string CREATE_NAME_ILLEGAL_toString() { return ConfErrorCode.Get(CREATE_NAME_ILLEGAL).clientStr; }
        public static string BUILDING_RENT_GET_FAIL_toString() { return ConfErrorCode.Get(BUILDING_RENT_GET_FAIL).clientStr; }
        public static string GM_ERROR1_toString() { return ConfErrorCode.Get(GM_ERROR1).clientStr; }
        public static string GM_ERROR2_toString() { return ConfErrorCode.Get(GM_ERROR2).clientStr; }
        public static string GM_ERROR3_toString() { return ConfErrorCode.Get(GM_ERROR3).clientStr; }
        /// <summary>
        /// The VALENTINES_DAY_ methods read ten records, 1193 to 1202, one per constant.
        /// </summary>
        public static string VALENTINES_DAY_NO_ACT_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_NO_ACT_ERROR).clientStr; }
        public static string VALENTINES_DAY_LEVEL_REWARD_CONF_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_LEVEL_REWARD_CONF_ERROR).clientStr; }
        public static string VALENTINES_DAY_BIG_REWARD_CONF_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_BIG_REWARD_CONF_ERROR).clientStr; }
        public static string VALENTINES_DAY_LEVEL_LIMITED_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_LEVEL_LIMITED_ERROR).clientStr; }
        public static string VALENTINES_DAY_LEVELID_NOT_EXIST_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_LEVELID_NOT_EXIST_ERROR).clientStr; }
        public static string VALENTINES_DAY_ENTER_LEVEL_TIME_PASSED_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_ENTER_LEVEL_TIME_PASSED_ERROR).clientStr; }
        public static string VALENTINES_DAY_LEVEL_DAY_LIMITED_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_LEVEL_DAY_LIMITED_ERROR).clientStr; }
        public static string VALENTINES_DAY_LEVEL_PASSED_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_LEVEL_PASSED_ERROR).clientStr; }
        public static string VALENTINES_DAY_NOT_IN_REWARD_TIME_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_NOT_IN_REWARD_TIME_ERROR).clientStr; }
        public static string VALENTINES_DAY_NOT_PASS_ALL_ERROR_toString() { return ConfErrorCode.Get(VALENTINES_DAY_NOT_PASS_ALL_ERROR).clientStr; }
        /// <summary>
        /// LOGIN_ERROR_6_toString passes 1203, far from LOGIN_ERROR_5_toString's 1007. The two
        /// methods read unrelated records despite their names.
        /// </summary>
        public static string LOGIN_ERROR_6_toString() { return ConfErrorCode.Get(LOGIN_ERROR_6).clientStr; }
        public static string GM_ERROR4_toString() { return ConfErrorCode.Get(GM_ERROR4).clientStr; }
        public static string CROWNV2_NO_ACT_ERROR_toString() { return ConfErrorCode.Get(CROWNV2_NO_ACT_ERROR).clientStr; }
        public static string UNION_LOAD_SERVERID_ERROR_toString() { return ConfErrorCode.Get(UNION_LOAD_SERVERID_ERROR).clientStr; }
        public static string ACTION_ERROR_toString() { return ConfErrorCode.Get(ACTION_ERROR).clientStr; }
        public static string NAME_CHANGE_TIMES_ERROR_toString() { return ConfErrorCode.Get(NAME_CHANGE_TIMES_ERROR).clientStr; }
        public static string UNION_CREATED_FAIL_NAME_NUMBER_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_NAME_NUMBER).clientStr; }
        public static string USER_LIFE_NOT_EXISTS_toString() { return ConfErrorCode.Get(USER_LIFE_NOT_EXISTS).clientStr; }
        public static string UNION_BATTLE_ERROR_1_toString() { return ConfErrorCode.Get(UNION_BATTLE_ERROR_1).clientStr; }
        public static string UNION_BATTLE_ERROR_2_toString() { return ConfErrorCode.Get(UNION_BATTLE_ERROR_2).clientStr; }
        public static string QUEST_NOT_FINISH_toString() { return ConfErrorCode.Get(QUEST_NOT_FINISH).clientStr; }
        public static string UNION_BOX_NOT_START_toString() { return ConfErrorCode.Get(UNION_BOX_NOT_START).clientStr; }
        public static string WEEK_LEI_JI_SIGN_NOVICE_SIGN_NOT_FINISH_toString() { return ConfErrorCode.Get(WEEK_LEI_JI_SIGN_NOVICE_SIGN_NOT_FINISH).clientStr; }
        public static string WEEK_LEI_JI_SIGN_NEED_REFRESH_toString() { return ConfErrorCode.Get(WEEK_LEI_JI_SIGN_NEED_REFRESH).clientStr; }
        public static string WEEK_LEI_JI_SIGN_AWARD_ALREADY_GOT_toString() { return ConfErrorCode.Get(WEEK_LEI_JI_SIGN_AWARD_ALREADY_GOT).clientStr; }
        public static string SHARED_FIRST_HAVE_REWARD_OFDAY_toString() { return ConfErrorCode.Get(SHARED_FIRST_HAVE_REWARD_OFDAY).clientStr; }
        public static string UNION_CREATED_FAIL_NAME_SPACE_toString() { return ConfErrorCode.Get(UNION_CREATED_FAIL_NAME_SPACE).clientStr; }
        /// <summary>
        /// SHOP_CONF_ERROR_toString starts the shop methods at 1220. SHOP_VERSION_ERROR_toString
        /// and SHOP_PLATFORM_ERROR_toString, at 1242 and 1243, belong to the same name group.
        /// </summary>
        public static string SHOP_CONF_ERROR_toString() { return ConfErrorCode.Get(SHOP_CONF_ERROR).clientStr; }
        public static string SHOP_NOT_ON_SELL_ERROR_toString() { return ConfErrorCode.Get(SHOP_NOT_ON_SELL_ERROR).clientStr; }
        public static string SHOP_NOT_ON_SELL_TIME_ERROR_toString() { return ConfErrorCode.Get(SHOP_NOT_ON_SELL_TIME_ERROR).clientStr; }
        public static string SHOP_LIMIT_TIMES_ERROR_toString() { return ConfErrorCode.Get(SHOP_LIMIT_TIMES_ERROR).clientStr; }
        public static string SHOP_LIMIT_TIMES_NOT_FINISH_ERROR_toString() { return ConfErrorCode.Get(SHOP_LIMIT_TIMES_NOT_FINISH_ERROR).clientStr; }
        public static string UNION_SKILL_UP_RIGHT_ERROR_toString() { return ConfErrorCode.Get(UNION_SKILL_UP_RIGHT_ERROR).clientStr; }
        public static string UNION_SKILL_UP_MAX_ERROR_toString() { return ConfErrorCode.Get(UNION_SKILL_UP_MAX_ERROR).clientStr; }
        public static string UNION_SKILL_UP_CURRENCY_ERROR_toString() { return ConfErrorCode.Get(UNION_SKILL_UP_CURRENCY_ERROR).clientStr; }
        public static string UNION_SKILL_CONFIG_ERROR_toString() { return ConfErrorCode.Get(UNION_SKILL_CONFIG_ERROR).clientStr; }
        public static string UNION_SKILL_CD_ERROR_toString() { return ConfErrorCode.Get(UNION_SKILL_CD_ERROR).clientStr; }
        public static string BUILDINIG_RENT_LEVEL_ERROR_toString() { return ConfErrorCode.Get(BUILDINIG_RENT_LEVEL_ERROR).clientStr; }
        public static string BUILDINIG_RENT_TIME_ERROR_toString() { return ConfErrorCode.Get(BUILDINIG_RENT_TIME_ERROR).clientStr; }
        /// <summary>
        /// The COMEBACK_ methods read 1232–1237. COMEBACK_ACTIVITY_ERROR and
        /// COMEBACK_ACTIVITY_ERROR1 are distinct keys, 1236 and 1237.
        /// </summary>
        public static string COMEBACK_REWARD_TIME_ERROR_toString() { return ConfErrorCode.Get(COMEBACK_REWARD_TIME_ERROR).clientStr; }
        public static string COMEBACK_REWARD_REGET_ERROR_toString() { return ConfErrorCode.Get(COMEBACK_REWARD_REGET_ERROR).clientStr; }
        public static string COMEBACK_QUEST_EXITEX_ERROR_toString() { return ConfErrorCode.Get(COMEBACK_QUEST_EXITEX_ERROR).clientStr; }
        public static string COMEBACK_REWARD_EXIXT_ERROR_toString() { return ConfErrorCode.Get(COMEBACK_REWARD_EXIXT_ERROR).clientStr; }
        public static string COMEBACK_ACTIVITY_ERROR_toString() { return ConfErrorCode.Get(COMEBACK_ACTIVITY_ERROR).clientStr; }
        public static string COMEBACK_ACTIVITY_ERROR1_toString() { return ConfErrorCode.Get(COMEBACK_ACTIVITY_ERROR1).clientStr; }
        public static string YUEKA_END_toString() { return ConfErrorCode.Get(YUEKA_END).clientStr; }
        public static string YUEKA_ALREADY_GOT_toString() { return ConfErrorCode.Get(YUEKA_ALREADY_GOT).clientStr; }
        public static string AD_LEVEL_LIMIT_toString() { return ConfErrorCode.Get(AD_LEVEL_LIMIT).clientStr; }
        public static string UNION_EXIXT_ERROR_toString() { return ConfErrorCode.Get(UNION_EXIXT_ERROR).clientStr; }
        public static string SHOP_VERSION_ERROR_toString() { return ConfErrorCode.Get(SHOP_VERSION_ERROR).clientStr; }
        public static string SHOP_PLATFORM_ERROR_toString() { return ConfErrorCode.Get(SHOP_PLATFORM_ERROR).clientStr; }
        /// <summary>
        /// ITEM_OVERTIME_ERROR_toString is the first method after the gap and passes 1300. No
        /// method here passes any value from 1244 to 1299.
        /// </summary>
        public static string ITEM_OVERTIME_ERROR_toString() { return ConfErrorCode.Get(ITEM_OVERTIME_ERROR).clientStr; }
        public static string QUEST_ACCEPT_ERORR_toString() { return ConfErrorCode.Get(QUEST_ACCEPT_ERORR).clientStr; }
        public static string QUEST_COMPLETE_ERORR_toString() { return ConfErrorCode.Get(QUEST_COMPLETE_ERORR).clientStr; }
        public static string QUEST_CONFIG_ERROR_toString() { return ConfErrorCode.Get(QUEST_CONFIG_ERROR).clientStr; }
        /// <summary>
        /// FIVE_OVER_WATCH_AD_ERROR_toString passes 1400, starting the last run of methods. It ends
        /// with AD_ITEM_NUM_ERROR_toString at 1404.
        /// </summary>
        public static string FIVE_OVER_WATCH_AD_ERROR_toString() { return ConfErrorCode.Get(FIVE_OVER_WATCH_AD_ERROR).clientStr; }
        public static string AD_DIAMOND_NUM_ERROR_toString() { return ConfErrorCode.Get(AD_DIAMOND_NUM_ERROR).clientStr; }
        public static string AD_DIAMOND_LEVEL_ERROR_toString() { return ConfErrorCode.Get(AD_DIAMOND_LEVEL_ERROR).clientStr; }
        public static string AD_TILI_NUM_ERROR_toString() { return ConfErrorCode.Get(AD_TILI_NUM_ERROR).clientStr; }
        /// <summary>
        /// This is the last code with a method. A new code needs both a constant above and a method
        /// here, and nothing in this class checks that ConfErrorCode holds a record for the new
        /// value before it is looked up.
        /// </summary>
        public static string AD_ITEM_NUM_ERROR_toString() { return ConfErrorCode.Get(AD_ITEM_NUM_ERROR).clientStr; }
    }
    
}
