/*
 * Holds string codes for tutorial types and UI operation reports. An operation is described by a
 * target kind (button, item icon or panel) plus an action code from the class that matches that
 * kind.
 */
namespace IxroLia
{
    public class ESDKTutorialType{
        public const string Level = "Level";
        public const string XFunYellowStar = "XFunYellowStar";//小马伽娄教程用
        public const string XFunZiStar = "XFunZiStar";//小马伽娄教程用
        public const string Guild_Join = "GuildJoin";
        public const string Guild_Create = "GuildCreate";
        public const string SendInfiniteLife = "SendInfiniteLife";
    }

    public class EOperateType
    {
        public const string button = "button";
        public const string itemIcon = "itemIcon";
        public const string panel = "panel";
    }

    /// <summary>
    /// Action codes are short numeric strings that are reused across classes: Clicked, Selected and
    /// Open are all "1". A code therefore means something only together with its operate type.
    /// </summary>
    public class EOperateTypeButtonAction
    {
        public const string Clicked = "1";
    }

    public class EOperateTypeItemAction
    {
        public const string Selected = "1";
        public const string UnSelected = "2";
    }
    public class EOperateTypePanelAction
    {
        public const string Open = "1";
        public const string Closed = "2";
    }
}
