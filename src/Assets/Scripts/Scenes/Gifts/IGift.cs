using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Gifts
{
    /// <summary>
    /// A gift drawn by chance: ApplySelf grants Count, ApplyAdditional the extra of a watched video.
    /// </summary>
    public interface IGift : IChanceProvider, IVarSerializable
    {
        int Count { get; }
        int VideoFactor { get; }
        GiftType GiftType { get; }
        void ApplySelf();
        void ApplyAdditional();
    }

    public interface IBoosterGift : IGift
    {
        BoosterType BoosterType { get; }
    }

    public interface ICoinGift : IGift
    {
    }
}
