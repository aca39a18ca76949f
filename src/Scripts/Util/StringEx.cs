using System.Text;

public static class StringEx
{
    public static byte[] GetBytes(this string s)
    {
        return Encoding.UTF8.GetBytes(s);
    }
}
