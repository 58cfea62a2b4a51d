using System;

public class TimeTranlate
{
    public static String IntToString(int time)
    {
        String str = String.Empty;
        // Seconds are not padded, so 125 gives "2：5". The separator is a full-width colon.
        str = time / 60 + "：" + time % 60; 
        return str;
    }
}
