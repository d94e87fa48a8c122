// Stand-in for the NDatabase object database (namespace NDatabase), only the members that
// 005/src/NDatabase (BaseRepository, LogItemRepository, RequestRepository) call, written from those
// callers: OdbFactory.Open(path) gives a session over one file; QueryAndExecute<T>() lists the
// stored objects of type T; Store adds an object (storing an object already held by the session
// updates it); Delete removes one. Objects are kept per type as XML (XmlSerializer) in that file:
// a type is read on its first query in a session, and the types a session changed are written back
// on Dispose, merged into the file as it is then, so sessions over other types keep their writes.
namespace NDatabase
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    /// <summary>Opens object database sessions.</summary>
    public static class OdbFactory
    {
        public static IOdb Open(string fileName)
        {
            return new Odb(Path.GetFullPath(fileName));
        }
    }

    /// <summary>One session over a database file; Dispose commits it.</summary>
    public interface IOdb : IDisposable
    {
        IEnumerable<T> QueryAndExecute<T>();

        void Store(object plainObject);

        void Delete(object plainObject);
    }

    internal sealed class Odb : IOdb
    {
        /// <summary>One lock per file, held while the file is read or written.</summary>
        private static readonly Dictionary<string, object> FileLocks = new Dictionary<string, object>(StringComparer.Ordinal);

        private readonly string fileName;
        private readonly Dictionary<Type, List<object>> objects = new Dictionary<Type, List<object>>();
        private readonly HashSet<Type> changed = new HashSet<Type>();
        private bool closed;

        public Odb(string fileName)
        {
            this.fileName = fileName;
        }

        public IEnumerable<T> QueryAndExecute<T>()
        {
            // A snapshot, so callers may delete while walking the result.
            return this.Objects(typeof(T)).Cast<T>().ToList();
        }

        public void Store(object plainObject)
        {
            List<object> list = this.Objects(plainObject.GetType());
            if (!list.Any(o => ReferenceEquals(o, plainObject)))
            {
                list.Add(plainObject);
            }

            this.changed.Add(plainObject.GetType());
        }

        public void Delete(object plainObject)
        {
            List<object> list = this.Objects(plainObject.GetType());
            int index = list.FindIndex(o => ReferenceEquals(o, plainObject));
            if (index < 0)
            {
                throw new InvalidOperationException("The object is not stored in this database session.");
            }

            list.RemoveAt(index);
            this.changed.Add(plainObject.GetType());
        }

        public void Dispose()
        {
            if (this.closed)
            {
                return;
            }

            this.closed = true;
            if (this.changed.Count == 0)
            {
                return;
            }

            lock (FileLock(this.fileName))
            {
                XDocument document = this.Load();
                foreach (Type type in this.changed)
                {
                    XElement section = Section(document, type);
                    if (section != null)
                    {
                        section.Remove();
                    }

                    var serializer = new XmlSerializer(type);
                    section = new XElement("Type", new XAttribute("Name", type.FullName));
                    foreach (object item in this.objects[type])
                    {
                        var element = new XDocument();
                        using (var writer = element.CreateWriter())
                        {
                            serializer.Serialize(writer, item);
                        }

                        section.Add(element.Root);
                    }

                    document.Root.Add(section);
                }

                string directory = Path.GetDirectoryName(this.fileName);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                document.Save(this.fileName);
            }
        }

        private static object FileLock(string fileName)
        {
            lock (FileLocks)
            {
                object fileLock;
                if (!FileLocks.TryGetValue(fileName, out fileLock))
                {
                    fileLock = new object();
                    FileLocks[fileName] = fileLock;
                }

                return fileLock;
            }
        }

        private static XElement Section(XDocument document, Type type)
        {
            return document.Root.Elements("Type").FirstOrDefault(e => (string)e.Attribute("Name") == type.FullName);
        }

        private XDocument Load()
        {
            return File.Exists(this.fileName) && new FileInfo(this.fileName).Length > 0
                ? XDocument.Load(this.fileName)
                : new XDocument(new XElement("Odb"));
        }

        /// <summary>The session's objects of one type, read from the file on first use.</summary>
        private List<object> Objects(Type type)
        {
            if (this.closed)
            {
                throw new ObjectDisposedException(this.fileName);
            }

            List<object> list;
            if (!this.objects.TryGetValue(type, out list))
            {
                list = new List<object>();
                XElement section;
                lock (FileLock(this.fileName))
                {
                    section = Section(this.Load(), type);
                }

                if (section != null)
                {
                    var serializer = new XmlSerializer(type);
                    foreach (XElement element in section.Elements())
                    {
                        using (var reader = element.CreateReader())
                        {
                            list.Add(serializer.Deserialize(reader));
                        }
                    }
                }

                this.objects[type] = list;
            }

            return list;
        }
    }
}
