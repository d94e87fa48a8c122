/*
 * Builds, loads, hashes and compares file manifests, each a FileList of name, size and MD5 entries
 * stored as XML attributes. Create turns a directory into a manifest and Load reads a manifest
 * from disk. Diff compares an installed manifest with a new one and returns a queue of New,
 * Updated and Deleted entries. CheckFileHash checks a downloaded file against its entry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.Security.Cryptography;

namespace evvoLin.Platform.Updater.Utils
{
	public class FileDiffItem
	{
		public FileDiffType Type { get; set; }

		public FileItem FileItem { get; set; }
	}

    public class FileDiffResult
    {
        public FileList A { get; set; }

        public FileList B { get; set; }

        /// <summary>
        /// Diff queues new and updated entries before deleted ones; unchanged files are left out.
        /// </summary>
        public Queue<FileDiffItem> Items { get; set; }
    }

	[Serializable]
	public class FileItem
	{
		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public long Size { get; set; }

		[XmlAttribute]
		public string Hash { get; set; }
	}

	[Serializable]
	[XmlRoot]
	public class FileList 
	{
		List<FileItem> items;

		public FileList()
		{
			items = new List<FileItem>();
		}

		/// <summary>
		/// Each entry is written as a FileItem element directly under the root.
		/// </summary>
		[XmlElement("FileItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public List<FileItem> Items { 
			get{ return items; }
			set{ items = value; }
		}
	}

	public static class UpdaterUtils
	{
		public static FileList Create(DirectoryInfo directory)
		{
			var result = new FileList();
			var dirPath = directory.FullName;
			// Получаем список файлов текущей конфигурации в формате FileList
			var files = System.IO.Directory.GetFiles (dirPath, "*", SearchOption.AllDirectories);
			foreach (var file in files) {
				// Names are relative to the directory: /app/lib/a.so under /app becomes lib/a.so,
				// using the platform separator.
				result.Items.Add(new FileItem {
					Name = file.Substring(dirPath.Length+1),
					Hash = GetFileHash(file),
					Size = new FileInfo(file).Length
				});
			}
			return result;
		}

		static string GetFileHash (string filePath)
		{
			string hash = null;
			MD5 md5 = MD5.Create ();
			md5.Initialize ();
			using (var stream = File.Open (filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				md5.ComputeHash (stream);
				byte[] result = md5.Hash;
				var builder = new System.Text.StringBuilder ();
				for (int i = 0; i < result.Length; i++) {
					// Each byte becomes two lowercase hex digits, so MD5's 16 bytes give 32
					// characters.
					builder.Append (result [i].ToString ("x2"));
				}
				hash = builder.ToString ();
         
			}
			md5.Clear ();
			return hash;
		}

		public static bool CheckFileHash(string filePath, FileItem fileItem)
		{
			var hash = GetFileHash (filePath);
			// An entry with no expected hash fails the check; the comparison is exact and
			// case-sensitive.
			if (hash == null || fileItem == null || fileItem.Hash == null)
				return false;
			return fileItem.Hash.Equals (hash);
		}

        public static FileDiffResult Diff(FileList a, FileList b)
        {
			// A name that appears twice in either list makes ToDictionary throw ArgumentException.
			var dictA = a.Items.ToDictionary(c => c.Name, c => c);
			var dictB = b.Items.ToDictionary(c => c.Name, c => c);

			var result = new FileDiffResult {
				A = a, B = b, Items = new Queue<FileDiffItem>()
			};

			// With A {x:h1, y:h2} and B {x:h1, y:h3, z:h4}, y is Updated, z is New, and nothing is
			// Deleted.
			foreach(var name in dictB.Keys)
			{
				if (!dictA.ContainsKey (name))
					result.Items.Enqueue (new FileDiffItem { FileItem = dictB[name], Type = FileDiffType.New});
				// Hashes are compared as strings, so a null hash on one side and a value on the
				// other counts as a change.
				if (dictA.ContainsKey (name) && (dictA [name].Hash != dictB [name].Hash))
					result.Items.Enqueue (new FileDiffItem { FileItem = dictB[name], Type = FileDiffType.Updated});
			}
			foreach(var name in dictA.Keys)
			{
				if (!dictB.ContainsKey (name))
					result.Items.Enqueue (new FileDiffItem { FileItem = dictA[name], Type = FileDiffType.Deleted});
			}
            return result;
        }

        public static FileList Load(FileInfo file)
        {
			XmlSerializer serializer = new XmlSerializer (typeof(FileList));
			// FileMode.Open throws if the file is missing; the caller decides whether that is
			// fatal.
			using (var stream = new FileStream (file.FullName, FileMode.Open)) {
				return (FileList)serializer.Deserialize (stream);
			}
        }
	}

	/// <summary>
	/// Тип изменения файла
	/// </summary>
	public enum FileDiffType 
	{
		/// <summary>
		/// К загрузке
		/// </summary>
		New,
		/// <summary>
		/// Обновление
		/// </summary>
		Updated,
		/// <summary>
		/// Удаление
		/// </summary>
		Deleted
	}
}
