// Stand-in for the InMobi Unity SDK's log level enum (the only InMobi member the game uses).
namespace Assets.Extensions.Argo.InMobi.Extension.InMobi
{
    public enum InMobiLogLevel { Verbose }
}
