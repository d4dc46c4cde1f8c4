// Stand-in for Unity's WWW: a real HTTP GET through HttpClient, or a file:// read.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable, IAwaitable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<(byte[] data, string error)> task;

        public WWW(string url)
        {
            task = Task.Run(() => Fetch(url));
        }

        static async Task<(byte[], string)> Fetch(string url)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    return (await File.ReadAllBytesAsync(new Uri(url).LocalPath), null);
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync();
                    return response.IsSuccessStatusCode ? (data, null) : (data, (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return (new byte[0], e.InnerException?.Message ?? e.Message);
            }
        }

        // A frame that resumes a routine waiting on the request lets it finish first (up to a few seconds), so
        // that a local download takes one frame whatever the speed of the frame loop.
        bool IAwaitable.Done => task.Wait(5000);

        public byte[] bytes => task.Result.data;

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public string error => task.Result.error;

        public float progress => task.IsCompleted ? 1f : 0f;

        public int size => task.IsCompleted ? task.Result.data.Length : 0;

        public void Dispose()
        {
        }
    }
}
