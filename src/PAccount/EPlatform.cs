/*
 * Numbers client platforms; values jump from 7 to 10, leaving 8 and 9 unassigned.
 */
namespace PAccount
{
    public enum EPlatform
    {
        UnknowPlatform = 0,
        AndroidPhone = 1,
        AndroidPad = 2,
        Iphone = 3,
        Ipad = 4,
        WindowsPc = 5,
        AndroidH5 = 6,
        IphoneH5 = 7,
        PcWeb = 10,
    }
}
