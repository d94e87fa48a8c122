/*
 * Holds one setting as a single string value, looked up by an ID that carries no AutoIncrement
 * attribute.
 */
using System;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Entity.Domain
{
    [DataContract]
    public class Setting : DomainObject
    {
        [PrimaryKey]
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        [MaxLength(Int32.MaxValue)]
        public string Value { get; set; }

        public override long GetID()
        {
            return ID;
        }
    }
}
