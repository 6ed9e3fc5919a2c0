// Stand-in for the engine's WWW and WWWForm: a web request made with .NET's HttpClient on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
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

    // Starts on construction: GET without a form, POST form-urlencoded with one; `yield return www;` waits one frame, then until it ends.
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly Task request;
        private volatile bool done;
        private bool polled;
        private string result = string.Empty;
        private string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = form == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    result = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
                done = true;
            });
        }

        public bool isDone { get { return done; } }

        public string text { get { return done ? result : string.Empty; } }

        // Null on success; a message when the connection failed or the server answered a non-2xx status.
        public string error { get { return done ? failure : null; } }

        // The answer is taken in the frame after the request, as the host's simulated clock does not wait for the network.
        public override bool keepWaiting
        {
            get
            {
                if (!polled) { polled = true; return true; }
                request.Wait();
                return false;
            }
        }
    }
}
