/*
 * Byte constants for the game protocol. CMD.GAME is the main command number, GAME lists its
 * sub-commands, GAME_PROG holds the ready states stored in Player.State and BACK_GAME_HALL holds
 * the steps for returning to the hall.
 */
namespace Pojo
{
	//游戏消息号
	public class MessageConst
	{
		public static class CMD
		{
			public const byte GAME = 4;
		}

		public static class GAME
		{
			public const byte PlayerReady = 1;      //准备
			public const byte InitPaiRule = 10;     //发牌
			public const byte CallOper = 11;        //理牌
			public const byte CallResult = 12;
			public const byte CheckPai = 21;        //出牌
			public const byte RenzhengReq = 40;
			public const byte RenzhengResp = 41;
			public const byte PaiShow = 49;         //亮牌
			public const byte PaiResult = 50;       //比牌
			public const byte OperDaqiang = 51;     //打枪
			public const byte OperDaqiang_Resp = 52;//算分
			public const byte Reconnect = 60;       //断线重连
			public const byte BackGameHall = 100;
		}

		//4_1 准备状态, 即 Player.State
		public static class GAME_PROG
		{
			public const byte READY = 1;    //未准备
			public const byte OK = 2;       //已准备
		}

		public static class BACK_GAME_HALL
		{
			public const byte Ques = 1;     //服务器询问
			public const byte QuesOk = 2;   //可以回到大厅
		}
	}
}
