/*
 * An exception that carries only a message, passed unchanged to the base Exception.
 */
using System;

namespace TalsaTix.Tool.Abstractions.Exceptions
{
    public class ApiExcecuteException : Exception
    {
        public ApiExcecuteException(string message) : base(message) { }
    }
}
