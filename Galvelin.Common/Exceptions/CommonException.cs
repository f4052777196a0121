/*
 * An Exception that carries only a message, passed straight to the base.
 */
using System;

namespace Galvelin.Common.Exceptions
{
    public class CommonException : Exception
    {
        public CommonException(string message) : base(message) { }
    }
}
