using System;

namespace Assets.Scripts.CommonImpl.VarServers
{
    /// <summary>
    /// When the remote vars were last loaded (UTC).
    /// </summary>
    public class CreepsVarServerConfig
    {
        public DateTime LastVarsReloadDatetime;
    }
}
