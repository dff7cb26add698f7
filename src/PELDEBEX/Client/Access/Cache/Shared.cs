using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Business;

namespace PELDEBEX.Client.Access.Cache
{
    /// <summary>What the client reads from the server and shares between its modules.</summary>
    public static class Shared
    {
        public static class UserDB
        {
            public static IList<UserItem> ReadAll()
            {
                return ServerProvider.Server.Users.Select(u => new UserItem(u.Id, u.Name)).ToList();
            }
        }
    }
}
