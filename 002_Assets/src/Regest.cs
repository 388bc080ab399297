/*
 * Talks to the account web endpoints named in GameConfig by posting WWWForm requests from
 * coroutines, and reports numeric results through RegistResult or RegistPhoneCodeResult callbacks.
 * It also checks account, password and nick strings locally. Most requests carry an skey, built by
 * joining some of the form values into one string and passing it through
 * MessageDate.JalrevexPwdMd5. Apart from GetPhoneYZM, which starts its own coroutine, the IE
 * methods return IEnumerators that the caller must run with StartCoroutine. Replies are read as
 * trimmed text and mapped to codes, with -1 for anything not recognized.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Text;
using System.Collections;
public class Regest
{

    /// <summary>
    /// Registers an account and calls callBack once with a result code, when callBack is set. Phone
    /// registration first asks REG_GET_PHONE_URL with opt 0 and goes on only when the reply echoes
    /// the entered code and phone number. Replies "0", "1" and "2" become 100 to 102, a mismatched
    /// 18-character reply becomes 103, and anything else leaves -1 without registering. Other types
    /// skip straight to the REG_URL post, whose replies "0" to "5" pass through unchanged.
    /// </summary>
    public static IEnumerator IERegistUser(Reg_Type reg_type,string userid, string pwd, string nick,int sp, int sex, int headid,string Yzm,RegistResult callBack)
    {
        bool IsOk = false;
        int Result = -1;
        WWW www;
        string ret;
        if (reg_type == Reg_Type.REG_PHONE)
        {
            WWWForm form = new WWWForm();
            string skey = userid + sp + "0";
            skey = MessageDate.JalrevexPwdMd5(skey);
            form.AddField("tel", userid);
            form.AddField("sp", sp);
            form.AddField("opt", 0);
            form.AddField("skey", skey);

            www = new WWW(GameConfig.REG_GET_PHONE_URL, form);
            yield return www;
           
            ret = www.text.Trim();
           
            switch (ret)
            {
                case "0":
                    Result = 100;
                    break;
                case "1":
                    Result = 101;
                    break;
                case "2":
                    Result = 102;
                    break;
                default:
                    // An 18-character reply is split into 6 code characters, one skipped character
                    // at index 6, and the last 11 characters, which are compared with the phone
                    // number.
                    if (ret.Length == 18)
                    {
                        string yzm = ret.Substring(0, 6);
                        string tmpSHouji = ret.Substring(7, ret.Length - 7);
                        if (yzm == Yzm && userid == tmpSHouji)
                        {
                            IsOk = true;
                        }
                        else
                        {
                            Result = 103;
                        }
                    }
                    break;
            }
        }
        else
        {
            IsOk = true;
        }
        if (IsOk)
        {
            WWWForm form2 = new WWWForm();
            // Only the transformed password is posted. skey2 is built from that same transformed
            // value, and changing the order or the set of its joined parts changes the key.
            string md5pwd = MessageDate.JalrevexPwdMd5(pwd);
            nick = str2utf8(nick);
            string skey2 = userid + sp + md5pwd + sex + headid;
            skey2 = MessageDate.JalrevexPwdMd5(skey2);
            form2.AddField("uname", userid);
            form2.AddField("nick", nick);
            form2.AddField("sp", sp);
            form2.AddField("pwd", md5pwd);
            form2.AddField("sex", sex);
            form2.AddField("head", headid);
            form2.AddField("skey", skey2);
            www = null;
            www = new WWW(GameConfig.REG_URL, form2);
            yield return www;
            ret = www.text.Trim();
            if (ret != string.Empty)
            {
                switch (ret)
                {
                    case "0":
                        Result = 0;
                        break;
                    case "1":
                        Result = 1;
                        break;
                    case "2":
                        Result = 2;
                        break;
                    case "3":
                        Result = 3;
                        break;
                    case "4":
                        Result = 4;
                        break;
                    case "5":
                        Result = 5;
                        break;

                }
            }
        }
        if (callBack != null)
        {
            callBack.Invoke(reg_type,Result);
        }
    }
    /// <summary>
    /// Posts the account name with sp and an skey built from userid + sp, then reports replies "0"
    /// to "3" as they are and -1 for anything else.
    /// </summary>
    public static IEnumerator IEcheck_user_is_Exist(Reg_Type reg_type,MonoBehaviour monBhv,string userid,int sp, RegistResult callBack)
    {
        int  Result=-1;
        WWWForm form = new WWWForm();
        string skey = userid + sp;
        skey = MessageDate.JalrevexPwdMd5(skey);
        form.AddField("uname", userid);
        form.AddField("sp", sp);
        form.AddField("skey", skey);
        WWW www = new WWW(GameConfig.REG_CHECK_USERID_URL, form);
        yield return www;
        string ret = www.text.Trim();
        if (ret != string.Empty)
        {
            switch (ret)
            {
                case "0":
                    Result = 0;
                    break;
                case "1":
                    Result = 1;
                    break;
                case "2":
                    Result = 2;
                    break;
                case "3":
                    Result = 3;
                    break;
            }
        }
        if (callBack != null)
        {
            callBack.Invoke(reg_type,Result);
        }
    }
    //请求手机验证码，TYPE type=0为注册获取验证码,type=1为忘记密码找回密码时获得验证码
    public static void GetPhoneYZM(MonoBehaviour monBhv, string userid,int type, RegistPhoneCodeResult callBack)
    {
         
        // The coroutine runs on monBhv, so it ends if that object is destroyed before the reply
        // arrives.
        monBhv.StartCoroutine(IeSetPhoneYZM(userid,type,callBack));
    }
 
    //请求手机验证码，TYPE
    public static IEnumerator IeSetPhoneYZM(string userid,int type, RegistPhoneCodeResult callBack)
    {
        // sp is fixed to "0" and goes into the skey as userid + "0" + type. Success needs an
        // 18-character reply whose last 11 characters equal userid; then callBack gets 0 with the
        // phone number and the 6-character code. Every other outcome gets -1 with empty strings.
        string sp = "0";
        WWWForm form = new WWWForm();
        string skey = userid + sp+type.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        form.AddField("tel", userid);
        form.AddField("sp", sp);
        form.AddField("opt",type);
        form.AddField("skey", skey);
        WWW www = new WWW(GameConfig.REG_GET_PHONE_URL, form);
        yield return www;
        string ret = www.text.Trim();
        if (ret.Length == 18)
        {
            string yzm = ret.Substring(0, 6);
            string tmpSHouji = ret.Substring(7, ret.Length - 7);
            if (userid == tmpSHouji)
            {
                if (callBack != null)
                {
                    callBack.Invoke(Reg_Type.REG_PHONE, 0, tmpSHouji, yzm);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack.Invoke(Reg_Type.REG_PHONE, -1, string.Empty, string.Empty);
                }
            }
        }
        else
        {
            if (callBack != null)
            {
                callBack.Invoke(Reg_Type.REG_PHONE, -1, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Posts only the nick, with no sp or skey, and maps replies "0", "1", "4" and "5"; any other
    /// reply, including "2" and "3", gives -1.
    /// </summary>
    public static IEnumerator IEcheck_nick_is_Exist(Reg_Type regType,string nick, int sp, RegistResult callBack)
    {
        int Result = -1;
        WWWForm form = new WWWForm();
        nick = str2utf8(nick);
        form.AddField("nick", nick);

        WWW www = new WWW(GameConfig.REG_CHECK_NICK_URL, form);
        yield return www;
        string ret = www.text.Trim();
        if (ret != string.Empty)
        {
            switch (ret)
            {
                case "0":
                    Result = 0;
                    break;
                case "1":
                    Result = 1;
                    break;
              
                case "4":
                    Result = 4;
                    break;
                case "5":
                    Result = 5;
                    break;
            }
        }
        if (callBack != null)
        {
            callBack.Invoke(regType, Result);
        }
    }
    /// <summary>
    /// Updates sex and head for an existing account. result is 0 only for a trimmed "0" reply, and
    /// -1 for any other reply or if reading the text throws. The callback always reports
    /// Reg_Type.REG_EMAIL, whatever kind of account it is.
    /// </summary>
    public static IEnumerator IESetSexAndHead(string userid, int sp, int sex, int head,string nick,string pwd, RegistResult callBack)
    {
        int result = 0;
        WWWForm form = new WWWForm();
        string skey = userid + sp + sex + head;
        skey = MessageDate.JalrevexPwdMd5(skey);
        form.AddField("uname", userid);
        form.AddField("sp", sp);
        form.AddField("sex", sex);
        form.AddField("head", head);
        form.AddField("skey", skey);
        WWW www = new WWW(GameConfig.REG_UPDATE_URL, form);
        yield return www;
        try
        {
            if (www.text.Trim() != "0") result = -1;
        }
        catch (System.Exception)
        {
            result = -1;
        }
   
        callBack(Reg_Type.REG_EMAIL, result);
    }
    //return 0 可以，1错误长度，2 格式错误
     public static int check_userid_str_isphone(string userid)
    {
        //11位。头2位。139。138，137，136，135
        if (userid.Length < 5 || userid.Length > 30)
        {
            return 1;
        }
        if (userid.IndexOf(" ") > 0)
        {
            return 2;
        }
        // Accepts 11 digits starting with 13, 14, 15 or 18. A space at index 0 gets past the
        // IndexOf check above but then fails this anchored pattern.
        string pattern = @"^(13([0-9])|14([0-9])|15([0-9])|18([0-9]))\d{8}$"; 
        Regex regex = new Regex(pattern);
        if (regex.IsMatch(userid))
        {
            return 0;
        }
        return 2;
    }
    public static int check_userid_str_isemail(string userid)
    {
        if (userid.Length < 5 || userid.Length > 30)
        {
            return 1;
        }
        if (userid.IndexOf(" ") > 0)
        {
            return 2;
        }
        string pattern = @"\w{1,}@\w{1,}\.\w{1,}"; 
        Regex regex = new Regex(pattern);
        if (regex.IsMatch(userid))
        {
            return 0;
        }
        return 2;
    }
    //return 0 可以，1错误长度，2 格式错误
    public static int check_is_pwd(string pwd)
    {
        // Only 6 to 20 characters pass; the anchored pattern below then allows word characters
        // only, so "abc 1234" fails with 2.
        if (pwd.Length < 6 || pwd.Length > 20)
        {
            return 1;
        }
        if (pwd.IndexOf(" ") > 0)
        {
            return 2;
        }
        string pattern = @"^\w{6,20}$"; ///以字母或者数字
        Regex regex = new Regex(pattern);
        if (regex.IsMatch(pwd))
        {
            return 0;
        }
        return 2;
    }
    //return 0 可以，1错误长度，2 格式错误，包括首字符为数字情况
    public static int check_nick_str(string nick)
    {
        // Counts UTF-8 bytes, not characters, so 5 to 15 bytes pass: five 3-byte characters (15
        // bytes) pass, and six (18 bytes) fail with 1. Because at least 5 bytes are required, nick
        // is never empty when nick[0] is read.
        int strLen = System.Text.Encoding.GetEncoding("utf-8").GetBytes(nick).Length;
        if (strLen > 15 || strLen <5)
        {
            return 1;
        }
        if (nick.IndexOf(" ") > 0)
        {
            return 2;
        }
        if (nick[0] >= '0' && nick[0] <= '9')
        {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Encodes to UTF-8 bytes and decodes them again with Encoding.UTF8, which gives back the same
    /// text for any string without unpaired surrogates.
    /// </summary>
    static string str2utf8(string str)
    {
        byte[] bytes = System.Text.Encoding.GetEncoding("utf-8").GetBytes(str);//转为字节数组
        return Encoding.UTF8.GetString(bytes);
    } 
}
