// Stand-in for Firebase's app object (Firebase SDK). There is no Firebase here: the dependencies are always available.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available
	}

	public class FirebaseApp
	{
		private static readonly FirebaseApp defaultInstance = new FirebaseApp();

		public static FirebaseApp DefaultInstance
		{
			get { return defaultInstance; }
		}

		public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
		{
			Debug.Log("Firebase: dependencies available");
			return System.Threading.Tasks.Task.FromResult(DependencyStatus.Available);
		}
	}
}
