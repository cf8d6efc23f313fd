// Stand-in for Unity's WWW and WWWForm: real HTTP, run to completion in the constructor (headless; see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public byte[] data
        {
            get
            {
                StringBuilder Body = new StringBuilder();
                foreach (KeyValuePair<string, string> Field in Fields)
                {
                    if (Body.Length > 0)
                    {
                        Body.Append('&');
                    }
                    Body.Append(WWW.EscapeURL(Field.Key)).Append('=').Append(WWW.EscapeURL(Field.Value));
                }
                return Encoding.ASCII.GetBytes(Body.ToString());
            }
        }
    }

    // A request to the host data.example goes to FLIGHTGAME_CLOUD_URL when that is set.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public const string CloudHost = "data.example";

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public WWW(string url, WWWForm form)
        {
            Send(url, form == null ? null : form.data);
        }

        public void Dispose()
        {
        }

        private void Send(string Url, byte[] PostData)
        {
            try
            {
                using (HttpRequestMessage Request = new HttpRequestMessage(PostData == null ? HttpMethod.Get : HttpMethod.Post, Redirect(Url)))
                {
                    if (PostData != null)
                    {
                        Request.Content = new ByteArrayContent(PostData);
                        Request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage Response = Client.Send(Request))
                    using (MemoryStream Body = new MemoryStream())
                    {
                        Response.Content.ReadAsStream().CopyTo(Body);
                        bytes = Body.ToArray();
                        if (!Response.IsSuccessStatusCode)
                        {
                            error = (int)Response.StatusCode + " " + Response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                error = Err.Message;
            }
            isDone = true;
        }

        private static Uri Redirect(string Url)
        {
            Uri Target = new Uri(Url);
            string Base = Environment.GetEnvironmentVariable("FLIGHTGAME_CLOUD_URL");
            if (!string.IsNullOrEmpty(Base) && Target.Host == CloudHost)
            {
                return new Uri(Base.TrimEnd('/') + Target.PathAndQuery);
            }
            return Target;
        }

        // Unreserved ASCII stays; every other character becomes %XX of its UTF-8 bytes (a lone surrogate %uXXXX).
        public static string EscapeURL(string s)
        {
            if (s == null)
            {
                return null;
            }
            StringBuilder Result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char C = s[i];
                if (C < 128 && (char.IsLetterOrDigit(C) || C == '-' || C == '_' || C == '.' || C == '~'))
                {
                    Result.Append(C);
                    continue;
                }
                int Length = char.IsHighSurrogate(C) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]) ? 2 : 1;
                if (Length == 1 && char.IsSurrogate(C))
                {
                    Result.Append("%u").Append(((int)C).ToString("X4"));
                    continue;
                }
                foreach (byte B in Encoding.UTF8.GetBytes(s.Substring(i, Length)))
                {
                    Result.Append('%').Append(B.ToString("X2"));
                }
                i += Length - 1;
            }
            return Result.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            if (s == null)
            {
                return null;
            }
            StringBuilder Result = new StringBuilder(s.Length);
            List<byte> Pending = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                int Value;
                if (s[i] == '%' && i + 1 < s.Length && s[i + 1] == 'u' && TryHex(s, i + 2, 4, out Value))
                {
                    Flush(Pending, Result);
                    Result.Append((char)Value);
                    i += 5;
                }
                else if (s[i] == '%' && TryHex(s, i + 1, 2, out Value))
                {
                    Pending.Add((byte)Value);
                    i += 2;
                }
                else
                {
                    Flush(Pending, Result);
                    Result.Append(s[i] == '+' ? ' ' : s[i]);
                }
            }
            Flush(Pending, Result);
            return Result.ToString();
        }

        private static bool TryHex(string s, int Start, int Count, out int Value)
        {
            Value = 0;
            if (Start + Count > s.Length)
            {
                return false;
            }
            for (int i = Start; i < Start + Count; i++)
            {
                int Digit = Uri.IsHexDigit(s[i]) ? Uri.FromHex(s[i]) : -1;
                if (Digit < 0)
                {
                    return false;
                }
                Value = Value * 16 + Digit;
            }
            return true;
        }

        private static void Flush(List<byte> Pending, StringBuilder Result)
        {
            if (Pending.Count > 0)
            {
                Result.Append(Encoding.UTF8.GetString(Pending.ToArray()));
                Pending.Clear();
            }
        }
    }
}
