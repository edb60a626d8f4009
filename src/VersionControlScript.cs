using UnityEngine;

/// <summary>
/// The version's switches, which VariantElement compares with its needs.
/// </summary>
public class VersionControlScript : MonoBehaviour {

	public static bool useLeversOnGaze = false;
	public static bool useOculus = false;
	public static bool useCables = false;
}
