/*
 * JSONData holds a JSON scalar as text, and JSON.Parse hands a whole document to JSONNode.Parse.
 * Each constructor stores its argument through Value or a typed setter. For binary output,
 * Serialize tries int, float, double and bool in turn: it converts the value, writes it into a
 * temporary node, and checks whether the resulting text matches exactly. The first type that
 * matches decides the tag byte and payload.
 */
using System.IO;

namespace I2.Loc.SimpleJSON
{
    public class JSONData : JSONNode
    {
        /// <summary>
        /// The scalar's text, which Value reads and writes directly.
        /// </summary>
        private string m_Data;

        public JSONData(float aData)
        {
            this.AsFloat = aData;
        }

        public override string ToString()
        {
            // Always wrapped in quotes, so numeric and boolean values are also written as JSON
            // strings.
            return "\"" + JSONNode.Escape(m_Data) + "\"";
        }

        public override string ToString(string aPrefix)
        {
            return "\"" + JSONNode.Escape(this.m_Data) + "\"";
        }

        public override string Value
        {
            get
            {
                return this.m_Data;
            }
            set
            {
                this.m_Data = value;
            }
        }

        public JSONData(int aData)
        {
            this.AsInt = aData;
        }

        public JSONData(double aData)
        {
            this.AsDouble = aData;
        }

        public JSONData(string aData)
        {
            this.Value = aData;
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            // The temporary node is only used to compare the text each typed setter produces with
            // the stored text.
            JSONData tmp = new JSONData(string.Empty);
            tmp.AsInt = AsInt;
            if (tmp.m_Data == this.m_Data)
            {
                aWriter.Write((byte)4);
                aWriter.Write(this.AsInt);
                return;
            }
            tmp.AsFloat = AsFloat;
            if (tmp.m_Data == this.m_Data)
            {
                aWriter.Write((byte)7);
                aWriter.Write(this.AsFloat);
                return;
            }
            tmp.AsDouble = AsDouble;
            if (tmp.m_Data == this.m_Data)
            {
                aWriter.Write((byte)5);
                aWriter.Write(this.AsDouble);
                return;
            }
            tmp.AsBool = AsBool;
            if (tmp.m_Data == this.m_Data)
            {
                aWriter.Write((byte)6);
                aWriter.Write(this.AsBool);
                return;
            }
            // Reached when no typed round trip reproduces the text, so the raw string is written
            // under tag 3.
            aWriter.Write((byte)3);
            aWriter.Write(this.m_Data);
        }

        public JSONData(bool aData)
        {
            this.AsBool = aData;
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            // Delegates parsing to JSONNode.Parse.
            return JSONNode.Parse(aJSON);
        }
    }
}
