/*
 * Drives the main menu: on start it asks the server for the player's coin balance and shows it,
 * and it also opens and closes purchase dialogs and launches games. A purchase needs three UI
 * calls in order. MostrarComprar stores the chosen product index, MostrarConfirmacionCompra
 * prompts for that product's requested data, and MostrarPremioWindow posts the product's amount,
 * SKU and typed reference. The product index and coin balance are static, so they outlive this
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;

public class AppManager : MonoBehaviour {
    public const string urlBaseAPI = "http://games.example/";
    public const string urlGetUserCoins = "ws/solicitaMonedasUsuario.php";

    public Text txtMonedas;
    public GameObject CompraProducto;
    public GameObject ConfirmarCompra;
    public GameObject MonedasInsuficientes;
    public GameObject MostrarAnuncio;
    public GameObject PremioWindow;
    public static int monedasUsuario;
    public static int idJuego; // 1 = Ardillas ; 2 = Bomberos ; 3 = Jumping Jack ; 4 = GigioRunner ; 5 = Flappy Bee ; 6 = Memorama

    private JsonData data = JsonMapper.ToObject(
        "{"
        + "\"pins\" : [ {} ]"
        + "}"
    );

    /// <summary>
    /// Products are selected by index 0 to 2; Monto and SKU go into the purchase request, and
    /// DatoSolicitud completes the prompt shown before it.
    /// </summary>
    private JsonData dataProntiPagos = JsonMapper.ToObject(
		"[" +
		"{\"Monto\" : 10, \"SKU\": \"\", \"DatoSolicitud\":\"Número telefonico\"}, " +
		"{\"Monto\" : 220, \"SKU\": \"S3XBOX220MXN\", \"DatoSolicitud\":\"Número de recibo\"}, " +
		" {\"Monto\" : 150, \"SKU\": \"S3NETFLIX150MXN\", \"DatoSolicitud\":\"Número de recibo\"}" +
		"]"
	);

    /// <summary>
    /// -1 means no product is chosen; MostrarComprar must set it before the confirmation or
    /// purchase code indexes dataProntiPagos with it.
    /// </summary>
    public static int idProductoProntiPagos = -1;
    public Text txtReferenciaCompra;

    public static string idSession = string.Empty;
    public static string nombreJuego = "FlappyBee";

    // Use this for initialization
    void Start () {
        // Both requests start at once and run independently; each sends the saved idUsuario, or 0
        // when none is saved.
        StartCoroutine(GetUserCoins(urlGetUserCoins));
        StartCoroutine(IdUsuarioTest("php/idUsuarioTest.php"));
	}
	
	// Update is called once per frame
	void Update () {

    }

    IEnumerator GetUserCoins(string direccionServicio)
    {
        string postData =
            "{\"idUsuario\":" + PlayerPrefs.GetInt("idUsuario", 0) + "}"
        ;

        byte[] bytePostData = System.Text.Encoding.ASCII.GetBytes(postData.ToCharArray());

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        headers.Add("Accept", "application/json");

        var www = new WWW(urlBaseAPI + direccionServicio, bytePostData, headers);
        yield return www;
        Debug.Log(www.text);

        // Parsing happens outside the try. If the monedas lookup fails, the label and
        // monedasUsuario keep their old values. If only the conversion fails, the label has
        // already changed.
        data = JsonMapper.ToObject(www.text);

        try
        {
            Debug.Log("Monedas: " + data["monedas"]);
            txtMonedas.text = string.Empty + data["monedas"];
            monedasUsuario = Convert.ToInt32(string.Empty + data["monedas"]);
        }
        catch (Exception)
        {
            Debug.Log("Error");
        }
    }

    IEnumerator IdUsuarioTest(string direccionServicio)
    {
        string postData =
            "{\"idUsuario\":" + PlayerPrefs.GetInt("idUsuario", 0) + "}"
        ;

        byte[] bytePostData = System.Text.Encoding.ASCII.GetBytes(postData.ToCharArray());

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        headers.Add("Accept", "application/json");
        // The session id is sent as the PHP session cookie; while idSession is empty, the cookie
        // carries no session.
        headers.Add("Cookie", "PHPSESSID=" + idSession);

        var www = new WWW(urlBaseAPI + direccionServicio, bytePostData, headers);
        yield return www;
        Debug.Log(www.text);
    }

    IEnumerator ComprarProductoProntiPagos(string direccionServicio)
    {
        // The prize window opens and the confirmation closes before the request is sent; the
        // response is only logged, so nothing reacts to success or failure.
        PremioWindow.SetActive(true);
        OcultarConfirmacionCompra();
        // Writing the typed text through JsonWriter yields a quoted, escaped JSON string, which is
        // why Referencia is concatenated without quotes below.
        JsonWriter referencia = new JsonWriter { Validate = false };
        referencia.Write(txtReferenciaCompra.text);
        // Example: with idProductoProntiPagos 1 and reference 123, the body is {"Monto":220,
        // "SKU":"S3XBOX220MXN", "Referencia":"123"}.
        string postData = "{\"Monto\":" + dataProntiPagos[idProductoProntiPagos]["Monto"] + ", \"SKU\":\"" + dataProntiPagos[idProductoProntiPagos]["SKU"] + "\", \"Referencia\":" + referencia + "}";
        Debug.Log(postData);

        // ASCII encoding turns any non-ASCII character in the reference into '?'.
        byte[] bytePostData = System.Text.Encoding.ASCII.GetBytes(postData.ToCharArray());

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        headers.Add("Accept", "application/json");
        headers.Add("Cookie", "PHPSESSID=" + idSession);

        var www = new WWW("http://store.example/tests/ws/compraProntiPagos.php", bytePostData, headers);
        yield return www;
        Debug.Log(www.text);
    }

    public void MostrarComprar(int idProducto){
        CompraProducto.SetActive (true);
        idProductoProntiPagos = idProducto;
	}

	public void MostrarConfirmacionCompra(){
        string mensaje = "Por favor ingresa tu " + dataProntiPagos[idProductoProntiPagos]["DatoSolicitud"];
        // The label is found by its path under ConfirmarCompra, so renaming or moving BG or
        // Texto_promocion breaks this lookup; product 0 shows "Por favor ingresa tu Número
        // telefonico".
        ConfirmarCompra.transform.Find("BG/Texto_promocion").gameObject.GetComponent<Text>().text = mensaje;
		ConfirmarCompra.SetActive (true);
        OcultarComprar();
	}

	public void MostrarMonedasInsuficientes(){
		MonedasInsuficientes.SetActive (true);
	}

	public void MostrarPremioWindow(){
        StartCoroutine(ComprarProductoProntiPagos("ws/compraProntiPagos.php"));
    }

	public void MostrarMensajeAnuncio(){
		MostrarAnuncio.SetActive (true);
	}

	public void OcultarComprar(){
		CompraProducto.SetActive (false);
	}

	public void OcultarPremioWindow(){
		PremioWindow.SetActive (false);
	}

	public void OcultarConfirmacionCompra(){
		ConfirmarCompra.SetActive (false);
	}

	public void OcultarMonedasInsuficientes(){
		MonedasInsuficientes.SetActive (false);
	}

	public void OcultarMensajeAnuncio(){
		MostrarAnuncio.SetActive (false);
	}

    public void IrAJuego(string nombreJuego)
    {
        // The class name is needed because the parameter hides the static field, whose value stays
        // set after the scene change.
        AppManager.nombreJuego = nombreJuego;
        if (nombreJuego == "Bomberos")
        {
            PlayerPrefs.SetInt("GameID", 2);
            PlayerPrefs.SetInt("vidas", 5);
            SceneManager.LoadScene("StickHero/Scenes/Carga");
        }
        else
        if (nombreJuego == "GigioRunner")
        {
            PlayerPrefs.SetInt("GameID", 4);
            PlayerPrefs.SetInt("vidas", 0);
            SceneManager.LoadScene("Games/___JumpJumpJump/Scenes/Loading");
        }
        else // FlappyBee
        {
            // Every other name lands here and leaves GameID and vidas as previously stored.
            SceneManager.LoadScene("Juego");
        }
    }
}
