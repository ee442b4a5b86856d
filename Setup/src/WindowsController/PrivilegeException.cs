/*
 * Declares a plain exception type that adds nothing beyond its two constructors.
 */
namespace Setup.WindowsController
{
    public class PrivilegeException : System.Exception
    {
        public PrivilegeException() { }

        public PrivilegeException(string message)
            : base(message)
        {
        }

    }
}
