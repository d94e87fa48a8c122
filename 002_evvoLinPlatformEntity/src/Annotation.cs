/*
 * Declares attributes that tag an entity class with a table name and its properties with a column
 * name, primary key, auto-increment, ignore, maximum length, collation and index settings. Each
 * attribute only stores the values passed when it is applied.
 */
using System;

namespace evvoLin.Platform.Entity
{
	[AttributeUsage(System.AttributeTargets.Class)]
	public class TableAttribute : Attribute
	{
		public string Name { get; set; }

		public TableAttribute(string name)
		{
			Name = name;
		}
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class ColumnAttribute : Attribute
	{
		public string Name { get; set; }

		public ColumnAttribute(string name)
		{
			Name = name;
		}
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class AutoIncrementAttribute : Attribute
	{
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class IgnoreAttribute : Attribute
	{
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class MaxLengthAttribute : Attribute
	{
		public int Value { get; private set; }

		public MaxLengthAttribute(int length)
		{
			Value = length;
		}
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class CollationAttribute : Attribute
	{
		public string Value { get; private set; }

		public CollationAttribute(string collation)
		{
			Value = collation;
		}
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class IndexedAttribute : Attribute
	{
		public string Name { get; set; }
		public int Order { get; set; }
		public virtual bool Unique { get; set; }

		/// <summary>
		/// Leaves Name null and Order 0, so only Unique can be set as a named argument.
		/// </summary>
		public IndexedAttribute()
		{
		}

		public IndexedAttribute(string name, int order)
		{
			Name = name;
			Order = order;
		}
	}

	[AttributeUsage(System.AttributeTargets.Property)]
	public class UniqueAttribute : IndexedAttribute
	{
		/// <summary>
		/// Unique always reads true and assignments are dropped, so [Unique(Unique = false)] still
		/// reports a unique index.
		/// </summary>
		public override bool Unique
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
	}
}
