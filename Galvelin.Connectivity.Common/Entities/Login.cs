/*
 * A base login holding a validated name, a password and an optional resource URL. The protected
 * constructor rejects a blank name or password before any state is set. The ResourceUrl setter
 * passes every assignment through the URL checks, so derived logins only hold checked values.
 */
using System;
using Galvelin.Connectivity.Common.Attributes;
using Galvelin.Connectivity.Common.Extensions;
using log4net.Core;

namespace Galvelin.Connectivity.Common.Entities
{
    public class Login
    {
        private const string ERROR_MESSAGE_LOGIN_NAME_IS_EMPTY =
            "Login name could not be empty.";

        private const string ERROR_MESSAGE_PWD_IS_EMPTY =
            "Login password is empty.";

        private const string ERROR_MESSAGE_URL_IS_EMPTY =
            "Provided custom URL for the Login is empty.";

        private const string ERROR_MESSAGE_URL_HAS_INVALID_FORMAT =
            "Login custom URL '{0}' has invalid format.";

        protected Login(string name, string pwd)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(ERROR_MESSAGE_LOGIN_NAME_IS_EMPTY);
            }

            if (string.IsNullOrWhiteSpace(pwd))
            {
                throw new ArgumentException(ERROR_MESSAGE_PWD_IS_EMPTY);
            }

            // Only the name is trimmed; the password is stored exactly as given, so surrounding
            // spaces stay part of it.
            Name = name.Trim();
            Password = pwd;

            $"Creating login {Name}".ToLog(Level.Debug);
        }

        public string Name { get; }

        /// <summary>
        /// Hidden from serialized logs; its setter is internal, so only this assembly can change it
        /// after construction.
        /// </summary>
        [LogIgnore]
        public string Password { get; internal set; }

        private string _url;
        private void SetCustomResourceUrl(string url)
        {
            $"Set custom URL to login '{Name}' -> {url}".ToLog(Level.Debug);
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException(ERROR_MESSAGE_URL_IS_EMPTY);

            // RelativeOrAbsolute also accepts relative strings such as 'api/files', so a valid
            // value need not include a scheme or host.
            if (!Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
                throw new ArgumentException(ERROR_MESSAGE_URL_HAS_INVALID_FORMAT);

            _url = url;
        }

        public string ResourceUrl
        {
            get => _url;
            set => SetCustomResourceUrl(value);
        }
    }
}
