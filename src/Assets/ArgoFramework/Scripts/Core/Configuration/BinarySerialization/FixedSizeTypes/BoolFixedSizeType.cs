/*
 * Wraps one bool as a FixedSizeObject that serializes as a single byte and can copy its value from
 * another BoolFixedSizeType.
 */
using System.IO;
using ArgoFramework;
namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization.FixedSizeTypes
{
    public class BoolFixedSizeType : FixedSizeObject
    {
        private bool booleanValue;


        public BoolFixedSizeType()
        { }

        public BoolFixedSizeType(bool booleanValue)
        {
            this.booleanValue = booleanValue;
        }

        public bool Value
        {
            get { return booleanValue; }
            set { booleanValue = value; }
        }


        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(booleanValue);
        }


        public override void Deserialize(BinaryReader reader)
        {
            booleanValue = reader.ReadBoolean();
        }

        /// <summary>
        /// sizeof(bool) is 1, which matches the one byte that BinaryWriter.Write(bool) emits.
        /// SizeOfFixedSizeObjects counts each item as one byte.
        /// </summary>
        public override int Sizeof { get { return sizeof(bool); } }

        public override void InitObject(FixedSizeObject obj)
        {
            var boolObj = obj as BoolFixedSizeType;
            // If the argument is null or of another type, the error is logged and the current
            // value is left unchanged.
            if (boolObj == null)
            {
                DebugController.LogError<ILogContext>("Error! BoolFixedSizeType.InitObject() - incorrect type of argrument.", null);
                return;
            }

            this.booleanValue = boolObj.booleanValue;
        }
    }

}
