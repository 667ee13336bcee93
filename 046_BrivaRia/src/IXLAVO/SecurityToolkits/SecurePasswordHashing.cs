using System;

namespace IXLAVO.SecurityToolkits
{
    /// <summary>
    /// Hashing algorithms; a "__" in a name stands for the "." of the name written into the clue
    /// ("BCrypt.Net").
    /// </summary>
    public enum PasswordHashingAlgorithm
    {
        BCrypt,
        BCrypt__Net
    }

    /// <summary>
    /// Hashes and checks passwords with BCrypt. The clue ("algorithm,factor") records how a hash
    /// was made so that it can be checked later.
    /// </summary>
    public class SecurePasswordHashing
    {
        private readonly PasswordHashingAlgorithm m_algorithm;
        private readonly int m_hashingFactor;

        public SecurePasswordHashing(PasswordHashingAlgorithm algorithm, int hashingFactor)
        {
            m_algorithm = algorithm;
            m_hashingFactor = hashingFactor;
        }

        public SecurePasswordHashing(string hashingClues)
        {
            string[] clues = hashingClues.Split(',');
            m_algorithm = (PasswordHashingAlgorithm)Enum.Parse(typeof(PasswordHashingAlgorithm), clues[0].Trim().Replace(".", "__"));
            m_hashingFactor = int.Parse(clues[1].Trim());
        }

        public string GetPasswordHashingClue()
        {
            return m_algorithm.ToString().Replace("__", ".") + "," + m_hashingFactor;
        }

        public string HashPassword(string password)
        {
            return BCrypt.Net.BCrypt.HashPassword(password, m_hashingFactor);
        }

        public bool VerifyHashedPassword(string password, string hashedPassword)
        {
            return BCrypt.Net.BCrypt.Verify(password, hashedPassword);
        }
    }
}
