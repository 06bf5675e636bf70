/*
 * Serves assets from two places: file-based sources that subclasses implement for their platform,
 * and the compiled Assets resource set, which is read with the invariant culture. Text lookup
 * accepts resources stored either as strings or as byte arrays.
 */
using System;
using System.Globalization;
using System.Linq;

using Application.Core.Resources;

namespace Application.Core.Services
{
    public abstract class AssetsServiceBase : IAssetsService
    {
        public abstract void SetAssetManager(object assetManager);
        public abstract byte[] GetFileAssets(String assetName);
        public abstract String GetFileTextAssets(String assetName);

        public byte[] GetResourceAssets(String assetName)
        {
            // The direct cast throws when the named resource is not a byte array.
            return (Byte[]) Assets.ResourceManager.GetObject(assetName, CultureInfo.InvariantCulture);
        }

        public String GetResourceTextAssets(String assetName)
        {
            var obj = Assets.ResourceManager.GetObject(assetName, CultureInfo.InvariantCulture);

            // Byte arrays are turned into text one byte per char, so byte 0xE9 becomes U+00E9. A
            // two-byte UTF-8 sequence yields two separate chars instead of one.
            if (obj is String s)
                return s;
            else
                return new String(((Byte[]) obj).Select(b => (Char)b).ToArray());
        }
    }
}
