/*
 * Parses a string into enum T, ignoring case, and returns false instead of throwing. On failure,
 * result is left unchanged.
 */
using System;

public class Util
{
    public static bool TryParseEnum<T>(string s, ref T result) where T : struct
    {
        try
        {
            result = (T)Enum.Parse(typeof(T), s, true);

            return true;
        }
        catch(Exception)
        {
            return false;
        }
    }
}
