/*
 * Stores one log record: an auto-incremented key, a type label capped at 150 characters, a
 * timestamp and a data string whose length limit is Int32.MaxValue.
 */
using System;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Entity.Domain
{
    [DataContract]
    public class LogItem : DomainObject
    {
        [AutoIncrement]
        [PrimaryKey]
        [DataMember]
        public long ID { get; set; }

        [MaxLength(150)]
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [MaxLength(Int32.MaxValue)]
        [DataMember]
        public string Data { get; set; }

        /// <summary>
        /// Hands the auto-incremented key to code that works through DomainObject.
        /// </summary>
        public override long GetID()
        {
            return ID;
        }
    }
}
