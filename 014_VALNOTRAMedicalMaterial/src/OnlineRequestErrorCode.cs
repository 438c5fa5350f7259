/*
 * String error codes in the form urn:group:number, grouped by nested static class into argument
 * and network failures. Because each is const, its value is copied into calling code at compile
 * time, so changing one means rebuilding the callers.
 */
namespace VALNOTRA.Medical.Material
{
    public static class OnlineRequestErrorCode
    {
        public static class Argument
        {
            public const string NullOrEmpty = "urn:argument:001";
            public const string InvalidArgument = "urn:argument:002";
            public const string InvalidAreaArgument = "urn:argument:003";        
        }

        public static class Network
        {
            public const string NetworkError = "urn:network:001";
            public const string TimeoutError = "urn:network:002";
            public const string AccessDenied = "urn:network:003";
            public const string VisitBusy = "urn:network:004";
            public const string UnknownError = "urn:network:005";
            public const string Unaccessible = "urn:network:006";
            public const string GetDataError = "urn:network:007";
        }
    }
}
