/*
 * Wraps one int as a FixedSizeObject that serializes as four bytes and can copy its value from
 * another IntFixedSizeType.
 */
using System.IO;
using ArgoFramework;
namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization.FixedSizeTypes
{
    public class IntFixedSizeType : FixedSizeObject
    {
        private int intValue;


        public IntFixedSizeType()
        { }

        public IntFixedSizeType(int intValue)
        {
            this.intValue = intValue;
        }

        public int Value
        {
            get { return intValue; }
            set { intValue = value; }
        }


        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(intValue);
        }


        public override void Deserialize(BinaryReader reader)
        {
            intValue = reader.ReadInt32();
        }

        /// <summary>
        /// sizeof(int) is 4, which matches the four bytes that BinaryWriter.Write(int) emits.
        /// SizeOfFixedSizeObjects relies on this.
        /// </summary>
        public override int Sizeof { get { return sizeof(int); } }

        public override void InitObject(FixedSizeObject obj)
        {
            var intObj = obj as IntFixedSizeType;
            // If the argument is null or of another type, the error is logged and the current
            // value is left unchanged.
            if (intObj == null)
            {
                DebugController.LogError<ILogContext>("Error! IntFixedSizeType.InitObject() - incorrect type of argrument.", null);
                return;
            }

            this.intValue = intObj.intValue;
        }
    }

}
