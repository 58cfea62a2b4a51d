/*
 * Splits a value by 60: 125 gives "2：5", unpadded.
 */
using System;

public class TimeTranlate
{
    public static String IntToString(int time)
    {
        return time / 60 + "：" + time % 60;
    }
}
