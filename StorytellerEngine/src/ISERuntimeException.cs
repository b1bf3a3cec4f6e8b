/*
 * Defines the engine's internal base exception type, which only forwards the three standard
 * Exception constructors to Exception.
 */
using System;

namespace StorytellerEngine
{
    internal class ISERuntimeException : Exception
    {
        public ISERuntimeException() : base()
        {
        }

        public ISERuntimeException(String message) : base(message)
        {
        }

        public ISERuntimeException(String message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
