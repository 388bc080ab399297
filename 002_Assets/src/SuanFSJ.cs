/*
 * Plain data for one score result: playindex, win, defen and coin.
 */
namespace Pojo
{
	//算分数据
	public class SuanFSJ
	{
		public byte playindex;
		public byte win;
		public int defen;
		public long coin;
	}
}
