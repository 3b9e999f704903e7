// Stand-in for the licence library and its licence server, which cannot be had here. The lease
// check always refuses: no setting, date or key makes it pass. Its window helper and resources are
// plain stand-ins that do nothing.
using System.Reflection;
using System.Windows;

namespace Brimeto.AuthAPI
{
    public class UserStatus
    {
        public static UserStatus Status { get; } = new UserStatus();

        public LeaseManager LeaseManagerFromAssembly(string name, Assembly assembly, string key, bool useLocalCache) =>
            new LeaseManager();
    }

    public class LeaseManager
    {
        /// <summary>Asks the licence server for a lease; this stand-in is always refused.</summary>
        public bool CheckLease() => false;
    }
}

namespace Brimeto.AuthAPI.View
{
    public class LeaseManagerGUIHelper
    {
        public LeaseManagerGUIHelper(LeaseManager leaseManager, Window window) { }
    }

    public static class NORRALINResources
    {
        public static void InitialiseResources(ResourceDictionary resources) { }
    }
}
