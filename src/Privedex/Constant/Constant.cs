/*
 * Holds the shared coin costs and the score for each target hit.
 */
namespace Privedex.Constant
{
    public class Constant
    {
        public static int STAR_CASH = 5;//开始游戏 金币花销
        public static int BULLET_CASH = 1;//子弹金币的花销
        public static int SCORE_CASH = 10;//抛射物加的得分
    }
}
