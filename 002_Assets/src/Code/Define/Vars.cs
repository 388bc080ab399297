/*
 * Declares callback delegates for registration results, image loads, match selection and card
 * events, plus enums for registration method and sound category.
 */
using ClientSocket;
using UnityEngine;

public delegate void RegistResult(Reg_Type regtype, int result);

public delegate void RegistPhoneCodeResult(Reg_Type regtype, int result, string userid, string phoneCode);

public delegate void LoadImgFinish(GameAwards award);

public delegate void matchWitchOnClick(GameMatchInfo match);


public delegate void paiEvent(Pk pk);

/// <summary>
/// Values start at 1, so a default zero Reg_Type matches no named method.
/// </summary>
public enum Reg_Type
{
    /// <summary>
    /// 手机号注册
    /// </summary>
    REG_PHONE = 1,

    /// <summary>
    /// 邮箱注册
    /// </summary>
    REG_EMAIL = 2,

}

//枚举声音类型
public enum SoundType
{
    backSound = 0,
    deskSound = 1,
    majiangSound = 2,
    effectSound = 3,
    uiSound = 4,
    playerSound = 5,
    chatSound = 6,
}
