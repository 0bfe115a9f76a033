// Stand-in for BestHTTP (not available here): the answer to an HTTPRequest, read from System.Net.Http.
using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		private string dataAsText;

		internal HTTPResponse(int statusCode, byte[] data)
		{
			StatusCode = statusCode;
			Data = data ?? new byte[0];
		}

		public int StatusCode { get; protected set; }

		public byte[] Data { get; protected set; }

		// The body read as UTF-8, once.
		public string DataAsText
		{
			get
			{
				if (dataAsText == null)
				{
					dataAsText = Encoding.UTF8.GetString(Data, 0, Data.Length);
				}
				return dataAsText;
			}
		}
	}
}
