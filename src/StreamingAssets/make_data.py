# Writes the config tables (data/<asset>.bytes) and the level files (<n>.txt) beside this script.
# Table layout (read by Conf*.Parse through Utils.ReadStream): int lead, string tableName, short nCols,
# nCols x (string name, string type), int nRows, rows. Little-endian; string = uint16 byte length + UTF-8;
# arrays = int16 count + elements. Texts are not known: a text cell holds its key's own name (and the
# placeholders of the values the code formats into it).
# Level files: XData records (XDataReader.cs), varints, no header.
import os, re, struct

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.join(HERE, '..')
LEVELS = 21

def s(v):
    b = v.encode('utf-8')
    return struct.pack('<H', len(b)) + b

def val(t, v):
    if t == 'int': return struct.pack('<i', v)
    if t == 'string': return s(v)
    if t == 'int[]': return struct.pack('<h', len(v)) + b''.join(struct.pack('<i', x) for x in v)
    if t == 'string[]': return struct.pack('<h', len(v)) + b''.join(s(x) for x in v)
    raise ValueError(t)

def table(cls, asset, cols, rows):
    out = struct.pack('<i', 1) + s(cls) + struct.pack('<h', len(cols))
    for name, t in cols: out += s(name) + s(t)
    out += struct.pack('<i', len(rows))
    for r in rows:
        assert len(r) == len(cols), (cls, r)
        out += b''.join(val(t, v) for (_, t), v in zip(cols, r))
    with open(os.path.join(HERE, 'data', asset + '.bytes'), 'wb') as f: f.write(out)

def src(name):
    return open(os.path.join(SRC, name + '.cs'), encoding='utf-8').read()

def columns(cls):  # (name, type) in the order Add_X reads them
    code = src(cls)
    cols = []
    for name, seg in re.findall(r'checkInvalid\s*\(rs,\s*\w+\s*,\s*"(\w+)"\);(.*?)(?=checkInvalid|$)', code, re.S):
        t = 'bool' if 'ReadBool' in seg else 'string' if 'ReadString' in seg else 'int'
        cols.append((name, t + '[]' if 'ReadShort' in seg else t))
    return re.search(r'getAsset<[\w.]*TextAsset> ?\("(\w+)"\)', code).group(1), re.search(r'\w+ ?!= ?"(Conf\w+)"', code).group(1), cols

def consts(cls):
    return [(k, int(v)) for k, v in re.findall(r'public const int (\w+) = (\d+);', src(cls))]

# Params: value, and (g) where the value is a guess from the code's use.
P = {
    'LifeInitValue': 5, 'LifeLevelCost': 1, 'LifeRecoverCD': 1800, 'LifeRecoverValue': 1,  # g: max lives, seconds per life
    'LifeDBRecoverValue': 1, 'LifeGuildAskHelpCD': 3600, 'UNION_HELP_LIFT_MAX': 5,  # g
    'STAR_CHEST_MAX': 3, 'ITEM_IN_TIPS': 4, 'MAX_ENTER_LEVEL': LEVELS,  # g (divisors non-zero)
    'MARQUEE_NUM': 1, 'MARQUEE_CD': '24,10,20',  # g: hour,min,max seconds; one entry for every hour below 24
    'NET_CONNECT_TIMEOUT_TIME': 3, 'NET_TIMEOUT_TIME': 5, 'NET_RECONN_TIMES': 3,  # the code's own defaults
    'NET_NONET_WAIT_TIME': 3, 'NET_PROTOCOL_MAX_COUNT': 5,
    'SECURITY_SDK': 0, 'LOSSING_BACK_DAY': 7, 'LOSSING_BACK_WEIGHT1': 1, 'LOSSING_BACK_WEIGHT2': 1,  # g
    # open-level gates (g): past level 1, within the shipped levels so a seeded bag reaches them
    'NOTICE_UNLOCKLEVEL': 3, 'NOVICESIGN_LEVEL': 3, 'ADHUB_LEVEL': 2, 'AD_DIAMOND_REWARD_LEVEL': 2,
    'Share_ThreeStar_UnlockLevel': 3, 'WEEK_SIGN_OPEN_LEVEL': 4, 'COLLECT_STARS_UNLOCK_LEVEL': 2,
    'YI_YUAN_GOU_OPEN_LEVEL': 2, 'TURNTABLE_LEVEL': 4, 'UNION_OPEN_LEVEL': 2, 'RENT_OPEN_LEVEL': 5,
    'YUE_KA_OPENLEVEL': 2,
    'UNION_CREATE_COINS': 100, 'UNION_FIRST_JOIN_ADD_COINS': 100, 'Tutorial_First_Send_inifiniteLife': 30,  # g
    'TURNTABLE_DAY_TIME': 1, 'TURNTABLE_ITEM': 5, 'TURNTABLE_ITEM_COUNT': 1, 'TURNTABLE_ITEM_NUM': 10,  # g
    'CHU_XU_GUAN_RESET_TIME': 1440, 'YUE_KA_TIME': 30, 'YUE_KA_AWARD': '10:100,38:60', 'YUE_KA_MAIL_COST': '100,30',  # g
    'HONG_BAO_DISS_QIU_RATION': 0, 'HONG_BAO_CUN_QIAN_GUAN_MAX': 100, 'FIVE_AD_WATCH_MAX_COUNT': 3,  # g
    'DAILY_FULL_LIFE_NUM': 3, 'AD_ITEM_GAMEBEFORE': '1:5,2:6', 'AD_ITEM_GAMEMIDDLE': '1:2,2:3',  # g: n:itemType
    'CoinsInitValue': 200, 'NAME_LENGTH_MIN': 1, 'NAME_LENGTH_MAX': 12, 'MSG_UP_LOG_SWITCH': 'false',
    'MSG_DOWN_LOG_SWTICH': 'false',
}
params = []
for t, k in re.findall(r'public static (\w+) \w+\(\) \{ ?return .*?ConfParam\.Get\("(\w+)"\)', src('PackagedParam')):
    params.append([k, str(P.get(k, '' if t == 'string' else 'false' if t == 'bool' else 0)), t, ''])

ITEMS = [1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 38, 40, 41, 42, 52, 53]  # 52 BeforePlayThreeStep, 53 FiveStep
ITEM_DESC = 9000000  # language ids for ConfItem.describe
# Texts the code splits on '&', with their number of parts (MonthCardPanel, CashOutPanel).
SPLIT = {'MonthCardDes_1': 3, 'MonthCardDes_2': 3, 'MonthCardDes_3': 3, 'Cash_Des1': 2, 'Cash_Des2': 2, 'Cash_CashOutEvent': 3}
# Texts the code formats (string.Format(PackagedLanguage.X_toString(), values)): the key name and a placeholder a value.
TOKEN = re.compile(r'"(?:\\.|[^"\\])*"|\'(?:\\.|[^\'\\])*\'|[()\[\]{},]')
FORMAT = {}
for d, _, files in os.walk(SRC):
    for f in files:
        code = open(os.path.join(d, f), encoding='utf-8').read() if f.endswith('.cs') else ''
        for m in re.finditer(r'string\.Format\s*\(\s*PackagedLanguage\.(\w+)_toString\s*\(\s*\)', code):
            depth, n = 1, 0
            for tok in TOKEN.finditer(code, m.end()):
                c = tok.group()
                depth += c in '([{'
                depth -= c in ')]}'
                n += c == ',' and depth == 1
                if not depth: break
            FORMAT[m.group(1)] = max(FORMAT.get(m.group(1), 0), n)
lang = [[i, k, '&'.join(k + '_%d' % j for j in range(1, SPLIT[k] + 1)) if k in SPLIT else ' '.join([k] + ['{%d}' % j for j in range(FORMAT.get(k, 0))])]
        for k, i in sorted(consts('PackagedLanguage'), key=lambda x: x[1])]
lang += [[ITEM_DESC + i, 'item_desc_%d' % i, 'item_desc_%d' % i] for i in ITEMS]
err = [[i, k] for k, i in sorted(consts('PackagedErrorCode'), key=lambda x: x[1])]
lv = range(1, LEVELS + 1)
none = []
rows = {
    'ConfActivity': [[101, 1, 5, 0, '', 0, 0, '']],  # star tournament; open level (g)
    'ConfActReward': [[1, 10, 300, ''], [2, 10, 200, ''], [3, 10, 100, '']] + [[r, 5, 1, ''] for r in range(4, 11)],  # g: star tournament rank, item, count
    'ConfChannel': [[1, 'default', '']],
    'ConfDifficulty': [[l, 3, 25, 25, 25, 25, 5, [5], [1]] for l in lv],  # g
    'ConfErrorCode': err,
    'ConfItem': [[i, 'item_%d' % i, 'item_%d' % i, 'item_%d' % i, i, 0, 100, 10, '', ITEM_DESC + i] for i in ITEMS],  # costWay 10: diamonds
    'ConfLanguage': lang,
    'ConfLevelShow': [[l, 0, 0, '', 0, '', 0] for l in lv],
    'ConfParam': params,
    'ConfStageStarWorth': [[1, 1, 9999, 10, 0]],  # g: coins per level win
    'ConfTutorials': [[1, [2, 6, 3, 6], [], 'Tutorial_1_01', [3, 6], [3, 6]]],  # level 1: the top colour-1 pair
    'Conflose': [[1, 10, 90, [0], [0], 1, 1], [2, 10, 150, [8, 5], [1, 1], 1, 1], [3, 10, 200, [8, 6], [1, 1], 0, 0]],  # g
    'ConfStageFullStarAward': [[1, 1, 6, 1, 100, 5, 1, 0, 0, 0, 0, 0, 0]],  # g
    # g: yellow boxes (a star a level cleared, 6 at most) at 1, 3, 6; purple (the other stars, 12 at most) at 2, 6, 12
    'ConfStageStarAward': [[1, 1, 1, 1, 50, 5, 1, 0, 0], [2, 1, 3, 1, 100, 6, 1, 0, 0], [3, 1, 6, 1, 200, 7, 1, 0, 0],
                           [4, 2, 2, 1, 50, 6, 1, 0, 0], [5, 2, 6, 1, 100, 7, 1, 0, 0], [6, 2, 12, 1, 200, 5, 2, 0, 0]],
    'ConfSoundType': [[i, 'sound_%d.mp3' % i] for i in range(1, 165)],
    'ConfWeekLeiJiSign': [[d, 1, 50 * d] for d in range(1, 8)],  # g
    'ConfStarJam': [[1, 100], [2, 200], [3, 300]],  # g
    'ConfShare': [[i, '', [10 if i in (2, 3) else 0], [50], 'share_bg_%d' % i, ['share_%d' % i]] for i in range(1, 5)],  # g: win and 3-star shares pay diamonds
    'ConfProvince': [[100, 'province_100'], [200, 'province_200']],
    'ConfCity': [[101, 'city_101'], [102, 'city_102'], [201, 'city_201']],
    'ConfActivityShowOrClose': [[i, 'activity_%d' % i, 1] for i in range(1, 41)],
    'ConfCash': [[1, 'cash_1', 1, 100, 1, 100], [2, 'cash_2', 3, 500, 1, 50]],  # g
}
os.makedirs(os.path.join(HERE, 'data'), exist_ok=True)
LOADED = ['ConfActivity', 'ConfActReward', 'ConfGuildReward', 'ConfChannel', 'ConfDifficulty', 'ConfErrorCode',
          'ConfItem', 'ConfLanguage', 'ConfLevelInfo', 'ConfLevelShow', 'ConfLimiteActivity', 'ConfLimitedQuest',
          'ConfParam', 'ConfStageStarWorth', 'ConfTutorials', 'ConfUILocalization', 'ConfUnlockBg',
          'ConfBuildingFloor', 'ConfBuildingHuang', 'ConfBuildingZi', 'ConfAnimal', 'Conflose',
          'ConfStageFullStarAward', 'ConfStageStarAward', 'ConfSoundType', 'ConfStoryDrama', 'Confhandbook',
          'ConfWeekLeiJiSign', 'ConfStarJam', 'ConfShare', 'ConfCity', 'ConfProvince', 'ConfActivityShowOrClose',
          'ConfCash']
for cls in LOADED:
    asset, flag, cols = columns(cls)
    table(flag, asset, cols, rows.get(cls, none))

# ---- levels ----
def varint(v):
    v &= 0xffffffff
    out = b''
    while True:
        b = v & 0x7f; v >>= 7
        if v: out += bytes([b | 0x80])
        else: return out + bytes([b])

def rec(fields):  # fields: list indexed by slot; None = absent; int, ('l', [ints]), dict/rec bytes, list of recs
    flag, body = 0, b''
    for i, f in enumerate(fields):
        if f is None: continue
        flag |= 1 << i
        if isinstance(f, int): body += b'\x00' + varint(f)
        elif isinstance(f, tuple): body += b'\x01' + varint(len(f[1])) + b''.join(varint(x) for x in f[1])
        elif isinstance(f, bytes): body += b'\x02' + f
        else: body += b'\x03' + varint(len(f)) + b''.join(f)
    return varint(len(fields)) + varint(flag) + body

# TileId values (src/TileId.cs): 1..6 colours, 11 Group1, 31 Crate (1 layer), 32 CrateLayer1 (2 layers), 35 Balloon
GROUP1 = 11
# goal ItemTypes (TableDefine.cs ItemType): SolidColor1..6 = 12..17, Balloon 19, Crate 22

def level(n, rows, colours, moves, goals, stars):
    h, w = len(rows), len(rows[0].split())
    cells = []
    for y in range(h):  # y = 0 is the bottom row: the last text row
        for t in rows[h - 1 - y].split():
            cells.append(rec([rec([int(t)])]))
    group = rec([GROUP1, 100, 0, [rec([c, 25]) for c in colours], None, None, None, 1])
    data = rec([w, h, moves, [rec([t, c]) for t, c in goals], cells, [group], ('l', stars), 0, 1, 0, ('l', []), 0, 0])
    with open(os.path.join(HERE, '%d.txt' % n), 'wb') as f: f.write(data)

# Level 1: one colour-1 pair a row, none touching another, so taps on the pairs from the top row down
# (cells y*7+x: 44, 35, 33, 24, 14) win it whatever the refill brings.
PAIRS = ['2 3 1 1 4 2 3', '1 1 2 3 2 4 4', '3 4 4 2 3 1 1', '2 2 3 1 1 4 3',
         '1 1 4 2 3 2 4', '4 3 2 4 1 1 2', '3 4 1 1 2 3 3']
level(1, PAIRS, [1, 2, 3, 4], 20, [(12, 10)], [500, 1000, 1500])
# Level 2: its refill brings no red or blue, so the board's red and blue groups stay as they are; the
# envelope tutorial's blue triple is (3..5, 3).
level(2, ['2 2 3 3 2 2 3', '3 3 2 2 3 3 2', '2 2 3 2 2 1 3', '1 2 4 3 3 3 5',
          '3 3 2 2 1 2 2', '2 2 3 3 2 3 3', '3 3 4 2 2 4 1'], [1, 4, 5], 20, [(13, 15), (14, 15)], [800, 1600, 2400])
level(3, ['1 1 2 2 3 3 4', '4 4 1 1 2 2 3', '3 3 4 4 1 1 2', '2 2 3 3 4 4 1',
          '1 1 2 2 3 3 4', '31 31 31 31 31 31 31', '31 31 31 31 31 31 31'], [1, 2, 3, 4], 25, [(22, 14)], [800, 1600, 2400])
# Level 4: the nine yellows in the middle are the group the disco-ball guide looks for.
level(4, ['2 2 35 4 4 3 3', '3 35 4 1 1 1 5', '3 5 5 1 1 1 2', '4 4 35 1 1 1 2',
          '35 2 3 4 4 35 5', '2 2 35 3 3 4 4', '1 1 3 35 2 2 35'], [1, 2, 3, 4, 5], 20, [(19, 7), (12, 10)], [800, 1600, 2400])
# Level 5: neither colour 5 nor 6 is refilled; the crates under the bottom triples fall to two taps a side.
level(5, ['0 5 1 5 2 5 1 0', '3 5 2 5 3 5 4 3', '4 1 5 2 5 4 5 6', '6 3 5 4 5 1 5 6', '6 1 2 4 6 1 3 6',
          '6 3 3 1 4 6 6 1', '2 6 6 6 2 2 2 1', '0 32 32 31 31 32 32 0'], [1, 2, 3, 4], 6,
      [(22, 6), (17, 12)], [1000, 2000, 3000])
# Level 6: its refill brings no yellow; its five yellow triples take its five moves.
level(6, ['1 1 1 2 3 4 5', '2 3 4 1 1 1 6', '5 6 2 3 4 5 2', '1 1 1 4 5 6 3',
          '3 4 5 1 1 1 2', '6 2 3 5 6 4 5', '1 1 1 2 3 4 6'], [2, 3, 4, 5, 6], 5, [(12, 15)], [500, 1000, 1500])
# Levels 7-21, and 22 past MAX_ENTER_LEVEL (the hall's level button loads it): level 1's board with
# colour 1 swapped for the level's goal colour, which is refilled, so its pairs tapped from the top row
# down win it as level 1's do, whatever the refill and the pre-level boosters bring. Level 21's eight
# moves reach its booster-tip limit (moves / ITEM_IN_TIPS) after six, with five of its pairs still winning it.
for n in range(7, LEVELS + 2):
    g = (n - 1) % 4 + 1
    swap = {'1': str(g), str(g): '1'}
    level(n, [' '.join(swap.get(c, c) for c in r.split()) for r in PAIRS], [1, 2, 3, 4], 8 if n == LEVELS else 20,
          [(11 + g, 10)], [500, 1000, 1500])
