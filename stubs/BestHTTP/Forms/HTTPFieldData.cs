// Stand-in for BestHTTP (not available here): one field of a form.
using System.Text;

namespace BestHTTP.Forms
{
	public class HTTPFieldData
	{
		public string Name { get; set; }

		public string FileName { get; set; }

		public string MimeType { get; set; }

		public Encoding Encoding { get; set; }

		public string Text { get; set; }

		public byte[] Binary { get; set; }
	}
}
