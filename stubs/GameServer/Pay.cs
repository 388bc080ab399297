// Stands in for billing's payment page (GameConfig.URL_InputMoney): it checks the signed order and answers that it is
// not paid. Billing here never credits a payment (only a test marks one paid: GameConn.MarkPaid).
using System;
using System.Collections.Specialized;

static class Pay
{
    const string Key = "YOUR_INPUT_MONEY_KEY";     // GameSDK.GetInputMoneyKey 的密钥

    // userid, sp, money, key, gameid -> "unpaid"; 签名不对, 没有这个帐号, 不是套餐的金额 -> "1"
    public static byte[] InputMoney(NameValueCollection f)
    {
        string id = f["userid"], money = f["money"];
        bool ok = f["key"] == MessageDate.JalrevexPwdMd5(id + f["sp"] + money + Key) && Accounts.Find(id) != null
            && Array.Exists(LoginConn.Packages, p => p[0].ToString() == money);
        return Web.Text(ok ? "unpaid" : "1");
    }
}
