// Stand-in for BestHTTP (not available here): the HTTP methods the game sends.
namespace BestHTTP
{
	public enum HTTPMethods : byte
	{
		Get,
		Post,
		Put,
		Delete,
		Patch
	}
}
