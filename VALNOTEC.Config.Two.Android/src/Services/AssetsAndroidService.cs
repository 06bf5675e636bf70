/*
 * Reads bundled app assets as bytes or text through the AssetManager handed to SetAssetManager.
 * That call must come before either read, since both open the asset through that field.
 */
using Application.Core.Services;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class AssetsAndroidService : AssetsServiceBase
    {
        private AssetManager _assetManager;

        public override void SetAssetManager(object assetManager)
        {
            // Anything that is not an AssetManager is stored as null.
            _assetManager = assetManager as AssetManager;
        }

        public override byte[] GetFileAssets(string assetName)
        {
            var bytesList = new List<byte>();

            using (var stream = _assetManager.Open(assetName))
            {
                using (var br = new BinaryReader(stream))
                {
                    // Bytes are read one at a time until ReadByte throws at the end of the stream.
                    // Any exception ends the loop, and the catch returns the bytes gathered so
                    // far.
                    while (true)
                    {
                        try
                        {
                            var readByte = br.ReadByte();
                            bytesList.Add(readByte);
                        }
                        catch
                        {
                            return bytesList.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The whole asset is read as text in the reader's default UTF-8 encoding, and both streams
        /// are disposed before returning.
        /// </summary>
        public override string GetFileTextAssets(string assetName)
        {
            string text = null;

            using (var stream = _assetManager.Open(assetName))
            {
                using (var sr = new StreamReader(stream))
                {
                    text = sr.ReadToEnd();
                    return text;
                }
            }
        }
    }
}
