/*
 * Exception type for shell command errors, with the three standard constructors.
 */
using System;

namespace Mmo.Shell
{
    public class ShellException : Exception
    {
        public ShellException()
        {
        }

        public ShellException(string message)
            : base(message)
        {
        }

        public ShellException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
