/*
 * Turns one server chat message into view data for the guild chat list. The text's prefix picks
 * the message kind, and prefixed kinds unpack colon-separated fields. Each kind also sets the row
 * height that the list uses to size its scroll content.
 */
using PUnion;

namespace IxroLia
{
    public class GuildChatMsgData
    {
        public long hashCode;
        public long userId;
        public string name;
        public string text;
        public long timeStamp;
        public int curLifeCount;
        public bool helped;
        public string skillName;
        public string skillLv;
        public float prefabHeight;
        public EChatType chatType = EChatType.None;

        public GuildChatMsgData(ChatMsg serverStruct)
        {
            hashCode = serverStruct.Hashcode;
            userId = serverStruct.UserId;
            name = serverStruct.Name;
            timeStamp = serverStruct.Timestamp;
            // For example "hp:true:3" gives helped true and curLifeCount 3. A field that fails to
            // parse leaves false or 0, and text stays null for this kind.
            if (serverStruct.Text.StartsWith("hp:"))
            {
                chatType = EChatType.Help;
                var texts = serverStruct.Text.Split(':');
                if (texts.Length > 1)
                    bool.TryParse(texts[1], out helped);
                if (texts.Length > 2)
                    int.TryParse(texts[2], out curLifeCount);
                prefabHeight = 173.84f;
            }
            else if (serverStruct.Text.StartsWith("jn:"))
            {
                chatType = EChatType.Join;
                prefabHeight = 38f;
            }
            else if (serverStruct.Text.StartsWith("lv:"))
            {
                chatType = EChatType.Leave;
                prefabHeight = 38f;
            }
            else if (serverStruct.Text.StartsWith("sk:"))
            {
                chatType = EChatType.SkillUp;
                var texts = serverStruct.Text.Split(':');
                skillName = texts.Length > 1 ? texts[1] : string.Empty;
                skillLv = texts.Length > 2 ? texts[2] : string.Empty;
                prefabHeight = 38;
            }
            else
            {
                chatType = EChatType.Chat;
                text = serverStruct.Text;
                // Height grows by 28 for each full 14 characters, using integer division: a
                // 30-character message gives 138 + 28 * 2 = 194.
                prefabHeight = 138 + 28 * (serverStruct.Text.Length / 14);
            }
        }

        public bool IsSelf()
        {
            // Compares the numeric id, as text, against the cached user's id.
            return userId.ToString().Equals(DBCache.Inst.user.UserId);
        }

        public enum EChatType
        {
            None,
            Chat,
            Help,
            Join,
            Leave,
            SkillUp
        }
    }
}
