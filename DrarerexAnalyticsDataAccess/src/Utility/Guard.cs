using System;

namespace DRAREREX.Utility
{
    public static class Guard
    {
        /// <summary>
        /// Throws InvalidOperationException with the message when the condition does not hold.
        /// </summary>
        public static void Verify(bool condition, string message)
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }
    }
}
