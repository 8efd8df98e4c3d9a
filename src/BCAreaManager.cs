using UnityEngine;

/// <summary>
/// Area manager.
/// </summary>
public class BCAreaManager : MonoBehaviour {
	/// <summary>
	/// The area.
	/// </summary>
	public Transform[] area;
	/// <summary>
	/// The areacnt.
	/// </summary>
	int areacnt;
	/// <summary>
	/// The areaid.
	/// </summary>
	int areaid;
	/// <summary>
	/// The xyzs.
	/// </summary>
	Vector3[] xyzs;

	void Start () {
		BCXyzs ();
		BCSetXyzs ();
	}

	/// <summary>
	/// Moves the area to the next position.
	/// </summary>
	public void BCSetXyzs()
	{
		// Each call moves the same area to the next stored position; from the third call the
		// positions are zero, and from the fifth the index runs past the array.
		area [areaid].localPosition = xyzs [areacnt];
		areacnt++;
	}

	/// <summary>
	/// Fills the positions.
	/// </summary>
	private void BCXyzs()
	{
		// Only the first two of the four slots are filled; the rest stay at the zero vector.
		xyzs = new Vector3[4];
		xyzs [0] = new Vector3 (1024f,0f,0f);
		xyzs [1] = new Vector3 (1024f,60.5f,35434f);
	}
}
