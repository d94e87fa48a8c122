/*
 * Loads a serialized Response from an XML file named after the request inside the configured
 * LocalWidgetsPath folder.
 */
using System;
using System.IO;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    public class FileLoadFilter : ILoadFilter, IRequestFilter
    {
        private readonly ISerializer serializer;
        private readonly ILog log;
        private readonly ISettings settings;

        public FileLoadFilter(ISerializer serializer, ILog log, ISettings settings)
        {
            this.settings = settings;
            this.serializer = serializer;
            this.log = log;
        }

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            // Any response from an earlier filter wins; this filter never replaces one. The
            // FileLoader setting switches it off.
            if (response != null || !settings.FileLoader)
            {
                return response;
            }

            // For example, Name "home" becomes "home.xml" under LocalWidgetsPath.
            var fileName = Path.Combine(settings.LocalWidgetsPath, request.Name + ".xml");

            // A name that resolves outside the folder, such as "../x", or a file that does not
            // exist raises FileNotFoundException. LoadFilterChain logs it and moves on to the next
            // filter.
            if (!IsInsideFolder(settings.LocalWidgetsPath, fileName) || !File.Exists(fileName))
            {
                throw new FileNotFoundException(fileName);
            }

            using (StreamReader reader = File.OpenText(fileName))
            {
                string contents = reader.ReadToEnd();
                // The whole file content is written to the info log before it is deserialized.
                log.Info(contents);

                response = serializer.Deserialize<Response>(contents);
            }

            return response;
        }

        /// <summary>
        /// Compares fully resolved paths, ignoring case. An empty folder means the current
        /// directory. The trailing separator stops a sibling folder such as "widgets2" from
        /// matching the root "widgets".
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
