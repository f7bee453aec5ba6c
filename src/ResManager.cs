namespace IxroLia
{
    /// <summary>Maps an asset to the bundle holding it: here every asset is its own bundle.</summary>
    public class ResManager
    {
        public class BundleRef
        {
            public string bundle;
        }

        public class ABIndexer
        {
            public BundleRef ab;
        }

        private static ResManager instance;

        public static ResManager getInstance()
        {
            return instance ?? (instance = new ResManager());
        }

        public ABIndexer GetABIndexer(string assetName)
        {
            return new ABIndexer { ab = new BundleRef { bundle = assetName } };
        }
    }
}
