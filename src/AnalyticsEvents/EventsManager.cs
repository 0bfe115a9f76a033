/*
 * Sends named analytics events to both Unity Analytics and Firebase Analytics through static
 * methods, so no asset instance is needed to send. Each event name first goes through the same
 * cleanup: spaces become underscores, hyphens are dropped, the name is cut to 40 characters and
 * the listed accented letters are mapped to plain ASCII. When parameters are given, Unity gets the
 * dictionary as is and Firebase gets it converted into a Parameter array.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Analytics;

namespace AnalyticsEvents
{
    [CreateAssetMenuAttribute(fileName = "EventsManager")]
	public class EventsManager : ScriptableObject
	{
        //Analytics KEY may not exceed 40 characters
		const int MAX_CHARACTERS_IN_KEY = 40;

        public bool IsTestModeEnabled;

        public bool IsUnityAnalyticsEnabled;

        public bool IsFabricAnalyticsEnabled;

        public bool IsFabricServiceEnabled;

		public static void SendAnalyticsEvent(string name)
        {
            name = ReplaceSpaceWithUnderscoreAndRemovePolishCharacters(name);
            // When Unity Analytics is disabled this only logs a warning, and the event is still
            // passed to both services.
            CheckUnityAnalyticsStatus(Analytics.enabled);
            Analytics.CustomEvent(name);
            FirebaseAnalytics.LogEvent(name);
        }

		/// <summary>
		/// Cutting to 40 characters happens before the character mapping, which is still safe
		/// because the mapping turns one character into one character. Example: "Zakup - Łódź"
		/// becomes "Zakup__Łódź" and then "Zakup__lodz".
		/// </summary>
		private static string ReplaceSpaceWithUnderscoreAndRemovePolishCharacters(string name)
		{
			name = name.Replace(" ", "_").Replace("-", string.Empty);
            //max 40 chars
			if (name.Length > MAX_CHARACTERS_IN_KEY)
            {
				name = name.Substring(0, MAX_CHARACTERS_IN_KEY);
            }

			char[] arr = name.ToCharArray();

            for (int i = 0; i < arr.Length; ++i) {
				arr[i] = NormalizeChar(arr[i]);
            }

            return new string(arr);
		}

		/// <summary>
		/// Uppercase and lowercase forms both map to the lowercase ASCII letter, and any other
		/// character is returned unchanged.
		/// </summary>
		private static char NormalizeChar(char c)
		{
			switch (c)
			{
				case 'Ą':
				case 'ą':
					return 'a'; 

				case 'Ć':
				case 'ć':
					return 'c'; 

				case 'Ę':
				case 'ę':
					return 'e'; 

				case 'Ł':
				case 'ł':
					return 'l'; 

				case 'Ń':
				case 'ń':
					return 'n'; 

				case 'Ó':
				case 'ó':
					return 'o'; 

				case 'Ś':
				case 'ś':
					return 's'; 

				case 'Ź':
				case 'ź':
				case 'Ż':
				case 'ż':
					return 'z'; 

				default:
					return c;
			}
        }

        public static void SendAnalyticsEvent(string name, IDictionary<string, object> eventParams)
        {
            name = ReplaceSpaceWithUnderscoreAndRemovePolishCharacters(name);
            CheckUnityAnalyticsStatus(Analytics.enabled);
            Analytics.CustomEvent(name, eventParams);
            Parameter[] paramteres = ConvertDictionaryDataToParameters(eventParams);
            FirebaseAnalytics.LogEvent(name, paramteres);
        }

        private static void CheckUnityAnalyticsStatus(bool status)
        {
            if (!status)
            {
                Debug.LogWarning("Unity Analytics is disabled, go to Window > Services to activate it.");
            }
        }

        private static Parameter[] ConvertDictionaryDataToParameters(IDictionary<string, object> eventParams)
        {
            Parameter[] parameters = new Parameter[eventParams.Count];
            int i = 0;
            foreach (var param in eventParams)
            {
                // Only boxed int values stay numeric, so long, float, bool and other values go to
                // Firebase as strings.
                if (param.Value is int)
                {
                    parameters[i] = new Parameter(param.Key, (int)param.Value);
                }
                else
                {
                    parameters[i] = new Parameter(param.Key, System.Convert.ToString(param.Value));
                }
                i++;
            }
            return parameters;
        }
	}
}
