/*
 * Joins two remote path parts into one path with forward slashes. Both parts have backslashes
 * turned into forward slashes and slashes trimmed from their ends. The result starts with "/"
 * unless the first part contains "://". Two empty parts give an empty string.
 */
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public static class RemotePath
    {
        public static string Combine(string path1, string path2)
        {
            var combined = string.Empty;

            if (!path1.IsNullOrEmpty())
            {
                path1 = path1.Replace('\\', '/');
            }
            path1 = path1.IsNullOrEmpty() ? string.Empty : path1.Trim('/');
            if (!path2.IsNullOrEmpty())
            {
                path2 = path2.Replace('\\', '/');
            }
            path2 = path2.IsNullOrEmpty() ? string.Empty : path2.Trim('/');

            if (!path1.IsNullOrEmpty() || !path2.IsNullOrEmpty())
            {
                if (path1.IsNullOrEmpty())
                {
                    combined = '/' + path2;
                }
                else if (path2.IsNullOrEmpty())
                {
                    // Trim only strips the ends, so the "://" of a URL survives and the URL is
                    // returned without a leading slash.
                    combined = path1.Contains(@"://") ? path1 : '/' + path1;
                }
                else
                {
                    if (!path1.Contains(@"://"))
                    {
                        combined = string.Format(@"/{0}/{1}", path1, path2);
                    }
                    else
                    {
                        combined = string.Format(@"{0}/{1}", path1, path2);
                    }
                }
            }

            return combined;
        }
    }
}
