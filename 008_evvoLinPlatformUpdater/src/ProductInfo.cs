/*
 * Product description exchanged with the update server as JSON. Each JsonName fixes the key JsonFx
 * reads and writes. UpdaterClient sends ProductCode, OS and CurrentVersion as query values.
 */
using System;
using System.Xml.Serialization;
using evvoLin.Platform.Mobile.BL;
using JsonFx.Json;

namespace evvoLin.Platform.Updater
{
    [Serializable]
    public class ProductInfo : IProductInfo
    {
        [JsonName("productCode")]
        public string ProductCode { get; set; }

        [JsonName("os")]
        public string OS { get; set; }

        [JsonName("releaseNote")]
        public string ReleaseNote { get; set; }

        [JsonName("releaseChangeLog")]
        public string ReleaseChangeLog { get; set; }

        [JsonName("forceRelease")]
        public bool ForceRelease { get; set; }

        [JsonName("currentVersion")]
        public string CurrentVersion { get; set; }
    }
}
