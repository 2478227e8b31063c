/*
 * Registers the UI sound effects under string keys and lists those keys.
 * CreepsUISoundContextProvider holds clips assigned in the inspector and, when RegisterSounds is
 * called, hands each to the UIAudioPlayer singleton with its own volume; sounds are registered
 * only then. CreepsUISounds holds the same keys as constants and returns them, preceded by None,
 * from GetConstants. The two classes are linked only by matching strings, so a key renamed in one
 * place must be renamed in the other.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Singletons;

public class CreepsUISoundContextProvider : MonoBehaviour
{
    public AudioClip ErrorSound;
    public AudioClip FatalErrorSound;
    public AudioClip ScoresFinal;
    public AudioClip ScoreHiscore;
    public AudioClip ScoresTickSingle;
    public AudioClip ButtonClick;
    public AudioClip BombUse;
    public AudioClip GameEnd;
    public AudioClip SoundOn;
    public AudioClip RingRotate0;
    public AudioClip RingRotate1;
    public AudioClip RingRotate2;
    public AudioClip BuyBooster;
    public AudioClip AddStar;
    public AudioClip BoosterUsed;
    public AudioClip RoketSuccess;
    public AudioClip RoketFailed;
    public AudioClip SpaceShipSuccess;
    public AudioClip SpaceShipFailed;
    public AudioClip FighterSuccess;
    public AudioClip FighterFailed;
    public AudioClip MeteorSuccess;
    public AudioClip MeteorFailed;

    /// <summary>
    /// Each of the 23 clips is registered once with a fixed volume from 0.08 to 1; an unassigned
    /// field is passed on unchanged as the clip.
    /// </summary>
    public void RegisterSounds()
    {
        UIAudioPlayer.Instance.RegisterSound("Error", new SoundContext(ErrorSound, 1f));
        UIAudioPlayer.Instance.RegisterSound("FatalError", new SoundContext(FatalErrorSound, 1f));
        UIAudioPlayer.Instance.RegisterSound("ScoresFinal", new SoundContext(ScoresFinal, 0.3f));
        UIAudioPlayer.Instance.RegisterSound("ScoreHiscore", new SoundContext(ScoreHiscore, 1));
        UIAudioPlayer.Instance.RegisterSound("ScoresTickSingle", new SoundContext(ScoresTickSingle, 0.3f));
        // Button clicks are the quietest entry at 0.08, against 1 for the error, fatal error and
        // booster purchase sounds.
        UIAudioPlayer.Instance.RegisterSound("ButtonClick", new SoundContext(ButtonClick, 0.08f));
        UIAudioPlayer.Instance.RegisterSound("BombUse", new SoundContext(BombUse, 0.5f));
        UIAudioPlayer.Instance.RegisterSound("GameEnd", new SoundContext(GameEnd, 0.4f));
        UIAudioPlayer.Instance.RegisterSound("SoundOn", new SoundContext(SoundOn, 1f));
        UIAudioPlayer.Instance.RegisterSound("RingRotate0", new SoundContext(RingRotate0, 0.3f));
        UIAudioPlayer.Instance.RegisterSound("RingRotate1", new SoundContext(RingRotate1, 0.3f));
        UIAudioPlayer.Instance.RegisterSound("RingRotate2", new SoundContext(RingRotate2, 0.3f));
        UIAudioPlayer.Instance.RegisterSound("BuyBooster", new SoundContext(BuyBooster, 1f));
        UIAudioPlayer.Instance.RegisterSound("AddStar", new SoundContext(AddStar, 0.5f));
        UIAudioPlayer.Instance.RegisterSound("BoosterUsed", new SoundContext(BoosterUsed, 0.5f));
        // For rockets, space ships and fighters the success sound is registered louder than the
        // failure, for example 0.5 against 0.2 for fighters; both meteor sounds share 0.2.
        UIAudioPlayer.Instance.RegisterSound("RoketSuccess", new SoundContext(RoketSuccess, 0.4f));
        UIAudioPlayer.Instance.RegisterSound("RoketFailed", new SoundContext(RoketFailed, 0.2f));
        UIAudioPlayer.Instance.RegisterSound("SpaceShipSuccess", new SoundContext(SpaceShipSuccess, 0.5f));
        UIAudioPlayer.Instance.RegisterSound("SpaceShipFailed", new SoundContext(SpaceShipFailed, 0.2f));
        UIAudioPlayer.Instance.RegisterSound("FighterSuccess", new SoundContext(FighterSuccess, 0.5f));
        UIAudioPlayer.Instance.RegisterSound("FighterFailed", new SoundContext(FighterFailed, 0.2f));
        UIAudioPlayer.Instance.RegisterSound("MeteorSuccess", new SoundContext(MeteorSuccess, 0.2f));
        UIAudioPlayer.Instance.RegisterSound("MeteorFailed", new SoundContext(MeteorFailed, 0.2f));
    }
}

/// <summary>
/// Key names for the UI sounds; each value matches the literal used in RegisterSounds.
/// </summary>
public class CreepsUISounds : UISounds
{
    public const String Error = "Error";
    public const String FatalError = "FatalError";
    public const String ScoresFinal = "ScoresFinal";
    public const String ScoreHiscore = "ScoreHiscore";
    public const String ScoresTickSingle = "ScoresTickSingle";
    public const String ButtonClick = "ButtonClick";
    public const String BombUse = "BombUse";
    public const String GameEnd = "GameEnd";
    public const String SoundOn = "SoundOn";
    public const String RingRotate0 = "RingRotate0";
    public const String RingRotate1 = "RingRotate1";
    public const String RingRotate2 = "RingRotate2";
    public const String BuyBooster = "BuyBooster";
    public const String AddStar = "AddStar";
    public const String BoosterUsed = "BoosterUsed";
    public const String RoketSuccess = "RoketSuccess";
    public const String RoketFailed = "RoketFailed";
    public const String SpaceShipSuccess = "SpaceShipSuccess";
    public const String SpaceShipFailed = "SpaceShipFailed";
    public const String FighterSuccess = "FighterSuccess";
    public const String FighterFailed = "FighterFailed";
    public const String MeteorSuccess = "MeteorSuccess";
    public const String MeteorFailed = "MeteorFailed";

    /// <summary>
    /// Builds a new list on each call with None first, then the 23 keys in declaration order, 24
    /// entries in all; None comes from UISounds.
    /// </summary>
    public override List<string> GetConstants()
    {
        List<string> result = new List<string>();

        // With None at index 0, every real key sits one past its declaration position, for example
        // Error at index 1 and MeteorFailed at index 23.
        result.Add(None);
        result.Add(Error);
        result.Add(FatalError);
        result.Add(ScoresFinal);
        result.Add(ScoreHiscore);
        result.Add(ScoresTickSingle);
        result.Add(ButtonClick);
        result.Add(BombUse);
        result.Add(GameEnd);
        result.Add(SoundOn);
        result.Add(RingRotate0);
        result.Add(RingRotate1);
        result.Add(RingRotate2);
        result.Add(BuyBooster);
        result.Add(AddStar);
        result.Add(BoosterUsed);
        result.Add(RoketSuccess);
        result.Add(RoketFailed);
        result.Add(SpaceShipSuccess);
        result.Add(SpaceShipFailed);
        result.Add(FighterSuccess);
        result.Add(FighterFailed);
        result.Add(MeteorSuccess);
        result.Add(MeteorFailed);

        return result;
    }
}
