/*
 * Scene names, UI colors and fade timing, held as constants or static fields so other scripts can
 * read them without needing an instance.
 */
using UnityEngine;

public sealed class SharedData : MonoBehaviour 
{

	public const string SCENENAME_GAME  = "Game";
	public const string SCENENAME_REGISTER = "Register";
	public static Color NAVY_BLUE = new Color( 0.274f , 0.301f , 0.364f ); //HTML/CSS color
	public static Color ORANGE = new Color( 0.894f , 0.529f, 0f ); //HTML/CSS color //#E38700FF
	public static Color GREEN = new Color( 0.4f , 0.7f , 0.1f ); //HTML/CSS color //#66B21AFF
	public const float FADE_DURATION = 2f;
	public const float FADE_DELAY = 0.25f;
	public static Color FADE_COLOR = Color.black;
	/// <summary>
	/// This green is kept as a hex string rather than a Color like the fields above.
	/// </summary>
	public static string lightGreen = "#8AD12FFF";


		public SharedData()
	{

	}

}
