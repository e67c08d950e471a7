/*
 * Downloads an image into the given directory only when it is not there yet and returns its local
 * path, so later calls for the same URL read the saved file instead of the network.
 */
using System;
using System.IO;

namespace SchoolRestClients
{
    public class ImageClient : BaseClient
    {
        private readonly string directory;

        public ImageClient(string baseAddress, string token, string directory) : base(baseAddress, token)
        {
            this.directory = directory;
        }

        public string CachingFile(string url)
        {
            var path = Path.Combine(directory, Uri.EscapeDataString(url).Replace('%', '_'));
            if (!File.Exists(path))
            {
                var bytes = HttpClient.GetByteArrayAsync(url).Result;
                Directory.CreateDirectory(directory);
                File.WriteAllBytes(path, bytes);
            }

            return path;
        }
    }
}
