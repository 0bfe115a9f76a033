// Stand-in for BestHTTP (not available here): the logger interface, with the one entry the fragments use.
using System;

namespace BestHTTP.Logger
{
	public interface ILogger
	{
		void Exception(string division, string msg, Exception ex);
	}
}
