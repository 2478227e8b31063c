/*
 * Converts gifts to and from lists of two-entry dictionaries. In each dictionary, "k" holds a
 * short type key and "v" holds the gift's own dictionary. A fixed table pairs each gift interface
 * with the concrete type to build on the way back, so any class implementing IBoosterGift is read
 * back as a BoosterGiftInternal. Deserialize expects exactly the shape Serialize produces.
 */
using System.Collections.Generic;
using Assets.Scripts.Scenes.Gifts.Types;

namespace Assets.Scripts.Scenes.Gifts
{
    public static class GiftSerializer
    {
        private const string _K_KEY = "k";
        private const string _V_KEY = "v";

        /// <summary>
        /// Order matters: Serialize takes the first entry whose interface the gift implements, and
        /// Deserialize takes the first entry whose key matches.
        /// </summary>
        private static readonly List<GiftTypeInfo> _giftTypeInfos = new List<GiftTypeInfo>
                                                                   {
                                                                       new GiftTypeInfo(typeof(IBoosterGift), typeof(BoosterGiftInternal), "b"),
                                                                       new GiftTypeInfo(typeof(ICoinGift), typeof(CoinGiftInternal), "c")
                                                                   };

        /// <summary>
        /// Each gift is written under the key of the first interface it implements.
        /// </summary>
        public static List<object> Serialize(List<IGift> gifts)
        {
            var returnValue = new List<object>();
            foreach (var gift in gifts)
            {
                var dic = new Dictionary<string, object>();
                dic[_K_KEY] = _giftTypeInfos.Find(i => i.TypeToSerialize.IsInstanceOfType(gift)).Key;
                dic[_V_KEY] = gift.ToDictionary();
                returnValue.Add(dic);
            }

            return returnValue;
        }

        public static List<IGift> Deserialize(List<object> list)
        {
            var returnValue = new List<IGift>();
            // Each element is cast to a dictionary; an element of any other type throws
            // InvalidCastException.
            foreach (Dictionary<string, object> dic in list)
            {
                // The target type is built through its parameterless constructor and only then
                // filled from the "v" payload.
                var gift = (IGift)System.Activator.CreateInstance(_giftTypeInfos.Find(i => i.Key == (string)dic[_K_KEY]).TypeToDeserialize);
                gift.FromDictionary((Dictionary<string, object>)dic[_V_KEY]);
                returnValue.Add(gift);
            }

            return returnValue;
        }

        /// <summary>
        /// Key is the tag written under "k". TypeToSerialize is tested with IsInstanceOfType when
        /// writing, and TypeToDeserialize is instantiated when reading.
        /// </summary>
        private struct GiftTypeInfo
        {
            public readonly string Key;
            public readonly System.Type TypeToSerialize;
            public readonly System.Type TypeToDeserialize;

            public GiftTypeInfo(System.Type typeToSerialize, System.Type typeToDeserialize, string key)
            {
                Key = key;
                TypeToSerialize = typeToSerialize;
                TypeToDeserialize = typeToDeserialize;
            }
        }
    }
}
