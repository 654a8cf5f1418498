using System;

namespace Helpers.Managers
{
    public class UrlException : Exception
    {
        public string Url { get; }

        public UrlException(string message, string url, Exception inner) : base(message, inner)
        {
            Url = url;
        }
    }
}
