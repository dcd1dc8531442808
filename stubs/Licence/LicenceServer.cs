// Stand-in for the online licence server the licensing DLL asks: it always refuses.
internal static class LicenceServer
{
    internal static bool Validate(string product, out string error)
    {
        error = "the licence server refused the request: no valid licence for " + product;
        return false;
    }
}
