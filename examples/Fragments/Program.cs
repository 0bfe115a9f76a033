// The plug-in fragments' one short example: each fragment's own public job, run on input made here, with its result printed.
public static class Program
{
	public static void Main()
	{
		BouncyCastleExample.Run();
		BestHttpExample.Run();
		I2Example.Run();
		GoogleExample.Run();
	}
}
