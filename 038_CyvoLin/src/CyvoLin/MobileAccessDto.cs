/*
 * A plain data holder for a mobile access user: a username plus revoked and validated flags, each
 * a get/set over a private field.
 */
namespace CyvoLin
{
    public class MobileAccessDto
    {
        private string username;
        private bool revoked;
        private bool validated;

        public string Username { get => username; set => username = value; }
        public bool Revoked { get => revoked; set => revoked = value; }
        public bool Validated { get => validated; set => validated = value; }

    }
}
