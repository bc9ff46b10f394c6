/*
 * Holds a username and a password, set through the two-argument constructor or later through the
 * settable properties.
 */
namespace Calrivex.Merlin
{
    public class Login
    {
        public Login(string un, string pw)
        {
            Username = un;
            Password = pw;
        }

        public Login()
        {
        }

        public string Username { get; set; }
        public string Password { get; set; }
    }
}
