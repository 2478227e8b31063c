/*
 * Serializable set of UI references for a wave: star collections, per-creep condition views and
 * the help and teaching condition views. Prepare hides every creep condition view and star
 * collection, and shows the help view only in Help mode. UpdateStars pushes the game's current
 * star count into each collection. When at least one star is earned, it also plays a sound, pulses
 * the newest star of the first collection, and tells the current planet whenever the count beats
 * the player's stored result for the level.
 */
using System;
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Help;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.Stars;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    [Serializable]
    public class WaveView
    {
        public List<StarsCollection> StarsCollections;
        public List<CreepConditionView> CreepConditionViews;
        public HelpWaveConditionView HelpWaveConditionView;
        public TeachingWaveConditionView TeachingWaveConditionView;

        public void Prepare(GameMode gameMode)
        {
            foreach (var creepConditionView in CreepConditionViews)
            {
                creepConditionView.gameObject.SetActive(false);
            }
            foreach (var starsCollection in StarsCollections)
            {
                starsCollection.gameObject.SetActive(false);
            }
            // The help view's visibility is set on every call, so preparing in any other mode also
            // hides it.
            HelpWaveConditionView.gameObject.SetActive(gameMode == GameMode.Help);
        }

        public void UpdateStars()
        {
            foreach (var starsCollection in StarsCollections)
            {
                starsCollection.SetValue(Singleton<Game>.Instance.CurrentStarsCount);
            }

            // With zero stars the collections still update, but no sound, pulse or planet change
            // follows. This also keeps the index below from becoming -1.
            if (Singleton<Game>.Instance.CurrentStarsCount == 0) return;

            UIAudioPlayer.Instance.PlaySound("AddStar");
            // The newest star sits at index count - 1, so 3 stars pulse Stars[2]. The first
            // collection must hold at least that many stars.
            UISprite starSprite = StarsCollections[0].Stars[Singleton<Game>.Instance.CurrentStarsCount - 1].Sprite;
            // Scales the sprite up by 20% over 0.2 s, then back over 0.2 s to the scale captured
            // when the tweens were built.
            new SyncScenario(
                new ScaleTween(starSprite, starSprite.transform.localScale * 1.2f, 0.2f),
                new ScaleTween(starSprite, starSprite.transform.localScale, 0.2f)).PlayAndReturnSelf();

            if (Singleton<Game>.Instance.CurrentStarsCount > Singleton<Game>.Instance.Player.CurrentLevelResult[CommonImpl.Players.Statistics.LevelStatisticKey.StarsCount])
            {
                LevelsController.Instance.CurrentPlanet.ChangeStarsCount(Singleton<Game>.Instance.CurrentStarsCount);
            }
        }
    }
}
