namespace GALVENO.Services.Storage
{
    using GALVENO.Services.Interfaces;
    using GALVENO.Services.Storage.Branding;
    using IxneDor.IO;

    /// <summary>
    /// Repairs of the storage done at start-up, before anything reads it.
    /// </summary>
    public static class StorageUtility
    {
        /// <summary>
        /// Moves the folders of an installation of the brand made with the older layout
        /// (FenvaRex\&lt;old brand name&gt;\...) to the current one; brands that had no older
        /// layout, and installations already moved, are left as they are.
        /// </summary>
        public static void DoFixes(string brand, bool isPortable)
        {
            if (string.IsNullOrEmpty(brand) || !AtproToFenvaRexConversion.BrandMap.ContainsKey(brand))
            {
                return;
            }

            var root = new PathProvider { Brand = brand, IsPortable = isPortable }.RootPath;
            AtproToFenvaRexConversion.CreateBrandRedirect(brand).Move(new FileSystem().Directory, root, root);
        }
    }
}
