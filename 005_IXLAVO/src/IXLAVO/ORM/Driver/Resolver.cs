using System;

namespace IXLAVO.ORM.Driver
{
    /// <summary>
    /// Registration of components (such as database drivers) under a contract type, a name and a priority.
    /// </summary>
    public static class Resolver
    {
        public const int StandardSourcesPriority = 1000;

        [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
        public sealed class RegisterComponentAttribute : Attribute
        {
            public RegisterComponentAttribute(Type contract)
            {
                Contract = contract;
            }

            public Type Contract { get; }

            public int Priority { get; set; }

            public string Name { get; set; }
        }
    }
}
