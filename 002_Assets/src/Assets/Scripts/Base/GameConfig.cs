// 游戏配置: 所有地址指向本机
public static class GameConfig
{
    /// <summary>
    /// Every URL below is concatenated from this constant at compile time, so changing it moves all
    /// web endpoints together; the login addresses are separate literals and have to be changed on
    /// their own.
    /// </summary>
    const string WebHost = "http://127.0.0.1:4080";

    public static int GameId = 13;
    public static int VersionId = 1;
    public static int GameCurrSP = 0;
    public static string GameName = "十三水";
    public static int Cost_PlayGame = 0; // 登录时由服务器下发
    public static string LogoResPath = "logo.unity3d";

    /// <summary>
    /// LoginIPBak has the same shape; each list holds a single entry here.
    /// </summary>
    public static string[] LoginIP = { "127.0.0.1" };
    public static string[] LoginIPBak = { "127.0.0.1" };

    /// <summary>
    /// HallResHelper picks one entry at random per download and appends the asset path, so each
    /// entry has to end with '/'.
    /// </summary>
    public static string[] URLSP_Head = { WebHost + "/" };
    public static string URL_InputMoney = WebHost + "/pay/inputmoney";
    public static string URL_UpdateVer = WebHost + "/update";
    public static string URL_FindPassword = WebHost + "/findpwd";

    public static string REG_URL = WebHost + "/reg/regist";
    public static string REG_CHECK_USERID_URL = WebHost + "/reg/check_userid";
    public static string REG_CHECK_NICK_URL = WebHost + "/reg/check_nick";
    public static string REG_GET_PHONE_URL = WebHost + "/reg/get_phone_code";
    public static string REG_UPDATE_URL = WebHost + "/reg/update";

    public static string[] UrlGetPrizeInfo = { WebHost + "/prize/" }; // + sp + ".xml"
    public static string[] UrlGetPrizeConvert = { WebHost + "/prize/convert" };
    public static string[] UrlGetUserInfo = { WebHost + "/prize/userinfo" };

    // 语音编号 [0 男 | 1 女, Siteid % 4]
    public static int[,] PlayerSoundIndex = { { 1, 2, 1, 2 }, { 3, 4, 3, 4 } };

    public static void InitGameConfig()
    {
    }
}
