// Stand-in for the SmartFoxServer 2X client API (Sfs2X): PasswordUtil (hex MD5), SFSErrorCodes (the
// message templates for the error codes the server stand-in sends) and Logging.LogLevel.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Sfs2X.Util
{
    public static class PasswordUtil
    {
        /// <summary>Lowercase hex MD5 of the UTF-8 bytes of the password.</summary>
        public static string MD5Password(string pass)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(pass ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }

    public static class SFSErrorCodes
    {
        private static readonly object Sync = new object();

        private static readonly Dictionary<int, string> Templates = new Dictionary<int, string>
        {
            { 1, "Zone {0} does not exist." },
            { 2, "User name {0} is not known." },
            { 3, "Wrong password for user {0}." },
            { 6, "User {0} is already logged in zone {1}." },
            { 12, "A room named {0} already exists." },
            { 19, "User {0} is already in room {1}." },
            { 20, "Room {0} is full." },
            { 21, "Wrong password for room {0}." },
            { 22, "Room {0} does not exist." },
        };

        public static void SetErrorMessage(int code, string message)
        {
            lock (Sync)
                Templates[code] = message;
        }

        /// <summary>string.Format(template of code, args); the bare template if the args do not fit it.</summary>
        internal static string GetErrorMessage(int code, object[] args)
        {
            string template;
            lock (Sync)
                if (!Templates.TryGetValue(code, out template))
                    template = "Error " + code + ".";
            try
            {
                return string.Format(template ?? string.Empty, args);
            }
            catch (FormatException)
            {
                return template;
            }
        }
    }
}

namespace Sfs2X.Logging
{
    public enum LogLevel
    {
        DEBUG = 100,
        INFO = 200,
        WARN = 300,
        ERROR = 400,
    }
}
