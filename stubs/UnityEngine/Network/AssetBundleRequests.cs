// Part of the stand-in for the Unity engine: the asynchronous bundle loads, which finish at once (the file is small text).
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            this.assetBundle = bundle;
            Complete();
        }

        public AssetBundle assetBundle { get; private set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
            Complete();
        }

        public Object asset { get; private set; }
    }
}
