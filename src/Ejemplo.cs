/*
 * On start, sends one GET request to a fixed results address, logs the address and the response
 * body, and parses that body as JSON into data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;


public class Ejemplo : MonoBehaviour {
	private JsonData data = JsonMapper.ToObject("{\"pins\" : [ {} ] }" );

	void Start () {
		StartCoroutine( Prueba("http://quiniela.example/admin/panel/resultados/type/misligas/token/YOUR_TOKEN/date/1516396904.87"));
	}

	void Update () {
	}

	private IEnumerator Prueba(string dirServicio){
		Debug.Log (dirServicio);
		WWW www = new WWW ( dirServicio );
		yield return www;
		Debug.Log (www.text);
		// LitJson throws on a body that is not valid JSON, and data then keeps its initial value.
		data = JsonMapper.ToObject (www.text);
	}

}
