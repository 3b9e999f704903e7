/*
 * Binds OvrModel to MainWindow through AbstractCommand and supplies that command's lease manager;
 * RibbonCommand only carries a static Type property that points to the full command class.
 */
using System.Reflection;
using Autodesk.Revit.Attributes;
using Brimeto.AuthAPI;
using NORRALINUtils;

namespace Brimeto.Ribbon.OverRide
{
    [Transaction(TransactionMode.Manual)]
    public class Command : AbstractCommand<OvrModel, MainWindow>
    {
        public override LeaseManager GetAppInfo()
        {
            // The lease manager is built from the executing assembly and an RSA public key in JSON
            // form, with the local cache turned on.
            return UserStatus.Status.LeaseManagerFromAssembly("OverRide", Assembly.GetExecutingAssembly(),
                "{\"e\":\"AQAB\",\"kid\":\"product_<PRODUCT_ID>\",\"kty\":\"RSA\",\"n\":\"<RSA_PUBLIC_KEY_MODULUS>\"}",
                useLocalCache: true
            );
        }
    }

    [Transaction(TransactionMode.Manual)]
    #pragma warning disable
    class RibbonCommand : AbstractRibbonCommand
    {
        // Links to the full command class
        public static System.Type Command { get; set; }
    }
}
