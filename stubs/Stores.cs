// Stand-in for the namespaces Stores and Stores.Requests of an outside store kit: five scripts import them
// and call nothing in them, so each holds only a marker type that makes the namespace exist.
namespace Stores { public static class StoresNamespace { } }
namespace Stores.Requests { public static class RequestsNamespace { } }
