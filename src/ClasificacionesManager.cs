/*
 * Button handlers for a screen that show or hide the navigation bar and switch to another scene by
 * name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;


public class ClasificacionesManager : MonoBehaviour {
	public GameObject navBar, ligasGO , notaGO , contenedorNotas;
	private GameObject ligas , nota;
	private bool active;
	private JsonData link = JsonMapper.ToObject("{\"pins\" : [ {} ] }" );
	private JsonData data = JsonMapper.ToObject("{\"pins\" : [ {} ] }" );

	void Start () {
	}

	void Update () {
	}

	// NavBar
	public void NavBarBtn(){
		// active starts false, so the first press calls SetActive(true) whatever state navBar had
		// in the editor.
		active = !active;
		navBar.SetActive (active);
	}

	public void OpenScene(string scene){
		// LoadScene in its default mode unloads the current scene, so this object is destroyed
		// with it.
		SceneManager.LoadScene (scene);
	}
}
