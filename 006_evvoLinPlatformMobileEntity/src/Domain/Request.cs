/*
 * Stores a record of one service call: the service and action names (each capped at 150
 * characters), a timestamp and the response text.
 */
using System;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Entity.Domain
{
    [DataContract]
    public class Request : DomainObject
    {
        /// <summary>
        /// Virtual, so subclasses can override the key; unlike LogItem, it carries no AutoIncrement
        /// attribute.
        /// </summary>
        [PrimaryKey]
        [DataMember]
        public virtual long ID { get; set; }

        [DataMember]
        [MaxLength(150)]
        public string Service { get; set; }

        [DataMember]
        [MaxLength(150)]
        public string Action { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        [MaxLength(Int32.MaxValue)]
        public string Response { get; set; }

        public override long GetID()
        {
            return ID;
        }
    }
}
