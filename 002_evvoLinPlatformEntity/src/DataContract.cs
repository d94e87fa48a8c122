/*
 * Declares DataContractAttribute and DataMemberAttribute in the entity namespace. They only carry
 * settings: name, order, required, default emission, reference and namespace. Warning 1591 about
 * missing XML comments is turned off here.
 */
#pragma warning disable 1591

using System;

namespace evvoLin.Platform.Entity
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public sealed class DataMemberAttribute : Attribute
	{
		public string Name { get; set; }

		public int Order { get; set; }

		public bool IsRequired { get; set; }

		public bool EmitDefaultValue { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
	public sealed class DataContractAttribute : Attribute
	{
		public bool IsReference { get; set; }

		public string Namespace { get; set; }

		public string Name { get; set; }
	}
}
