// Stand-in for Unity IAP's codeless store listener (UnityEngine.Purchasing): the store stand-in initialises at once.
namespace UnityEngine.Purchasing
{
	public class CodelessIAPStoreListener
	{
		public static bool initializationComplete = true;
	}
}
