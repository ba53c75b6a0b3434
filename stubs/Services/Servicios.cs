// Stand-in for the web services on the fixed hosts that the scripts call (coins, session, the billing
// service, football-pool news and league results), answering from data.json. The scripts reach it
// through http_proxy=http://127.0.0.1:PORT; PORT is the first argument, 8089 when none.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

/// <summary>
/// A background thread hands each request, body read first, to Responder; a null answer becomes 404
/// and an exception becomes 400 with its message as the body, then the exchange is printed and the
/// reply written.
/// </summary>
public static class Servicios {
	static readonly JsonNode datos = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));

	static void Main(string[] args) {
		Iniciar(args.Length > 0 ? int.Parse(args[0]) : 8089).Join();
	}

	public static Thread Iniciar(int puerto) {
		var escucha = new HttpListener();
		escucha.Prefixes.Add("http://*:" + puerto + "/");
		escucha.Start();
		var hilo = new Thread(() => { while (true) Atender(escucha.GetContext()); }) { IsBackground = true };
		hilo.Start();
		return hilo;
	}

	static void Atender(HttpListenerContext c) {
		var pedido = c.Request;
		string cuerpo = new StreamReader(pedido.InputStream).ReadToEnd(), respuesta;
		try {
			respuesta = Responder(pedido, cuerpo);
			if (respuesta == null) c.Response.StatusCode = 404;
		} catch (Exception e) {
			c.Response.StatusCode = 400;
			respuesta = e.Message;
		}
		Console.WriteLine(pedido.HttpMethod + " " + pedido.RawUrl + " " + cuerpo + " -> " + c.Response.StatusCode + " " + respuesta);
		byte[] bytes = Encoding.UTF8.GetBytes(respuesta ?? "");
		c.Response.OutputStream.Write(bytes, 0, bytes.Length);
		c.Response.Close();
	}

	static string Responder(HttpListenerRequest pedido, string cuerpo) {
		string ruta = pedido.Url.AbsolutePath;
		if (pedido.HttpMethod == "GET") {
			if (ruta == "/ws/quinielaxo/noticias.php") return datos["noticias"].ToJsonString();
			if (ruta.StartsWith("/admin/panel/resultados/")) return datos["resultados"].ToJsonString();
			return null;
		}
		JsonNode json = JsonNode.Parse(cuerpo);
		switch (ruta) {
			case "/ws/solicitaMonedasUsuario.php":
				var monedas = datos["usuarios"][json["idUsuario"].ToString()];
				if (monedas == null) json["error"] = "usuario desconocido";
				else json = new JsonObject { ["monedas"] = monedas.DeepClone() };
				return json.ToJsonString();
			case "/php/idUsuarioTest.php":
				json["PHPSESSID"] = pedido.Cookies["PHPSESSID"]?.Value;
				return json.ToJsonString();
			case "/tests/ws/compraProntiPagos.php":
				// A billing service is not rebuilt: nothing is ever charged.
				json["pagado"] = false;
				return json.ToJsonString();
			case "/ws/quinielaxo/token.php":
				if ((string)json["tipoWS"] != "0") return null;
				return "http://" + pedido.UserHostName + "/ws/quinielaxo/noticias.php";
		}
		return null;
	}
}
