/// <summary>
/// Folder prefixes for loading prefabs, e.g. "Units/" + "WuBaJing".
/// </summary>
public class XResourcePaths
{
	public static string m_panel = "Panels/";
	public static string m_unit = "Units/";
	public static string m_skin = "Skins/";
	public static string m_weapon = "Weapons/";
	public static string m_sfx = "SFX/";
}
