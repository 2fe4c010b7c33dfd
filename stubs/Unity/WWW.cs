// Stand-in for the game engine's web requests (UnityEngine.WWW, WWWForm): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private static int pending;
        private readonly Task task;

        /// <summary>
        /// A GET of the url.
        /// </summary>
        public WWW(string url) : this(url, null)
        {
        }

        /// <summary>
        /// A POST of the form to the url.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            Interlocked.Increment(ref pending);
            task = Send(url, form);
            task.ContinueWith(t => Interlocked.Decrement(ref pending), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Host call: the number of requests that have not been answered yet.
        /// </summary>
        public static int Pending
        {
            get { return Volatile.Read(ref pending); }
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public float progress
        {
            // This is only 0 until the answer arrives and 1 after it. Unity's WWW reports the
            // fraction downloaded in between.
            get { return isDone ? 1f : 0f; }
        }

        public string text { get; private set; }

        public string error { get; private set; }

        private async Task Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// This does nothing here. In Unity, disposing a WWW aborts a request that is still under
        /// way.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
