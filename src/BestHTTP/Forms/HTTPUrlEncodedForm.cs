/*
 * Serializes the form's fields into a UTF-8 body of URL-escaped name=value pairs joined by "&",
 * and caches the bytes until the fields change. PrepareRequest sets the matching Content-Type
 * header.
 */
using System;
using System.Text;

namespace BestHTTP.Forms
{
    public sealed class HTTPUrlEncodedForm : HTTPFormBase
    {
        /// <summary>
        /// Cached body, rebuilt by GetData only when IsChanged is set.
        /// </summary>
        byte[] Data;
        private const int maxEscapeLength = 0x100;

        public override byte[] GetData()
        {
            if (Data != null && !IsChanged)
                return Data;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Fields.Count; ++i)
            {
                HTTPFieldData field = Fields[i];
                if (i > 0) sb.Append("&");

                sb.Append(EscapeString(field.Name));
                sb.Append("=");
                // A field whose Text is null or empty but has Binary data sends those bytes
                // decoded as UTF-8 text.
                if (String.IsNullOrEmpty(field.Text) && field.Binary != null)
                    sb.Append(EscapeString(Encoding.UTF8.GetString(field.Binary, 0, field.Binary.Length)));
                else
                    sb.Append(EscapeString(field.Text));
            }

            IsChanged = false;
            return (Data = Encoding.UTF8.GetBytes(sb.ToString()));
        }
        public static string EscapeString(string hex)
        {
            if (hex.Length < maxEscapeLength)
            {
                return Uri.EscapeDataString(hex);
            }

            // Longer strings are escaped in 256-character chunks; for length 600, div is 2, giving
            // chunks 0–255, 256–511 and 512–599.
            int div = hex.Length / maxEscapeLength;
            StringBuilder stringBuilder = new StringBuilder(div);

            for (int i = 0; i <= div; ++i)
            {
                stringBuilder.Append(i < div ? Uri.EscapeDataString(hex.Substring(maxEscapeLength * i, maxEscapeLength))
                    : Uri.EscapeDataString(hex.Substring(maxEscapeLength * i)));
            }

            return stringBuilder.ToString();
        }

        #region HTTPRequest.PrepareRequest Helper Functions


        public override void PrepareRequest(HTTPRequest request)
        {
            // Declares the body format GetData produces.
            request.SetHeader("Content-Type", "application/x-www-form-urlencoded");
        }
        #endregion
    }
}
