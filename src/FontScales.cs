using UnityEngine;

/// <summary>
/// For a few typical font sizes, autocalculates scales for our common family of fonts
/// NGUI's built-in font system gets us close to what we need, sort of - font sizes we use which are not nice powers of 2 look bad
/// So, we'll have to create our own scaling system, but not forever, since that would be special-casing the NGUI systems!
/// </summary>
public class FontScales  {
    /// <summary>
    /// Vectors are x and y scale factors for the glyph font to reach the target point size; x and y
    /// differ per font.
    /// </summary>
    public static Vector2 Creature60to60 = new Vector2(0.416f, 0.6259f); //creature28 BM font size is 60, but it appears smaller, so we will scale it
    public static Vector2 Creature60to42 = new Vector2(0.288f, 0.451f); //creature28 BM font size is 60 but it appears smaller, so we will scale it
    public static Vector2 Creature60to36 = new Vector2(0.248f, 0.391f); //creature28 BM font size is 60, but it appears smaller, so we will scale it    
    /// <summary>
    /// Same value as Creature60to36.
    /// </summary>
    public static Vector2 CreatureBarButtonSize = new Vector2(0.248f, 0.248f); //same scale as others, but a nicer name
    public static Vector2 Creature60to14 = new Vector2(.089f, .146f); //creature28 BM font size 60, appear smaller, scale it

    public static Vector2 Creature100to72 = new Vector2(.305f, .438f); //creature28 BM font size 100, appears smaller, scale it
	
	/// <summary>
	/// Name gives the source BM font size and target size, e.g. 14to9 renders the size-14 font at
	/// about size 9.
	/// </summary>
	public static Vector2 FutureRot14to9 = new Vector2(.251f, .426f); //Futuraroto BM font size is 14
    public static Vector2 FutureRot20to11 = new Vector2(.234f, .335f); //Futuraroto BM font size is 20
    public static Vector2 FutureRot20to12 = new Vector2(.246f, .354f); //Futuraroto BM font size is 20
    public static Vector2 FutureRot20to14 = new Vector2(.283f, .454f); //Futuraroto BM font size is 20
    public static Vector2 FutureRot20to18 = new Vector2(.369f, .527f); //Futuraroto BM font size is 20
    public static Vector2 FutureRot20to20 = new Vector2(.420f, .587f); //Futuraroto BM font size is 20

    public static Vector2 FutureRot60to22 = new Vector2(.152f, .262f); //Futuraroto BM font size is 60
    public static Vector2 FutureRot60to24 = new Vector2(.180f, .30f); //Futuraroto BM font size is 60
    public static Vector2 FutureRot60to48 = new Vector2(.245f, .396f); //Futuraroto BM font size is 60
}
