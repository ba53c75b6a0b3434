/*
 * Builds a news list at start with two chained requests: a POST of a fixed JSON body, whose
 * response text becomes the address of a GET. The GET response is read as a JSON array. Its first
 * element fills a banner prefab and each later element a note prefab, all under contenedor, then
 * one closing prefab is appended.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;

public class QuinielaManager : MonoBehaviour {
	private float newContentPosition;
	private float contentPosition;
	public GameObject navBar, principalGO , notaGO , finalGO , contenedor;
	private GameObject principal, nota , final;
	private bool active;
	private JsonData link = JsonMapper.ToObject("{\"pins\" : [ {} ] }" );
	private JsonData data = JsonMapper.ToObject("{\"pins\" : [ {} ] }" );

	void Start () {
		StartCoroutine (Prueba ("http://quiniela-ws.example/ws/quinielaxo/token.php"));
	}

	void Update () {
	}

	private IEnumerator Prueba(string dirServicio){
		string postData = "{\"tipoWS\":\"0\"}";
		Debug.Log (postData);
		// Passing a body to WWW makes it send a POST instead of a GET.
		byte[] bytePostData = Encoding.UTF8.GetBytes( postData.ToCharArray() );
		Debug.Log (dirServicio);
		WWW www = new WWW ( dirServicio , bytePostData );
		yield return www;
		Debug.Log (www.text);
		// The whole response body, with no trimming or checks, is used as the next URL.
		StartCoroutine (NoticiasWs(www.text));
	}

	private IEnumerator NoticiasWs(string dirServicio){
		Debug.Log (dirServicio);
		WWW www = new WWW ( dirServicio );
		yield return www;
		Debug.Log (www.text);
		data = JsonMapper.ToObject (www.text);
		Debug.Log (data);
		// A response that is not an array skips the loop, so only the closing prefab is added.
		for (int a=0; data.IsArray && a<data.Count; a++){
			if (a == 0) {
				principal = Instantiate (principalGO, contenedor.transform);
				principal.transform.Find("Imagen/Banner/Titulo").gameObject.GetComponent<Text>().text = "" + data [a] ["titulo"];
			}else {
				nota = Instantiate (notaGO, contenedor.transform);
				nota.transform.Find("Titulo").gameObject.GetComponent<Text>().text = "" + data [a] ["titulo"];
				contentPosition = contenedor.transform.position.y;
				// Each note moves contenedor 28.5 units down; for example, three items give two
				// notes and a 57-unit shift.
				newContentPosition = contentPosition - 28.5f;
				contenedor.transform.position = new Vector3 (contenedor.transform.position.x, newContentPosition, 0);
			}
		}
		final = Instantiate (finalGO, contenedor.transform);
	}

	// NavBar
	public void NavBarBtn(){
		active = !active;
		navBar.SetActive (active);
	}

	public void OpenScene(string scene){
		SceneManager.LoadScene (scene);
	}
}
