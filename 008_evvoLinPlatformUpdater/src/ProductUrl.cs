/*
 * JSON reply of the producturl call; its url key maps to Url.
 */
using System;
using JsonFx.Json;

namespace evvoLin.Platform.Updater
{
    [Serializable]
    public class ProductUrl
    {
        [JsonName("url")]
        public string Url { get; set; }
    }
}
