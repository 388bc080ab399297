/*
 * Plain data for one daqiang: the shooter's index plus lists of target indices and their points.
 */
using System.Collections.Generic;

//打枪数据
public class Daqiang
{
	public byte dqplayindex;                                //打枪的玩家
	public List<byte> bdqplayindex = new List<byte>();      //被打枪的玩家
	public List<int> ewzfdians = new List<int>();           //每个被打玩家的点数
}
