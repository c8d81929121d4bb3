using System;

namespace TalsaTix.Tool.Abstractions.Messages
{
    /// <summary>
    /// Available response codes for Exception types.
    /// Refer in client web app to react with different user messages.
    /// </summary>
    public static class ResponseCodes
    {
        /// <summary>
        /// These are static fields, not constants, so any code can reassign them and change what
        /// clients receive.
        /// </summary>
        public static string SessionTokenExpired = "SessionTokenExpired";

        public static string InvalidCredentials = "InvalidCredentials";

        public static string PasswordChanged = "PasswordChanged";

        /// <summary>
        /// Clients compare these strings exactly, so renaming a value changes how the client web
        /// app reacts.
        /// </summary>
        public static string Authorized = "Authorized";
    }
}
