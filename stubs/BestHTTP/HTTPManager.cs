// Stand-in for BestHTTP (not available here): the manager's logger, which the fragments write to.
using BestHTTP.Logger;

namespace BestHTTP
{
	public static class HTTPManager
	{
		private static ILogger logger = new DefaultLogger();

		public static ILogger Logger
		{
			get
			{
				return logger;
			}
			set
			{
				logger = value ?? new DefaultLogger();
			}
		}
	}
}
