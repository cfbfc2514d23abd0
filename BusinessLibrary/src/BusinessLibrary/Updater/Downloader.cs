using System.IO;
using System.Net.Http;

namespace BusinessLibrary.Updater
{
    public class Downloader
    {
        /// <summary>
        /// Downloads the url to the target file. It blocks, so it runs on a worker thread.
        /// </summary>
        public void DownloadFile(string url, string targetFile)
        {
            using (var client = new HttpClient())
            using (var response = client.GetAsync(url).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
                Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                using (var file = new FileStream(targetFile, FileMode.Create))
                {
                    response.Content.CopyToAsync(file).GetAwaiter().GetResult();
                }
            }
        }
    }
}
