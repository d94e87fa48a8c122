// Stand-in for JsonFx v1's JsonNameAttribute (JsonFx.Json), written from its callers in 008
// (ProductInfo, ProductUrl): it gives the JSON field name that a property or field is read from.
namespace JsonFx.Json
{
    using System;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string jsonName)
        {
            this.Name = jsonName;
        }

        /// <summary>The JSON field name.</summary>
        public string Name { get; private set; }
    }
}
