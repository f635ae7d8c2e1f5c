/*
 * Returns the time from DateTime2 to DateTime1 in whole seconds, hours or days, worked out from
 * the tick difference.
 */
using System;
namespace Privedex.Constant
{
    public class MyUtil
    {




        //获取两个时间相差秒
        public static long DateDiff(DateTime DateTime1, DateTime DateTime2)
        {
            // One tick is 100 ns, so dividing by 10,000,000 gives seconds. The integer division
            // drops the fraction, and the result is negative when DateTime1 is earlier.
            long dateDiff = (DateTime1.Ticks - DateTime2.Ticks) / 1000 / 10000;
         
            return dateDiff;
        }

        //取得DateTime1和DateTime2之间相隔天数
        public static long DateDiffDay(DateTime DateTime1, DateTime DateTime2)
        {
            // Dividing by a further 86,400 gives whole days: 36 hours becomes 1.
            long dateDiff = (DateTime1.Ticks - DateTime2.Ticks) / 1000 / 10000/60/60/24;

            return dateDiff;
        }

        public static long DateDiffTimeHour(DateTime DateTime1, DateTime DateTime2)
        {
            long dateDiff = (DateTime1.Ticks - DateTime2.Ticks) / 1000 / 10000 / 60 / 60;

            return dateDiff;
        }
    }
}
