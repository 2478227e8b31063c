/*
 * Two helpers for permission lists. One finds which needed permissions a granted set lacks, and
 * the other merges lists without repeating entries. Both return a new List and leave their inputs
 * unchanged.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders
{
    using System.Collections.Generic;

    public static class FbPermissionsExt
    {
        /// <summary>
        /// Keeps the order of perms. For example, source [a, b] with perms [b, c] gives [c].
        /// </summary>
        public static IEnumerable<string> notContainsPerms(this IEnumerable<string> source, IEnumerable<string> perms)
        {
            var retval = new List<string>();
            foreach (var perm in perms)
            {
                var contains = false;
                foreach (var p in source)
                {
                    if (p != perm)
                        continue;
                    contains = true;
                    break;
                }
                if(!contains)
                    retval.Add(perm);
            }
            return retval;
        }

        /// <summary>
        /// Starts from a copy of source; for example, [a] with [a, c] gives [a, c].
        /// </summary>
        public static IEnumerable<string> appendPerms(this IEnumerable<string> source, IEnumerable<string> perms)
        {
            var retval = new List<string>(source);
            foreach (var perm in perms)
            {
                if(!retval.Contains(perm))
                    retval.Add(perm);
            }
            return retval;
            
        }
    }

}
