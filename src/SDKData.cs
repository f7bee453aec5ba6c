/*
	purpose:	
				sdk相关数据，使用持久化存储
*/

using UnityEngine;

namespace IxroLia
{
public class SDKData{
    public bool sdkLogining;
    public int SwitchType;
    public bool sdkLogined;

    /// <summary>
    /// 0x08 shifted left by 24 bits gives 0x08000000, which is 134217728.
    /// </summary>
    public int startId = (0x08) << (3 * 8);//整数的起始数字(第四个字节)
    private const string Key_SDKUserId = "KuaiSDKUserId";
    private string sdkUserId;
    private const string Key_SDKToken = "KuaiSDKToken";
    private string sdkToken;

    /// <summary>
    /// The static instance is built when the type first initializes, and its constructor reads the
    /// stored token and user id from PlayerPrefs.
    /// </summary>
    private static SDKData _instance = new SDKData();

    public SDKData()
    {
        LoadSDKToken();
        LoadSDKUserId();
    }

    public static SDKData Instance
    {
        get{
            return _instance;
        }
    }

    //--------------------------uid-----------------------------------
    private void LoadSDKUserId()
    {
        // If nothing has been stored under the key, the user id reads back as "-1". The token
        // behaves the same way.
        sdkUserId = PlayerPrefs.GetString(Key_SDKUserId, "-1");
    }

    private void SaveSDKUserId()
    {
        PlayerPrefs.SetString(Key_SDKUserId, sdkUserId);
    }

    //--------------------------token-----------------------------------
    private void LoadSDKToken()
    {
        sdkToken = PlayerPrefs.GetString(Key_SDKToken, "-1");
    }

    private void SaveSDKToken()
    {
        PlayerPrefs.SetString(Key_SDKToken, sdkToken);
    }

    //-------------------------------------------------------

    public string SDKUserId
    {
        get{
            return sdkUserId;
        }
        // Each assignment writes straight to PlayerPrefs, so the value is read back by the next
        // SDKData that is constructed.
        set{
            sdkUserId = value;
            SaveSDKUserId();
        }
    }

    public string SDKToken
    {
        get{
            return sdkToken;
        }
        set{
            sdkToken = value;
            SaveSDKToken();
        }
    }
}
}
