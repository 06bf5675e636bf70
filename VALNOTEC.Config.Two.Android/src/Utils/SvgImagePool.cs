/*
 * Builds and caches FFImageLoading load tasks for SVG assets, keyed by name and color. Repeated
 * requests for the same icon and color return the same TaskParameter. The first request reads the
 * SVG bytes from the Assets resources under "SVG_" plus the name. It then sets up SvgDataResolver
 * to recolor black fills to the requested color.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Application.Core.Resources;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public static class SvgImagePool
    {
        private static Dictionary<string, TaskParameter> _images;

        public static TaskParameter Get(string name, string color, int size = 50)
        {
            // Null and empty color are the same case: key "name_" and no recoloring.
            color = color ?? string.Empty;

            // Size is not part of the key, so a later call with another size gets the cached task
            // built with the first size.
            var key = $"{name}_{color}";

            if (_images == null)
            {
                _images = new Dictionary<string, TaskParameter>();
            }

            if (_images.ContainsKey(key))
            {
                return _images[key];
            }

            var replaceStringMap = new Dictionary<string, string>();

            if (color != string.Empty)
            {
                // Gives each path an explicit black fill, then maps the black hex spellings to the
                // requested color, so paths that had no fill are also tinted.
                replaceStringMap = new Dictionary<string, string>
                    {
                        {"<path ", "<path fill=\"#000000\" "},
                        {"#000000", color},
                        {"#00000", color},
                        {"#0000", color},
                        {"#000", color}
                    };
            }

            var bytes = (byte[])Assets.ResourceManager.GetObject($"SVG_{name}", CultureInfo.InvariantCulture);
            // Each byte becomes one char with no text decoding; a missing resource gives null
            // bytes and an empty string.
            var content = new string(bytes?.Select(b => (char) b).ToArray());

            var animation = ImageService.Instance
                                        .LoadString(content)
                                        .ErrorPlaceholder("NoneImage.png", ImageSource.CompiledResource)
                                        .WithCustomDataResolver(new SvgDataResolver(size, 0, true, replaceStringMap));

            _images.Add(key, animation);

            return animation;
        }
    }
}
