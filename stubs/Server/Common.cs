// Stand-in for the server cluster's shared types (the server is another program).
namespace PELDEBEX.ServerCluster.Common
{
    public enum ItemType { Event, EventLog }

    public enum EntityType { Contact, Company, Project, Category }
}
