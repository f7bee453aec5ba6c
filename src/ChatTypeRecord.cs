/*
 * Wraps one chat bubble's name, time and text views found under the given root. Refresh wraps the
 * text into fixed-width lines and sizes the text and background rects to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ChatTypeRecord
    {
        public const int LINE_MAX_TEXT_COUNT = 14;
        private const string NEW_LINE = "\n";

        public const int BG_ADD_WIDTH = 50;
        public const int BG_ADD_HEIGHT = 50;
        public const int TEXT_ADD_SIZE = 18;

        public GameObject Root;
        public Text Name;
        public Text ChatContent;
        public Text Time;
        public RectTransform bgRect;
        public RectTransform ChatContentRect;
        /// <summary>
        /// Read once from the prefab and used as the height of each text line.
        /// </summary>
        int fontSize;
        public ChatTypeRecord(GameObject root)
        {

            Root = root;
            Name = root.transform.Find("bg/name").GetComponent<Text>();
            Time = root.transform.Find("bg/time").GetComponent<Text>();
            ChatContent = root.transform.Find("bg/des").GetComponent<Text>();
            bgRect = root.transform.Find("bg").GetComponent<RectTransform>();
            ChatContentRect = root.transform.Find("bg/des").GetComponent<RectTransform>();

            fontSize = ChatContent.fontSize;

        }

        public void Refresh(string name, string text, long time)
        {
            Name.text = name;
            Time.text = UITool.FormatTime4Guild(time / 1000);

            // Example: 30 characters give wholeLine 2. Newlines go in at index 14, then at 14*2+1
            // = 29, which places breaks after the 14th and 28th original characters. With fontSize
            // 24, bgHeight = 50 + 3*24 = 122 and chatHeight = 18 + 72 = 90. Exactly 28 characters
            // also gives wholeLine 2, puts a trailing newline at the end, and counts three lines.
            int wholeLine = text.Length / LINE_MAX_TEXT_COUNT;
            for (int i = 0; i < wholeLine; ++i)
            {
                int insertIndex = LINE_MAX_TEXT_COUNT * (i + 1) + i * NEW_LINE.Length;
                text = text.Insert(insertIndex, NEW_LINE);
            }

            int bgHeight = (50 + (wholeLine + 1) * fontSize);
            int chatHeight = (TEXT_ADD_SIZE + (wholeLine + 1) * fontSize);

            ChatContent.text = text;
            // The width follows the text's preferred width after wrapping, and the background adds
            // BG_ADD_WIDTH on top of it.
            ChatContentRect.sizeDelta =new Vector2(ChatContent.preferredWidth, chatHeight);
            bgRect.sizeDelta = new Vector2(ChatContentRect.sizeDelta.x + BG_ADD_WIDTH, bgHeight);
        }

        public void RefreshTime(long time)
        {
            Time.text = UITool.FormatTime4Guild(time/1000);
        }
    }
}
