/*
 * Holds one player's identity and turns it into a binary stream and back. The identity is a random
 * Guid, a device ID, and for each social platform a list of IDs with no duplicates. AddID and
 * AddData build up the ID map, and IsDefault and ContainsID query it. Serialize and Deserialize
 * must stay in step field by field. PlayerPosition is kept only in memory and is not written by
 * Serialize.
 */
namespace Assets.Scripts.CommonImpl.Players
{
    using System;
    using System.Collections.Generic;
    using ArgoFramework.Scripts.Core.Players;
    using ArgoFramework.Scripts.Core.Players.Cloud;
    using ArgoFramework.Scripts.Core.SocialPlatforms;

    public class CreepPlayerData : ICloudPlayerData, ISerializable, IPlayerData
    {
        /// <summary>
        /// Maps each platform to its IDs. AddID creates a key only while adding an ID to it, and
        /// IsDefault treats an empty map as the default player.
        /// </summary>
        private readonly Dictionary<SocialPlatformType, List<string>> ids = new Dictionary<SocialPlatformType, List<string>>();
        /// <summary>
        /// Each instance gets a fresh Guid. Deserialize replaces it, and the manager names this
        /// player's files after it.
        /// </summary>
        private Guid identifier = Guid.NewGuid();
        private string deviceID;
        private PlayerPosition playerPosition;

        public CreepPlayerData()
        {
        }

        public Guid Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        public string DeviceID
        {
            get
            {
                return this.deviceID;
            }

            set
            {
                this.deviceID = value;
            }
        }

        public PlayerPosition PlayerPosition
        {
            get
            {
                return this.playerPosition;
            }

            set
            {
                this.playerPosition = value;
            }
        }

        public bool IsDefault
        {
            get
            {
                return this.ids.Count == 0;
            }
        }

        /// <summary>
        /// ContainsKey is checked first, so a platform with no entry returns false instead of the
        /// indexer throwing.
        /// </summary>
        public bool ContainsID(SocialPlatformType platformType, string id)
        {
            return this.ids.ContainsKey(platformType) && this.ids[platformType].Contains(id);
        }

        public void AddID(SocialPlatformType platformType, string id)
        {
            if (!this.ids.ContainsKey(platformType))
            {
                this.ids.Add(platformType, new List<string>());
            }

            if (!this.ids[platformType].Contains(id))
            {
                this.ids[platformType].Add(id);
            }
        }

        public IEnumerable<SocialPlatformType> PlatformTypes
        {
            get { return this.ids.Keys; }
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", this.Identifier, this.PlayerPosition, this.IsDefault ? "default" : string.Empty);
        }

        #region ISerializable implementation

        /// <summary>
        /// The layout is the Guid bytes, the device ID string and the platform count. Then each
        /// platform writes its int value and one byte block in which every ID is a 4-byte
        /// BitConverter length followed by its UTF-8 bytes. For IDs "ab" and "c" the block is
        /// 4+2+4+1 = 11 bytes.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            writer.WriteBytes(this.identifier.ToByteArray());
            // BinaryWriter.Write(string) throws on null, so DeviceID has to be set first; the
            // manager's SavePlayerData assigns it just before serializing.
            writer.Write(this.deviceID);
            writer.Write(this.ids.Count);
            foreach (KeyValuePair<SocialPlatformType, List<string>> item in this.ids)
            {
                writer.Write((int)item.Key);
                List<byte> buffer = new List<byte>();
                foreach (string id in item.Value)
                {
                    byte[] idBytes = System.Text.Encoding.UTF8.GetBytes(id);
                    buffer.AddRange(BitConverter.GetBytes(idBytes.Length));
                    buffer.AddRange(idBytes);
                }

                writer.WriteBytes(buffer.ToArray());
            }
        }

        /// <summary>
        /// Reads the layout Serialize writes and replaces the Guid, the device ID and all IDs;
        /// PlayerPosition is left as it was.
        /// </summary>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            this.identifier = new Guid(reader.ReadBytes());
            this.deviceID = reader.ReadString();
            this.ids.Clear();
            int typeCount = reader.ReadInt32();
            for (int i = 0; i < typeCount; i++)
            {
                SocialPlatformType platformType = (SocialPlatformType)reader.ReadInt32();
                this.ids.Add(platformType, new List<string>());
                byte[] idsBytes = reader.ReadBytes();
                int currIdx = 0;
                // Walks this platform's block: it reads a 4-byte length, steps past it, decodes
                // that many UTF-8 bytes and steps past them. An empty block leaves the platform
                // with an empty list.
                while (currIdx < idsBytes.Length)
                {
                    int currIdLen = BitConverter.ToInt32(idsBytes, currIdx);
                    currIdx += 4;
                    this.ids[platformType].Add(System.Text.Encoding.UTF8.GetString(idsBytes, currIdx, currIdLen));
                    currIdx += currIdLen;
                }
            }
        }

        #endregion

        /// <summary>
        /// Merges another player's IDs into this one through AddID, so duplicates are skipped and
        /// new platforms are created as needed.
        /// </summary>
        public void AddData(CreepPlayerData playerData)
        {
            foreach (KeyValuePair<SocialPlatformType, List<string>> item in playerData.ids)
            {
                foreach (string id in item.Value)
                {
                    this.AddID(item.Key, id);
                }
            }
        }
    }
}
