/*
 * Where the Deck looks for its services. vMix runs on the operator's own machine by default, and
 * the licence and update addresses point at the stand-in server in stubs/ on this machine (see the
 * README), since the maker's servers are not part of this repository.
 */
namespace CalneDex.Rmc260.Deck;

public static class DeploymentSource
{
    public const string DefaultHost = "127.0.0.1";
    public const string ServiceRoot = "http://127.0.0.1:8765/";
    public const string UpdateManifestUrl = ServiceRoot + "update.json";
    public const string LicenseUrl = ServiceRoot + "license/";
}
