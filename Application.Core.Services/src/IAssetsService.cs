/*
 * Contract for loading named assets as bytes or text, from resources or files, given an asset
 * manager.
 */
namespace Application.Core.Services
{
    public interface IAssetsService
    {
        void SetAssetManager(object assetManager);
        byte[] GetResourceAssets(string assetName);
        string GetResourceTextAssets(string assetName);
        byte[] GetFileAssets(string assetName);
        string GetFileTextAssets(string assetName);
    }
}
