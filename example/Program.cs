// The host's part of the engine: lays out the scene, starts it, turns typed lines into button presses
// and prints the screen. Arguments key=value set PlayerPrefs ints, as the login scene before would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	static void Main(string[] args) {
		foreach (string a in args) {
			string[] kv = a.Split('=');
			PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
		}
		List<GameObject> escena = Escena();
		Pantalla(escena);
		string linea;
		while ((linea = Console.ReadLine()) != null) {
			// "Object Method [argument]" presses a button; "Object = text" types into a Text;
			// a path such as AppManager/txtReferenciaCompra names a child.
			string[] p = linea.Split(' ', 3);
			try {
				string[] ruta = p[0].Split('/', 2);
				GameObject o = escena.Find(r => r.name == ruta[0]);
				if (ruta.Length > 1) o = o.transform.Find(ruta[1]).gameObject;
				if (p.Length == 3 && p[1] == "=") o.GetComponent<Text>().text = p[2];
				else o.SendMessage(p[1], p.Length > 2 ? p[2] : null);
			} catch (Exception e) {
				Console.WriteLine(e.GetBaseException().Message);
			}
			Pantalla(escena);
		}
	}

	// The scene as the scene file wires it; Start is sent to every object once it is laid out.
	public static List<GameObject> Escena() {
		var escena = new List<GameObject>();
		T Script<T>() where T : Component, new() {
			var o = new GameObject(typeof(T).Name);
			escena.Add(o);
			return o.AddComponent<T>();
		}

		AppManager app = Script<AppManager>();
		app.txtMonedas = Texto(app.gameObject, "txtMonedas");
		app.CompraProducto = Panel(app, "CompraProducto");
		app.ConfirmarCompra = Panel(app, "ConfirmarCompra");
		Texto(app.ConfirmarCompra, "BG/Texto_promocion");
		app.txtReferenciaCompra = Texto(app.ConfirmarCompra, "txtReferenciaCompra");
		app.MonedasInsuficientes = Panel(app, "MonedasInsuficientes");
		app.MostrarAnuncio = Panel(app, "MostrarAnuncio");
		app.PremioWindow = Panel(app, "PremioWindow");

		QuinielaManager quiniela = Script<QuinielaManager>();
		quiniela.navBar = Panel(quiniela, "navBar");
		quiniela.contenedor = Hijo("contenedor", quiniela.gameObject);
		quiniela.principalGO = new GameObject("principal");
		Texto(quiniela.principalGO, "Imagen/Banner/Titulo");
		quiniela.notaGO = new GameObject("nota");
		Texto(quiniela.notaGO, "Titulo");
		quiniela.finalGO = new GameObject("final");

		ClasificacionesManager clasificaciones = Script<ClasificacionesManager>();
		clasificaciones.navBar = Panel(clasificaciones, "navBar");
		Script<Ejemplo>();
		Script<BrowserOpener>();
		Script<JSExecute>();
		Script<menus>().escena = "Menu";
		Script<InAppBrowserBridge>();

		foreach (GameObject o in escena) o.SendMessage("Start");
		return escena;
	}

	static GameObject Hijo(string nombre, GameObject padre) {
		var o = new GameObject(nombre);
		o.transform.SetParent(padre.transform);
		return o;
	}

	static GameObject Panel(Component script, string nombre) {
		GameObject o = Hijo(nombre, script.gameObject);
		o.SetActive(false);
		return o;
	}

	static Text Texto(GameObject padre, string ruta) {
		foreach (string nombre in ruta.Split('/')) padre = Hijo(nombre, padre);
		return padre.AddComponent<Text>();
	}

	// Each object of the scene, hidden ones marked, with its text and, where it moved, its position.
	public static void Pantalla(List<GameObject> escena) {
		foreach (GameObject o in escena) Imprimir(o.transform, "");
	}

	static void Imprimir(Transform t, string sangria) {
		GameObject o = t.gameObject;
		Text texto = o.GetComponent<Text>();
		Console.WriteLine(sangria + o.name + (o.activeSelf ? "" : " [oculto]")
			+ (texto != null ? ": " + texto.text : "")
			+ (t.position.Equals(default(Vector3)) ? "" : " en " + t.position));
		foreach (Transform hijo in t) Imprimir(hijo, sangria + "  ");
	}
}
