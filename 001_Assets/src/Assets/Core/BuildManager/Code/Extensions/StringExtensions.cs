/// <summary>
/// Returns up to length characters from startIndex, cutting short rather than throwing: "abc" from
/// 1 with length 5 gives "bc", and from 3 gives empty.
/// </summary>
public static class StringExtensions
{
    public static string SubstringSafe( this string input, int startIndex, int length )
    {
        if( input.Length >= startIndex + length )
        {
            return input.Substring( startIndex, length );
        }else if( input.Length > startIndex )
        {
            return input.Substring( startIndex );
        }else
        {
            return string.Empty;
        }
    }

}
