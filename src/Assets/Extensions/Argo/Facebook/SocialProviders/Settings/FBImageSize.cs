/*
 * Holds a requested picture width and height and turns the positive ones into a query-string
 * suffix for a picture URL.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders.Settings
{
    using System.Collections.Generic;
    using System.Linq;

    /* https://developers.facebook.com/docs/graph-api/using-graph-api/v2.0#pictures */

    public struct FBImageSize
    {
        public int width;
        public int height;

        public FBImageSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public string GetQueryString()
        {
            var items = new List<string>();

            // A zero or negative dimension is left out, so the server's default applies to it.
            if (width > 0)
            {
                items.Add("width=" + width);
            }

            if (height > 0)
            {
                items.Add("height=" + height);
            }

            string url = string.Join("&", items.ToArray());

            // The "?" is added only when at least one dimension was kept, so width 100 and height
            // 0 give "?width=100", while both zero give an empty string.
            if (!string.IsNullOrEmpty(url))
            {
                url = "?" + url;
            }

            return url;
        }
    }
}
