using UnityEngine;

public class menus : MonoBehaviour {
	public string escena;
	/// <summary>
	/// Loads the scene named in escena.
	/// </summary>
	public void Cambiar()
	{
		Application.LoadLevel(escena);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
