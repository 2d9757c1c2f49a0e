/*
 * Pairs a display text with a password; ToString returns only the text, so a list control that
 * shows these items displays the text and never the password.
 */
namespace Updater.Manager.Classes
{
    public class ComboItem
    {
        public ComboItem(string text, string password)
        {
            Password = password;
            Text = text;
        }

        public string Password
        {
            get;
            private set;
        }
        public string Text
        {
            get;
            private set;
        }


        public override string ToString()
        {
            return Text;
        }
    }
}
