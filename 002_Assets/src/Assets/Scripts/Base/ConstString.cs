/*
 * Holds the hall's fixed display text in static fields. The coin, scale, level and prize-category
 * arrays and the chat phrase list stay null until Init builds them. The match-rule and Constring
 * texts are set by field initializers as soon as the class is first touched. Other code indexes
 * these arrays directly, as UIFrmPrize does with CoinName, so Init has to run before any such
 * lookup.
 */
using System.Collections.Generic;

// 大厅文字
public static class ConstString
{
    public static string[] CoinName;      // 下标 = 币种
    public static string[] coinScale;     // 下标 = 10 的次方
    public static string[] LevelName;     // VIP 等级段 (每段 5 星)
    public static string[] AwardTypeName; // 奖品分类 ptype 1..3
    public static DuanYuInfo DuanYuList;  // 聊天短语

    /// <summary>
    /// Reassigns every array and builds a new phrase list on each call, so calling it twice
    /// replaces entries rather than duplicating them.
    /// </summary>
    public static void Init()
    {
        // Eight names at indices 0..7; UIFrmPrize reads index 5 for achievement rewards.
        CoinName = new string[] { "金币", "银币", "存款", "元宝", "积分", "奖券", "经验", "魅力" };
        // Nine units for the powers 0 through 8, so index 4 is the unit for 10,000.
        coinScale = new string[] { "", "十", "百", "千", "万", "十万", "百万", "千万", "亿" };
        // Six tier names; UIFrmPlayerInfo draws the stars within a tier as level % 5 + 1.
        LevelName = new string[] { "炼气", "筑基", "结丹", "元婴", "化神", "渡劫" };
        // Indices 0..2 hold categories 1..3, so a ptype has to have 1 subtracted before lookup.
        AwardTypeName = new string[] { "虚拟奖品", "话费充值", "实物奖品" };

        // Order matters: a phrase's position decides its sound number below.
        string[] duanyu = {
            "大家好，很高兴见到各位！",
            "快点吧，我等到花儿都谢了。",
            "你的牌打得也太好了！",
            "不要走，决战到天亮！",
            "又断线了，网络怎么这么差。",
            "不好意思，我要离开一会。",
            "交个朋友吧！",
            "下次再玩吧，我要走了。",
        };
        // A fresh DuanYuInfo on each call drops any phrases that were added to the old one.
        DuanYuList = new DuanYuInfo();
        for (int i = 0; i < duanyu.Length; i++)
        {
            DuanYu dy = new DuanYu();
            dy.duanyu = duanyu[i];
            // The first phrase gets "1" and the eighth gets "8"; each text and its sound file stay
            // paired only while this order is kept.
            dy.duanyuSound = (i + 1).ToString(); // 语音 <SoundID>_3_<duanyuSound>
            DuanYuList.duanyu.Add(dy);
        }
    }

    /// <summary>
    /// Gives the phrase list a single owning object; the list starts empty and Init appends to it.
    /// </summary>
    public class DuanYuInfo
    {
        /// <summary>
        /// Created inline, so Add works on a new DuanYuInfo without further setup.
        /// </summary>
        public List<DuanYu> duanyu = new List<DuanYu>();
    }

    public class DuanYu
    {
        /// <summary>
        /// Text shown in chat; duanyuSound holds the number that picks the voice clip, kept as a
        /// string.
        /// </summary>
        public string duanyu;
        public string duanyuSound;
    }

    /// <summary>
    /// The field names end in 2, 3 and 4, the same numbers as the GameMatchType values.
    /// </summary>
    public static class matchRule
    {
        public static string matchType2 = "在比赛房间内对局，按积分排名发奖。";
        public static string matchType3 = "定时开赛，报名后准时参赛，按积分排名发奖。";
        public static string matchType4 = "报名人满即开赛，按积分排名发奖。";
    }

    /// <summary>
    /// These are plain static fields, not const or readonly, so any code may overwrite a message at
    /// run time. Entries containing * leave a spot for callers to fill in, the same marker that
    /// other templates here replace with string.Replace.
    /// </summary>
    public static class Constring
    {
        // 注册
        public static string RegTip2 = "获取验证码失败，请稍后再试";
        public static string RegTip3 = "验证码已发送，请查收短信";
        public static string RegTip5 = "手机号码格式不正确";
        public static string RegTip6 = "邮箱格式不正确";
        public static string RegTip7 = "该手机号码已被注册";
        public static string RegTip8 = "帐号长度不正确";
        public static string RegTip9 = "昵称不能含空格，不能以数字开头";
        public static string RegTip10 = "昵称长度应为5-15个字节";
        public static string RegTip11 = "密码长度应为6-20位";
        public static string RegTip12 = "两次输入的密码不一致";
        public static string RegTip13 = "验证码错误";
        public static string RegTip14 = "数据校验失败，请重试";
        public static string RegTip16 = "该邮箱已被注册";
        public static string RegTip17 = "该昵称已被使用";
        public static string RegTip18 = "昵称含有非法字符";
        public static string RegTip19 = "网络连接失败，请稍后再试";
        public static string RegTip21 = "密码只能由字母、数字或下划线组成";
        // 登录
        public static string strLoginTip2 = "请输入帐号";
        public static string strLoginTip3 = "请输入密码";
        public static string strLoginTip4 = "帐号格式不正确";
        public static string strLoginTip5 = "密码格式不正确";
        public static string strLoginTip6 = "正在登录...";
        public static string strLoginTip7 = "帐号已在别处登录，正在重新登录...";
        public static string strLoginTip8 = "帐号或密码错误";
        public static string strLoginTip13 = "该帐号已在别处登录，是否强制登录？";
        public static string strTipExitApp = "确定要退出游戏吗？";
        // 房间
        public static string strRoomTip1 = "试玩帐号金币不足，请注册正式帐号";
        public static string strRoomTip2 = "金币不足，可从保险箱取出金币或充值";
        public static string strRoomTip3 = "金币不足，可用奖券兑换金币或充值";
        public static string strRoomTip7 = "您没有奖券可兑换";
        public static string strRoomTip8 = "游戏中不能切换房间";
        public static string strRoomTip9 = "金币不足，可从保险箱取出金币";
        public static string strRoomTip10 = "金币不足，可用奖券兑换金币";
        public static string strRoomEnterFalse = "您不满足进入该房间的条件";
        public static string strRoomInGameEnterFalse = "游戏中不能进入其他房间";
        public static string strRoomCreateFalse = "您不满足在该房间创建桌子的条件";
        public static string strRoomInGameCreateFalse = "游戏中不能创建桌子";
        public static string strDijin = "底金";
        public static string strJin = "金";
        public static string strHuiYuan = "级会员";
        public static string strYiShang = "以上";
        // 保险箱
        public static string strSafeBoxTip1 = "取款成功";
        public static string strSafeBoxTip2 = "取款金额超出保险箱余额";
        public static string strSafeBoxTip3 = "请输入正确的取款金额";
        public static string strSafeBoxTip4 = "存款成功";
        public static string strSafeBoxTip5 = "存款失败，金币不足";
        public static string strSafeBoxTip6 = "请输入正确的存款金额";
        public static string strSafeBoxTip7 = "存款金额超出身上的金币";
        /// <summary>
        /// The * stands for the required multiple.
        /// </summary>
        public static string strSafeBoxTip13 = "存款金额须为*的整数倍";
        public static string strSafeBoxTip14 = "试玩帐号不能使用保险箱";
        public static string strSafeBoxTip15 = "暂时不能使用保险箱";
        public static string strSafeBoxTip16 = "每次取款不能少于50万";
        // 奖品
        public static string strAwardTip1 = "请正确输入两次相同的手机号码";
        public static string strAwardTip2 = "请正确输入两次相同的QQ号码";
        public static string strAwardTip3 = "请填写完整的收货信息";
        public static string strAwardTip4 = "您的*不足，不能兑换";
        public static string strAwardTip5 = "请输入正确的姓名";
        public static string strAwardTip6 = "请输入正确的手机号码";
        public static string strAwardTip7 = "请输入详细的收货地址";
        public static string strAwardTip8 = "请输入正确的邮编";
        public static string strAwardTip9 = "兑换成功";
        public static string strAwardTip10 = "兑换失败，请稍后再试";
        public static string strAwardTip11 = "兑换成功，奖品将尽快寄出";
        public static string strMianFei = "免费";
        // 掉落金币
        public static string strMoneyTooBig = "金额过大";
        public static string strMoneyErr = "请正确输入两次相同的金额";
        public static string strCheckErr = "验证码错误";
        public static string strNoId = "该编号不存在";
        public static string strCheckTimeTooShort = "查询太频繁，请稍后再试";
        public static string strIdErr = "请输入正确的编号";
        // 比赛
        public static string strMatchTip10 = "您的报名费不足";
        public static string strMatchTip11 = "游戏中不能报名其他比赛";
        public static string strMatchTip12 = "已经开始，请进入比赛";
        public static string strMatchTip13 = "您不满足该比赛的参赛条件";
        public static string strMatchTip16 = "即将开始";
        public static string strMatchTip17 = "该比赛已停止报名";
        public static string strJinRuBiSai = "进入比赛";
        public static string strBaoMingBiSai = "报名比赛";
        public static string strGuanJun = "冠军";
        public static string strYaJun = "亚军";
        public static string strJiJun = "季军";
        public static string strMing = "名";
        // 聊天
        public static string strChatTip1 = "[系统]";
        public static string strChatTip2 = "[广播]";
        public static string strChatTip3 = "您的等级不足，不能在此频道发言";
        public static string strCongzhiOK = "充值成功，请查收";
        // 充值
        public static string strInputDesc1 = "新手首选";
        public static string strInputDesc2 = "超值推荐";
        public static string strInputDesc3 = "热门选择";
        public static string strInputDesc4 = "豪华礼包";
        public static string strInputDesc5 = "尊贵礼包";
        public static string strInputDesc6 = "至尊礼包";
        public static string strJiaSong = "加送";
        public static string strXing = "星";
        public static string strXunZhang = "勋章";
        public static string strYuan = "元";
        // 时间
        public static string strJinTian = "今天";
        public static string strMingTian = "明天";
        public static string strXiaoShi = "小时";
        public static string strFen = "分";
        public static string strMiao = "秒";
        // 设置
        public static string strSoundON = "开启音效";
        public static string strSoundOFF = "关闭音效";
        public static string strMusicON = "开启音乐";
        public static string strMusicOFF = "关闭音乐";
    }
}
