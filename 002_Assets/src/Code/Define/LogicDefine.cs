using UnityEngine;

//牌型
public enum PaiType
{
    PAIX_NULL,

    PAIX_SANP,//散牌
    PAIX_YID,//一对

    PAIX_LIANGD,//两对
    PAIX_SANT,//散条（三条）
    PAIX_SUNZ,//顺子

    PAIX_TONGH,//同花
    PAIX_HUL,//葫芦
    PAIX_SHIT,//四条（炸弹）

    PAIX_TONGHS,//同花顺
    PAIX_WUX,//五小牌
}

//牌型检查类型
public enum PaiCheckType
{
    No_check = 0,
    TD_check = 1,  //同花
    ZD_check = 2,  //炸弹
    WD_check = 3,  //五带
    TIM_check = 5,//同花顺
}
