/*
 * Collects form fields in a list that starts out null and is created on the first add, and tracks
 * flags describing them. AddField appends a text field and AddBinaryData appends a byte-array
 * field; both set IsChanged, and they also set HasLongValue or HasBinary. These flags are only
 * ever raised by the add methods, never cleared. GetData and PrepareRequest do nothing here and
 * are meant to be overridden by concrete form types that encode the fields.
 */
using System.Collections.Generic;
using System.Text;

#pragma warning disable 1591

namespace BestHTTP.Forms
{
    public class HTTPFormBase
    {
        /// <summary>
        /// Text values longer than this many characters set HasLongValue: a 257-character value
        /// sets it, a 256-character one does not.
        /// </summary>
        private const int LongLength = 256;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<HTTPFieldData> fields;
        /// <summary>
        /// An easy to use list of form fields.
        /// </summary>
        public List<HTTPFieldData> Fields
        {
            get
            {
                return this.fields;
            }
            set
            {
                this.fields = value;
            }
        }

        /// <summary>
        /// Returns true if there are no fields in the form.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // A form counts as empty both before its list is created and after it is emptied.
                return Fields == null || Fields.Count == 0;
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isChanged;
        /// <summary>
        /// If true, the currently prepared request have to be re-generated on the next try to send it.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return this.isChanged;
            }
            protected set
            {
                this.isChanged = value;
            }
        }

        /// <summary>
        /// Copies values from source to the proper form class
        /// </summary>
        public virtual void CopyFrom(HTTPFormBase source)
        {
            // Builds a new list, so adding fields to either form later does not show up in the
            // other. source.Fields must not be null, because the List constructor rejects a null
            // collection.
            this.Fields = new List<HTTPFieldData>(source.Fields);
            // Marked changed whatever the source's own IsChanged is, so the copy is always
            // regenerated before sending.
            this.IsChanged = true;
            this.HasBinary = source.HasBinary;
            this.HasLongValue = source.HasLongValue;
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool hasBinary;
        /// <summary>
        /// If true, at least one of the Fields are a binary.
        /// </summary>
        public bool HasBinary
        {
            get
            {
                return this.hasBinary;
            }
            protected set
            {
                this.hasBinary = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool hasLongValue;
        /// <summary>
        /// If true, at least one of the Fields' value are a long to be cached.
        /// </summary>
        public bool HasLongValue
        {
            get
            {
                return this.hasLongValue;
            }
            protected set
            {
                this.hasLongValue = value;
            }
        }

        /// <summary>
        /// The base form has no encoding and returns null; derived forms supply the body bytes.
        /// </summary>
        public virtual byte[] GetData()
        {
            return null;
        }

        public virtual void PrepareRequest(HTTPRequest request)
        {
        }

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, System.Text.Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, System.Text.Encoding e)
        {
            if (Fields == null)
            {
                Fields = new List<HTTPFieldData>();
            }

            var item = new HTTPFieldData();
            item.Name = fieldName;
            item.FileName = null;
            // With a null encoding, MimeType stays unset while the null encoding is still stored.
            if (e != null)
            {
                item.MimeType = "text/plain; charset=" + e.WebName;
            }
            item.Text = value;
            item.Encoding = e;

            Fields.Add(item);

            IsChanged = true;
            // The |= keeps the flag set once any long value was added. A null value throws here
            // after the field is already in the list.
            HasLongValue |= value.Length > HTTPFormBase.LongLength;
        }
        
        public void AddBinaryData(string fieldName, byte[] data, string filename, string mimeType)
        {
            if (Fields == null)
            {
                Fields = new List<HTTPFieldData>();
            }

            var item = new HTTPFieldData();
            item.Name = fieldName;
            // Without a file name, one is derived from the field name, so "avatar" becomes
            // "avatar.dat".
            if (filename == null)
                item.FileName = fieldName + ".dat";
            else
                item.FileName = filename;
            
            if (mimeType == null)
                item.MimeType = "application/octet-stream";
            else
                item.MimeType = mimeType;

            item.Binary = data;
            Fields.Add(item);

            // Binary fields always set both flags; HasBinary never drops back to false.
            IsChanged = HasBinary = true;
        }

        public void AddBinaryData(string fieldName, byte[] data, string filename)
        {
            AddBinaryData(fieldName, data, filename, null);
        }

        public void AddBinaryData(string fieldName, byte[] data)
        {
            // Uses the defaults: the file name becomes fieldName plus ".dat" and the MIME type
            // becomes application/octet-stream.
            AddBinaryData(fieldName, data, null, null);
        }
    }
}
