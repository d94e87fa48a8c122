/*
 * Describes column settings by property name. MaxLen is the only way to build a definition, and it
 * pairs one property with one maximum-length setting.
 */
using System;
using System.Linq.Expressions;
using evvoLin.Platform.Mobile.Dal.SQLite;

namespace evvoLin.Platform.Mobile.DAL.SQLite.ColumnDefinition
{
    public class ColumnDefinition
    {
        private ColumnDefinition()
        {
        }

        public ColumnSetting[] Settings { get; private set; }

        public string PropertyName { get; private set; }

        public static ColumnDefinition MaxLen<T>(Expression<Func<T, object>> property, int maxLength) where T : class
        {
            // Example: MaxLen<T>(x => x.Name, 50) gives PropertyName "Name" and a single
            // MaxLengthColumnSetting with MaxLength 50.
            return new ColumnDefinition {
                PropertyName = PropertyHelper.GetPropertyName(property),
                Settings = new ColumnSetting[]{ 
                    new MaxLengthColumnSetting(maxLength)
                    }
            };
        }
    }

    public abstract class ColumnSetting
    {
        protected ColumnSetting()
        {
        }
    }

    public class MaxLengthColumnSetting:ColumnSetting
    {
        public int MaxLength { get; private set; }

        public MaxLengthColumnSetting(int maxLength)
        {
            this.MaxLength = maxLength;
        }
    }
}
