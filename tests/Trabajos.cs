/*
 * Builds the scene from Program.Escena under xUnit and checks each script by the state it leaves
 * and the text it prints. A static constructor starts the services replacement and points
 * http_proxy at it. Each test instance sends Console to its own writer, so Assert.Contains sees
 * only what Start, the coroutines and the stubs printed during that test. Each test builds a new
 * scene, picks a script by the object named after its type, and calls it directly or through
 * SendMessage. PlayerPrefs and the scripts' static fields carry over between tests, so a test that
 * sets a static session value puts it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of DESIGN.md, on the example's scene, with the services replacement reached through http_proxy.
public class Trabajos {
	/// <summary>
	/// This runs once, before the first test builds a scene, so the proxy variable is set before
	/// any request is sent.
	/// </summary>
	static Trabajos() {
		Servicios.Iniciar(18089);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:18089");
	}

	readonly StringWriter salida = new StringWriter();

	public Trabajos() { Console.SetOut(salida); }

	/// <summary>
	/// Escena names each script's object after its type, so the name finds it; a missing object
	/// throws.
	/// </summary>
	static T Script<T>(List<GameObject> escena) {
		return escena.Find(o => o.name == typeof(T).Name).GetComponent<T>();
	}

	[Fact]
	public void MonedasDelUsuario() {
		PlayerPrefs.SetInt("idUsuario", 7);
		AppManager app = Script<AppManager>(Program.Escena());
		Assert.Equal("1250", app.txtMonedas.text);
		Assert.Equal(1250, AppManager.monedasUsuario);

		// A second scene is built for the other user, and Script reads its new AppManager, so the
		// first one's text plays no part.
		PlayerPrefs.SetInt("idUsuario", 99);
		app = Script<AppManager>(Program.Escena());
		Assert.Null(app.txtMonedas.text);
		Assert.Contains(Environment.NewLine + "Error" + Environment.NewLine, salida.ToString());
	}

	[Fact]
	public void SesionDelUsuario() {
		PlayerPrefs.SetInt("idUsuario", 7);
		AppManager.idSession = "sesion42";
		Program.Escena();
		// This puts the static session back so that later tests do not send it.
		AppManager.idSession = string.Empty;
		Assert.Contains("{\"idUsuario\":7,\"PHPSESSID\":\"sesion42\"}", salida.ToString());
	}

	[Fact]
	public void CompraDePago() {
		AppManager app = Script<AppManager>(Program.Escena());
		app.MostrarComprar(1);
		Assert.True(app.CompraProducto.activeSelf);
		app.MostrarConfirmacionCompra();
		Assert.Equal("Por favor ingresa tu Número de recibo",
			app.ConfirmarCompra.transform.Find("BG/Texto_promocion").gameObject.GetComponent<Text>().text);
		Assert.True(app.ConfirmarCompra.activeSelf);
		Assert.False(app.CompraProducto.activeSelf);
		app.txtReferenciaCompra.text = "REF\"42";
		app.MostrarPremioWindow();
		Assert.True(app.PremioWindow.activeSelf);
		Assert.False(app.ConfirmarCompra.activeSelf);
		Assert.Contains("{\"Monto\":220, \"SKU\":\"S3XBOX220MXN\", \"Referencia\":\"REF\\\"42\"}", salida.ToString());
		Assert.Contains("{\"Monto\":220,\"SKU\":\"S3XBOX220MXN\",\"Referencia\":\"REF\\u002242\",\"pagado\":false}", salida.ToString());
	}

	[Fact]
	public void Paneles() {
		AppManager app = Script<AppManager>(Program.Escena());
		// Panels that have no show method are shown with SetActive, so only their hide methods are
		// tested.
		var pares = new (Action mostrar, Action ocultar, GameObject panel)[] {
			(app.MostrarMonedasInsuficientes, app.OcultarMonedasInsuficientes, app.MonedasInsuficientes),
			(app.MostrarMensajeAnuncio, app.OcultarMensajeAnuncio, app.MostrarAnuncio),
			(() => app.CompraProducto.SetActive(true), app.OcultarComprar, app.CompraProducto),
			(() => app.ConfirmarCompra.SetActive(true), app.OcultarConfirmacionCompra, app.ConfirmarCompra),
			(() => app.PremioWindow.SetActive(true), app.OcultarPremioWindow, app.PremioWindow),
		};
		foreach (var (mostrar, ocultar, panel) in pares) {
			mostrar();
			Assert.True(panel.activeSelf);
			ocultar();
			Assert.False(panel.activeSelf);
		}
	}

	[Fact]
	public void IrAJuego() {
		AppManager app = Script<AppManager>(Program.Escena());
		app.IrAJuego("Bomberos");
		Assert.Equal(new[] { 2, 5 }, new[] { PlayerPrefs.GetInt("GameID", 0), PlayerPrefs.GetInt("vidas", 0) });
		Assert.Contains("LoadScene: StickHero/Scenes/Carga", salida.ToString());
		Assert.Equal("Bomberos", AppManager.nombreJuego);
		app.IrAJuego("GigioRunner");
		// The default is -1 here, so the expected 0 means vidas was stored as 0, not just left
		// unset.
		Assert.Equal(new[] { 4, 0 }, new[] { PlayerPrefs.GetInt("GameID", 0), PlayerPrefs.GetInt("vidas", -1) });
		Assert.Contains("LoadScene: Games/___JumpJumpJump/Scenes/Loading", salida.ToString());
		app.IrAJuego("FlappyBee");
		Assert.Contains("LoadScene: Juego", salida.ToString());
	}

	[Fact]
	public void NoticiasDeLaQuiniela() {
		Transform contenedor = Script<QuinielaManager>(Program.Escena()).contenedor.transform;
		Assert.Equal("Arranca la jornada 3 de la liga",
			contenedor.Find("principal/Imagen/Banner/Titulo").gameObject.GetComponent<Text>().text);
		var cartas = new List<string>();
		// The ?. handles cards whose direct child Titulo does not exist. principal keeps its title
		// under Imagen/Banner, and final has none, so both give only the name and a trailing
		// space.
		foreach (Transform carta in contenedor)
			cartas.Add(carta.gameObject.name + " " + carta.Find("Titulo")?.gameObject.GetComponent<Text>().text);
		Assert.Equal(new[] { "principal ", "nota El líder empata de visitante", "nota Quiniela: los pronósticos de la semana",
			"nota Tres lesionados para el clásico", "final " }, cartas);
		Assert.Equal(new Vector3(0, -85.5f, 0), contenedor.position);
	}

	[Fact]
	public void BarraYCambioDePantalla() {
		List<GameObject> escena = Program.Escena();
		foreach (string nombre in new[] { "QuinielaManager", "ClasificacionesManager" }) {
			GameObject o = escena.Find(r => r.name == nombre);
			GameObject navBar = o.transform.Find("navBar").gameObject;
			// The first call is expected to show the bar, which Panel created hidden, and the
			// second to hide it again.
			o.SendMessage("NavBarBtn");
			Assert.True(navBar.activeSelf);
			o.SendMessage("NavBarBtn");
			Assert.False(navBar.activeSelf);
			o.SendMessage("OpenScene", "Ligas" + nombre);
			Assert.Contains("LoadScene: Ligas" + nombre, salida.ToString());
		}
	}

	[Fact]
	public void ResultadosDeLigas() {
		Program.Escena();
		Assert.Contains("{\"local\":\"Tigres\",\"visitante\":\"Pumas\",\"marcador\":\"2-1\"}", salida.ToString());
		// The stub's StartCoroutine prints the type name of any exception a coroutine throws, so
		// such a name in the output fails the test.
		Assert.DoesNotContain("Exception", salida.ToString());
	}

	[Fact]
	public void Navegador() {
		BrowserOpener navegador = Script<BrowserOpener>(Program.Escena());
		navegador.OnButtonClicked();
		// The stub prints pageTitle in the parentheses only when displayURLAsPageTitle is false.
		// So this expects the opener to turn it off and set that title.
		Assert.Contains("OpenURL: " + navegador.pageToOpen + " (InAppBrowser example)", salida.ToString());
		navegador.OnClearCacheClicked();
		Assert.Contains("ClearCache", salida.ToString());
	}

	[Fact]
	public void MensajeDeLaPagina() {
		InAppBrowserBridge puente = Script<InAppBrowserBridge>(Program.Escena());
		puente.JSMessage("Ping");
		// No ExecuteJS line is expected for the capitalised message, so only the exact text "ping"
		// gets a reply.
		Assert.DoesNotContain("ExecuteJS", salida.ToString());
		puente.JSMessage("ping");
		Assert.Contains("ExecuteJS: alert('pong!')", salida.ToString());
	}

	[Fact]
	public void BotonDelMenu() {
		Script<menus>(Program.Escena()).Cambiar();
		Assert.Contains("LoadLevel: Menu", salida.ToString());
	}
}
