// Stand-in for FFImageLoading (Xamarin.FFImageLoading + .Svg): a load task keeps its source, error placeholder and
// data resolver; Into(view) puts an image drawable into the view at once: the source data passed through the
// resolver (an SVG resolver applies its replace-string map), or the error placeholder when there is no data.
// Nothing is decoded or drawn.
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading.Work;

namespace FFImageLoading
{
    /// <summary>
    /// FFImageLoading types reduced to records: a TaskParameter collects the load settings, and
    /// Into sets an FFBitmapDrawable on the view at once instead of loading asynchronously.
    /// </summary>
    public interface IImageService
    {
        TaskParameter LoadString(string data);
        TaskParameter LoadFile(string filepath);
        TaskParameter LoadCompiledResource(string resourceName);
    }

    public sealed class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public TaskParameter LoadString(string data) => new TaskParameter(ImageSource.Stream, data);
        public TaskParameter LoadFile(string filepath) => new TaskParameter(ImageSource.Filepath, filepath);
        public TaskParameter LoadCompiledResource(string resourceName) => new TaskParameter(ImageSource.CompiledResource, resourceName);
    }

    public static class TaskParameterExtensions
    {
        public static void Into(this TaskParameter parameters, ImageView imageView)
        {
            var data = parameters.Source == ImageSource.Stream ? parameters.Path : null;
            // Only an empty Stream source falls back to the error placeholder. A missing file or
            // resource still gets a drawable of its own path, while the library shows the
            // placeholder when loading fails.
            if (string.IsNullOrEmpty(data) && parameters.Source == ImageSource.Stream)
            {
                imageView.SetImageDrawable(new Drawables.FFBitmapDrawable(parameters.ErrorPlaceholderSource, parameters.ErrorPlaceholderPath, null));
                return;
            }
            if (data != null && parameters.CustomDataResolver is Svg.Platform.SvgDataResolver svg)
                data = svg.Apply(data);
            imageView.SetImageDrawable(new Drawables.FFBitmapDrawable(parameters.Source, parameters.Path, data));
        }
    }
}

namespace FFImageLoading.Work
{
    public enum ImageSource
    {
        Filepath,
        Url,
        ApplicationBundle,
        CompiledResource,
        Stream,
        EmbeddedResource
    }

    public interface IDataResolver
    {
    }

    public class TaskParameter
    {
        internal TaskParameter(ImageSource source, string path)
        {
            Source = source;
            Path = path;
        }

        public ImageSource Source { get; }
        public string Path { get; }
        public string ErrorPlaceholderPath { get; private set; }
        public ImageSource ErrorPlaceholderSource { get; private set; }
        public IDataResolver CustomDataResolver { get; private set; }

        public TaskParameter ErrorPlaceholder(string filepath, ImageSource source = ImageSource.Filepath)
        {
            ErrorPlaceholderPath = filepath;
            ErrorPlaceholderSource = source;
            return this;
        }

        public TaskParameter WithCustomDataResolver(IDataResolver resolver = null)
        {
            CustomDataResolver = resolver;
            return this;
        }
    }
}

namespace FFImageLoading.Drawables
{
    /// <summary>What was loaded into a view: the source kind and path, and the resolved data (null for a placeholder).</summary>
    public class FFBitmapDrawable : Android.Graphics.Drawables.Drawable
    {
        public FFBitmapDrawable(FFImageLoading.Work.ImageSource source, string path, string data)
        {
            Source = source;
            Path = path;
            Data = data;
        }

        public FFImageLoading.Work.ImageSource Source { get; }
        public string Path { get; }
        public string Data { get; }
    }
}

namespace FFImageLoading.Svg.Platform
{
    public class SvgDataResolver : IDataResolver
    {
        public SvgDataResolver(int vectorWidth = 0, int vectorHeight = 0, bool useDipUnits = true, Dictionary<string, string> replaceStringMap = null)
        {
            VectorWidth = vectorWidth;
            VectorHeight = vectorHeight;
            UseDipUnits = useDipUnits;
            ReplaceStringMap = replaceStringMap;
        }

        /// <summary>
        /// The size and unit settings are kept but never read in this stub. Only the replace map is
        /// applied, and nothing is rasterized.
        /// </summary>
        public int VectorWidth { get; }
        public int VectorHeight { get; }
        public bool UseDipUnits { get; }
        public Dictionary<string, string> ReplaceStringMap { get; }

        /// <summary>Applies the replace-string map to the SVG text, entry by entry in map order.</summary>
        public string Apply(string svg)
        {
            if (ReplaceStringMap == null || ReplaceStringMap.Count == 0)
                return svg;
            var builder = new StringBuilder(svg);
            foreach (var pair in ReplaceStringMap)
                builder.Replace(pair.Key, pair.Value);
            return builder.ToString();
        }
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageViewAsync(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}
