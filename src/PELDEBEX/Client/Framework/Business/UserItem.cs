/*
 * Pairs a user's id with a name, both fixed at construction; ToString returns the name, so a list
 * showing the object shows the name.
 */
using System;

namespace PELDEBEX.Client.Framework.Business
{
    public class UserItem
    {
        public UserItem(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
