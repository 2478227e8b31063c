using System;
using System.IO;
using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;

namespace Assets.Scripts.Scenes.Gifts
{
    /// <summary>
    /// Текущий прогресс, отображает сколько осталось до подарка
    /// </summary>
    public class GiftProgress : ISerializableObject
    {
        /// <summary>
        /// Порядковый номер подарка
        /// </summary>
        private int _giftIndex;

        /// <summary>
        /// Набранная игроком в текущей катке сумма очков
        /// </summary>
        private int _currentProgress;

        /// <summary>
        /// Время последнего подарка
        /// </summary>
        private DateTime _lastTaken = WebTime.UtcNow;

        private GiftCondition _condition;

        public GiftProgress()
        {
            loadGiftCondition();
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(_giftIndex);
            writer.Write(_currentProgress);
            writer.Write(_lastTaken.Ticks);
        }

        public void Deserialize(BinaryReader reader)
        {
            _giftIndex = reader.ReadInt32();
            _currentProgress = reader.ReadInt32();
            // The stored ticks come back with an unspecified DateTime kind.
            _lastTaken = new DateTime(reader.ReadInt64());

            // The condition depends on the restored gift index, so it is loaded after reading.
            loadGiftCondition();
        }

        /// <summary>
        /// 16 bytes: two 4-byte ints and the 8-byte ticks.
        /// </summary>
        public int StreamSize { get { return 16; } }

        /// <summary>
        /// Порядковый номер подарка
        /// </summary>
        public int GiftIndex { get { return _giftIndex; } }

        /// <summary>
        /// Набранная игроком в текущей катке сумма очков
        /// </summary>
        public int CurrentProgress
        {
            get { return _currentProgress; }

            set { _currentProgress = value; }
        }

        public DateTime LastTaken { get { return _lastTaken; } }

        public GiftCondition Condition { get { return _condition; } }

        public int NeedScore
        {
            // Indexed relative to the condition's start, e.g. gift 7 with FromIndex 5 uses value
            // 2.
            get { return Mathf.FloorToInt(Condition.NeedFunction.GetValue(_giftIndex - Condition.FromIndex)); }
        }

        private DateTime readyTime
        {
            // The function value is in minutes, added to the time of the last gift.
            get { return _lastTaken + TimeSpan.FromMinutes(Condition.TimeFunction.GetValue(_giftIndex - Condition.FromIndex)); }
        }

        /// <summary>
        /// Можно ли взять подарок?
        /// </summary>
        public bool CanTakeGift(int? currentProgress = null)
        {
            // Falls back to the stored progress, so currentProgress is never null after this line.
            currentProgress = currentProgress ?? CurrentProgress;
            
            // The gift is ready once the timer ends or enough points are reached, whichever comes
            // first.
            var canTake = readyTime <= WebTime.UtcNow || (currentProgress != null && currentProgress >= NeedScore);
            if (canTake)
                GiftNotificationUtils.RemoveNotification();
            else if (GiftNotificationUtils.IsNotificationCreated())
                GiftNotificationUtils.UpdateNotification(readyTime);

            return canTake;
        }

        public void UpdateNotification()
        {
            CanTakeGift();
        }

        /// <summary>
        /// Взять подарок
        /// </summary>
        public IGift TakeGift()
        {
            if (!CanTakeGift())
                return null;

            var dropGift = RandomHelper.GetRandomElement(SettingsSingleton<GiftSettings, GiftSettings.Path>.Instance.Gifts);
            // With no gift picked, progress, time and index stay unchanged.
            if (Equals(dropGift, null))
                return null;

            _lastTaken = WebTime.UtcNow;
            _currentProgress = 0;
            // The index rises after the reset, so the next condition and timer use the new index.
            _giftIndex++;

            loadGiftCondition();

            GiftNotificationUtils.UpdateNotification(readyTime);

            return dropGift;
        }

        private void loadGiftCondition()
        {
            foreach (var condition in SettingsSingleton<GiftSettings, GiftSettings.Path>.Instance.Conditions)
            {
                // The first condition always seeds the field; after that only a later start that
                // the gift index has reached replaces it.
                if (_condition == null || (_condition.FromIndex < condition.FromIndex && GiftIndex >= condition.FromIndex))
                {
                    _condition = condition;
                }
            }
        }
    }
}
