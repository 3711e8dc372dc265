/*
 * Lets tests set passwords in one chained call and count the messages an action produced by
 * reading Messages afterwards.
 */
using System.Collections.Generic;

namespace SecretHolder.Tests
{
    /// <summary>
    /// The main window with its messages kept instead of shown.
    /// </summary>
    internal class TestWindow : FrmMainLow
    {
        public readonly List<string> Messages = new List<string>();

        public TestWindow(params string[] Targets) : base(Targets)
        {
        }

        protected override void ShowMessage(string Message)
        {
            Messages.Add(Message);
        }

        public TestWindow Passwords(params string[] Passwords)
        {
            // Boxes beyond the given passwords are cleared. Returning this allows chaining onto
            // the constructor.
            txtPassword1.Text = Passwords.Length > 0 ? Passwords[0] : "";
            txtPassword2.Text = Passwords.Length > 1 ? Passwords[1] : "";
            txtPassword3.Text = Passwords.Length > 2 ? Passwords[2] : "";
            return this;
        }
    }
}
